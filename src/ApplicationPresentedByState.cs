/*
 * Intro state: it clears the views, starts the music in its intro state and shows the presented-by
 * view. Once the view manager's transition ends and a further half second passes, it clears the
 * views, shows the display players and runs the camera move to home. The home state begins from
 * that move's callback.
 */
using UnityEngine;
using RenvaTra.ChainReaction;

public class ApplicationPresentedByState : ApplicationBaseState
{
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
        ClearViews();

        // MusicHandler's FadeToState and SetVolume calls do nothing until StartMusic has created
        // the wrapper.
        MusicHandler.StartMusic(MusicHandler.MusicState.Intro);

		session.viewmanager.AddToActiveViews<PresentedByView>();

        _chain.WaitUntil(() => !session.viewmanager.IsInTransition());
        _chain.AddDelay(0.5f);
        _chain.AddAction(() => {

            ClearViews();
            session.arena.ShowDisplayPlayers();
            session.arena.arenaCamera.TransitionToState(ArenaCamera.ArenaCameraTransition.PresentedByToHome, () => {
				ChangeState(new ApplicationHomeState());
			});
        });
	}

    public override void Update()
    {
        _chain.Update();
    }
}
