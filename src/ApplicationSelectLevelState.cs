/*
 * Level select state: it fades the music to ambient at 0.3, silences the audience and shows the
 * level list. A chosen list index maps to level id index + 1, so index 0 loads level 1; a missing
 * id is only logged. Going home, by button or Escape, queues the cover-up, a transition wait, 0.24
 * seconds, a camera snap to the home shot with the players shown, another 0.1 seconds and then the
 * home state.
 */
using UnityEngine;
using RenvaTra.ChainReaction;

public class ApplicationSelectLevelState : ApplicationBaseState
{
	ChainReaction _chain = new ChainReaction();

	public override RenvaTra.ApplicationStates.IDependency[] dependencies
	{
		get
		{
			return new RenvaTra.ApplicationStates.IDependency[]
			{
				new GUIDependency(this.session),
				new ArenaSceneDependency(this.session),
			};
		}
	}

	public override void Begin()
	{
        ClearViews();

        MusicHandler.FadeToState(MusicHandler.MusicState.Ambient, 1, 0.3f, 0);
        GameAudio.AudienceState(GameAudio.VolumeState.OFF);

		var view = session.viewmanager.AddToActiveViews<SelectLevelView>();

		view.OnSelectLevel = (pIndex) =>
		{
			var level = LevelDatabase.GetById(pIndex + 1);
			if (level != null)
			{
				session.ChangeLevel(level);
				ChangeState(new ApplicationMatchBeginState());
			}
			else
			{
				Debug.Log(string.Format("No level at index {0}", pIndex));
			}
		};

		view.buttonHome.onClick = (button) => GotoHome();
	}

	void GotoHome()
	{
		_chain.AddAction(() =>
		{
			ClearViews();
			session.viewmanager.AddToActiveViews<CoverUpView>();
		});

		_chain.WaitUntil(() => !session.viewmanager.IsInTransition());
		_chain.AddDelay(0.24f);
		_chain.AddAction(() =>
		{
            session.arena.ShowDisplayPlayers();
			session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.PresentedByToHome);
        });
        _chain.AddDelay(0.1f);
		_chain.AddAction(() =>
		{
			
            ChangeState(new ApplicationHomeState());
		});
	}

	public override void Update()
	{
        _chain.Update();

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GotoHome();
		}
	}
}
