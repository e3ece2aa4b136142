/*
 * Shows the champion screen and wires its home and music buttons. Going home, by button or Escape,
 * queues a chain: swap in the cover-up view, wait for the view manager to finish its transition,
 * pause 0.24 seconds, then reset the game, fade the music to ambient, snap the camera to the home
 * shot and switch to the home state.
 */
using RenvaTra.ChainReaction;
using UnityEngine;

public class ApplicationChampionState : ApplicationBaseState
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

		var view = session.viewmanager.AddToActiveViews<ChampionView>();
		view.buttonHome.onClick = (button) => GotoHome();
		view.buttonMusic.onClick = OnClickMusic;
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
			session.ClearGame();
            MusicHandler.FadeToState(MusicHandler.MusicState.Ambient, 1, 0.3f, 0);
			session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.PresentedByToHome);
			ChangeState(new ApplicationHomeState());
		});
	}


	public override void Update()
	{
		// The chain is advanced only here, so the steps GotoHome queues progress only through this
		// call.
		_chain.Update();

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Each Escape press queues the whole home sequence again.
			GotoHome();
		}
	}

	void OnClickMusic(SimpleButton pButton)
	{
		ApplicationSettings.OpenMusic();
	}
}
