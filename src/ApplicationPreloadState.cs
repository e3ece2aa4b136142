/*
 * Requires only the loading graphics. After a 0.1-second delay it checks the portal scene name. A
 * playable level is looked up by that name, made current and started directly at match begin; any
 * other name goes to the presented-by intro.
 */
using RenvaTra.ApplicationStates;
using RenvaTra.ChainReaction;
using UnityEngine;
using RenvaTra.ProgrammableResource;

class ApplicationPreloadState : ApplicationBaseState
{
	public override IDependency[] dependencies
	{
		get
		{
			return new IDependency[]
			{
				new LoadingGraphicsDependency(session)
			};
		}
	}

    ChainReaction _chain = new ChainReaction();

    public override void Begin()
    {
        _chain.AddDelay(0.1f);
        _chain.AddAction(() =>
        {
	        if (ApplicationScenes.isPlayableLevel(ApplicationPortal.scene))
	        {
				// Level Portal
				session.ChangeLevel(PRDatabase.GetFirstAttribute<LevelSettings>(p => p.name == ApplicationPortal.scene));
				ChangeState(new ApplicationMatchBeginState());
	        }
	        else
	        {
				// Base game
		        ChangeState(new ApplicationPresentedByState());
	        }
        });
	}

	public override void Update()
	{
		_chain.Update();
	}

	public override void End()
	{
	}
}
