/*
 * Loads the arena scene for a state and stores the resulting Arena on the session; it counts as
 * loaded once session.arena is set.
 */
using RenvaTra.ApplicationStates;
using UnityEngine;

class ArenaSceneDependency : SceneResourceDependency<Arena>
{
	ApplicationSession _session;

	public ArenaSceneDependency(ApplicationSession pSession)
	{
		_session = pSession;
	}

	protected override void SetResult(Arena pResult)
	{
		_session.arena = pResult;
	}

	public override void Load()
	{
		BeginSceneLoad("Arena Scene", true);

	}

	public override bool isLoaded
	{
		get { return _session.arena != null; }
	}
}
