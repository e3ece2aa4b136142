/*
 * Post-match state: it saves the session, fills the end view with the level, turn count and side,
 * and routes its buttons. FadeToBlack only queues the cover-up, a transition wait, a 0.24-second
 * delay and the game reset. Each caller appends its own final step, and Update runs them through
 * _logic. Next moves to the following level's match start, Replay goes to the retry state and Home
 * returns to level select.
 */
using RenvaTra.ApplicationStates;
using RenvaTra.ChainReaction;
using UnityEngine;

class ApplicationMatchEndState : ApplicationBaseState
{
	ChainReaction _logic = new ChainReaction();

	public override void Begin()
	{
		session.Save();

		ClearViews();

		// The view is fetched and filled before it is made active, so its contents are in place
		// when it appears.
		var view = session.viewmanager.GetView<MatchEndView>();
		view.SetContents(session.currentLevel, session.gamesession.turns, session.isHomeTeam);
		view.buttonHome.onClick = OnClickHome;
		view.buttonReplay.onClick = OnClickReplay;
		view.buttonNext.onClick = OnClickNext;
		view.buttonMusic.onClick = OnClickMusic;

		session.viewmanager.AddToActiveViews<MatchEndView>();
	}

	void FadeToBlack()
	{
		_logic.AddAction(() =>
		{
			ClearViews();
			session.viewmanager.AddToActiveViews<CoverUpView>();
		});

		_logic.WaitUntil(() => !session.viewmanager.IsInTransition());
		_logic.AddDelay(.24F);
		_logic.AddAction(() =>
		{
			session.ClearGame();
		});
	}

	public override void Update()
	{
		_logic.Update();

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// With no following level, Escape goes to the champion state; otherwise it takes the
			// same path as the home button.
			if(LevelDatabase.GetNext(session.currentLevel) == null)
				ChangeState(new ApplicationChampionState());
			else
				OnClickHome(null);
		}
	}

	void OnClickNext(SimpleButton pButton)
	{
		LevelSettings level = LevelDatabase.GetNext(session.currentLevel);
		// When GetNext returns null, the champion state follows instead of a new match.
		if (level != null)
		{
			session.ChangeLevel(level);
			FadeToBlack();

			_logic.AddAction(() =>
			{
                MusicHandler.FadeToState(MusicHandler.MusicState.Ambient, 1, 0.1f, 0f);
				session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.HomeToOverview);
				ChangeState(new ApplicationMatchBeginState());
			});
		}
		else
			ChangeState(new ApplicationChampionState());
	}

	void OnClickReplay(SimpleButton pButton)
	{
		ChangeState(new ApplicationMatchRetryState());
	}

	void OnClickHome(SimpleButton pButton)
	{
		FadeToBlack();
		_logic.AddAction(() =>
		{
            session.arena.arenaCamera.ImmidiateToState(ArenaCamera.ArenaCameraTransition.HomeToOverview);
            ChangeState(new ApplicationSelectLevelState());
		});
	}

	void OnClickMusic(SimpleButton pButton)
	{
		ApplicationSettings.OpenMusic();
	}
}
