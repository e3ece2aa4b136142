/*
 * Match start screen: it clears the previous game, shows the level's start view and waits for the
 * player to pick a side. The choice sets isHomeTeam, applies the level's materials with the
 * opposite flag and releases the chain. The chain then clears the views and runs the camera move
 * into the game. The play state starts from that move's callback.
 */
using UnityEngine;
using RenvaTra.ChainReaction;

public class ApplicationMatchBeginState : ApplicationBaseState
{
	bool _waitComplete;
	ChainReaction _chain = new ChainReaction();

	public override RenvaTra.ApplicationStates.IDependency[] dependencies
	{
		get
		{
			return new RenvaTra.ApplicationStates.IDependency[]
			{
				new LocaleDependency(this.session),
				new GUIDependency(this.session),
				new ArenaSceneDependency(this.session),
			};
		}
	}

	public override void Begin()
	{
		_waitComplete = false;
		session.ClearGame();

        ClearViews();

		var view = session.viewmanager.AddToActiveViews<MatchStartView>();
		view.SetData(session.currentLevel);
		view.OnSelectSide = (isHomeTeam) => 
		{ 
			session.isHomeTeam = isHomeTeam;
			session.currentLevel.SetMaterials(!session.isHomeTeam);
			_waitComplete = true;
		};

		// Dropping queued steps here and resetting _waitComplete above make a repeated Begin wait
		// for a fresh side choice.
		_chain.Clear();
		_chain.WaitUntil(() => _waitComplete );

		_chain.AddAction(() =>
		{
			ClearViews();
			session.arena.arenaCamera.TransitionToState(ArenaCamera.ArenaCameraTransition.OverviewToGame, TransitionComplete);
		});
	}

	void TransitionComplete()
	{
		session.arena.DisplayPlayersSetActive(false);
		ChangeState(new ApplicationMatchPlayState());
	}

	public override void Update()
	{
		_chain.Update();
	}
}
