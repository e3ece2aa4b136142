/*
 * Runs a match and the retry loop around it. The play state starts ambient music at full audience
 * volume, shows the HUD and starts the session game with four callbacks: success goes to the end
 * state, failure goes to the retry state, each step updates the turn count and each score updates
 * the HUD. Pausing swaps the HUD for the pause view, and Escape moves between pausing, resuming
 * and leaving. The retry state covers the screen, resets the game and snaps the camera before
 * starting a fresh play state.
 */
using RenvaTra.ChainReaction;
using UnityEngine;

public class ApplicationMatchPlayState : ApplicationBaseState
{
	MatchHUDView _hudView;
	MatchPauseView _pauseView;
	ChainReaction _chain = new ChainReaction();

	public override RenvaTra.ApplicationStates.IDependency[] dependencies
	{
		get
		{
			// The level scene dependency reads session.currentLevel when the dependencies are
			// requested, so a level must already be chosen.
			return new RenvaTra.ApplicationStates.IDependency[]
			{
				new GUIDependency(this.session),
				new ArenaSceneDependency(this.session),
				new LevelSceneDependency(this.session, session.currentLevel.sceneID),
			};
		}
	}

	public override void Begin()
	{
        MusicHandler.FadeToState(MusicHandler.MusicState.Ambient, 1, 0.1f, 0);
		GameAudio.AudienceState(GameAudio.VolumeState.MAX);

		ClearViews();

		_hudView = session.viewmanager.AddToActiveViews<MatchHUDView>();
		_hudView.SetLevel(session.currentLevel);
		_hudView.SetTurns(0);

		_hudView.buttonReplay.onClick = (button) => {
			session.arena.arenaCamera.PauseGame();
			ChangeState(new ApplicationMatchRetryState()); 
		};
		_hudView.buttonPause.onClick = (button) => PauseGame();

		session.StartGame(OnGameSuccess, OnGameFail, OnGameStep, OnGameScore);
	}

	public override void Update()
	{
		_chain.Update();

		
		// _pauseView is non-null only between PauseGame and ResumeGame, and that decides what
		// Escape does.
		if (_pauseView != null)
		{
			// With the pause view up, Escape leaves for level select when the view's state is
			// HIDING and resumes when it is SHOWING; in any other state it does nothing.
			if (Input.GetKeyUp(KeyCode.Escape) && _pauseView.state == View.State.HIDING)
			{
				GotoOverview();
			}
			else if(Input.GetKeyUp(KeyCode.Escape) && _pauseView.state == View.State.SHOWING)
			{
				ResumeGame();
			}
			
		}
		else if (Input.GetKeyUp(KeyCode.Escape))
		{
			PauseGame();
		}
	}

	void OnGameSuccess()
	{
		ChangeState(new ApplicationMatchEndState());
	}

	void OnGameFail()
	{
		ChangeState(new ApplicationMatchRetryState());
	}

	void OnGameStep(int pTurns)
	{
		_hudView.SetTurns(pTurns);
	}

	void OnGameScore()
	{
		// Shows the level's stored score with one added to the player's side. With scoreHome 1 and
		// scoreAway 2, a home player sees home 2, away 2, and an away player sees home 1, away 3.
		if (session.isHomeTeam)
			_hudView.SetScore(session.currentLevel.scoreHome + 1, session.currentLevel.scoreAway);
		else
			_hudView.SetScore(session.currentLevel.scoreHome, session.currentLevel.scoreAway + 1);
	}

	void PauseGame()
	{
		session.PauseGame();
		
		ClearViews();

		_pauseView = session.viewmanager.AddToActiveViews<MatchPauseView>();
		_pauseView.SetLevel(session.currentLevel);

		_pauseView.buttonHome.onClick = (button) => GotoOverview();
		_pauseView.buttonMusic.onClick = OnClickMusic;
		_pauseView.buttonReplay.onClick = (button) => { ChangeState(new ApplicationMatchRetryState()); };
		_pauseView.buttonPlay.onClick = (button) => { ResumeGame(); };
	}

	void GotoOverview()
	{
		// Same cover-up, wait and 0.24-second delay sequence as the other states, ending in the
		// game reset, a camera snap to the overview shot and level select.
		_chain.AddAction(() =>
		{
			ClearViews();
			session.viewmanager.AddToActiveViews<CoverUpView>();
		});

		_chain.WaitUntil(() => !session.viewmanager.IsInTransition());
		_chain.AddDelay(0.24f);
		_chain.AddAction(() =>
		{
			session.ClearGame();
            session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.HomeToOverview);
            ChangeState(new ApplicationSelectLevelState());
		});
	}

	void ResumeGame()
	{
		ClearViews();

		// A new HUD view replaces the old reference, so later OnGameStep and OnGameScore calls
		// update this one.
		_hudView = session.viewmanager.AddToActiveViews<MatchHUDView>();
		session.ResumeGame();

		// Clearing this lets Escape pause again from Update.
		_pauseView = null;
	}

	void OnClickMusic(SimpleButton pButton)
	{
		ApplicationSettings.OpenMusic();
	}
}

/// <summary>
/// Retry path: Begin clears the views, then queues the cover-up and a wait for the transition
/// before OnFadeComplete runs as a chain step.
/// </summary>
class ApplicationMatchRetryState : ApplicationBaseState
{
	ChainReaction _logic = new ChainReaction();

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

		_logic.AddAction(() =>
		{
			session.viewmanager.AddToActiveViews<CoverUpView>();
		});
		_logic.WaitUntil(() => !session.viewmanager.IsInTransition());
		_logic.AddAction(OnFadeComplete);
	}

	/// <summary>
	/// Runs as a chain step and appends the remaining steps: a 0.24-second delay, the game reset,
	/// then the camera snap to the game shot and a new play state.
	/// </summary>
	void OnFadeComplete()
	{
		_logic.AddDelay(.24F);
		_logic.AddAction(() =>
		{
			session.ClearGame();
		});
		_logic.AddAction(() =>
		{
            session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.OverviewToGame);
			ChangeState(new ApplicationMatchPlayState());
		});
	}

	public override void Update()
	{
		_logic.Update();
	}
	

}
