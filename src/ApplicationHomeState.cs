/*
 * Home screen state: it silences the audience, shows the home view and routes its play, music and
 * video buttons. Play clears the views, hides the display players, sets the music to 0.3 and
 * starts the camera move to the overview. The level select state begins only when that move's
 * callback fires. Escape quits the application.
 */
using UnityEngine;

public class ApplicationHomeState : ApplicationBaseState
{
	public override  RenvaTra.ApplicationStates.IDependency[] dependencies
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

		GameAudio.AudienceState(GameAudio.VolumeState.OFF);

		var view = session.viewmanager.AddToActiveViews<HomeView>();

		view.buttonPlay.onClick = OnClickPlay;
		view.buttonMusic.onClick = OnClickMusic;
		view.buttonVideo.onClick = OnClickVideo;
	}

	public override void End()
	{

	}

	void OnClickPlay(SimpleButton pButton)
	{
        ClearViews();
		session.arena.HideDisplayPlayers();
        MusicHandler.SetVolume(0.3f);
        session.arena.arenaCamera.TransitionToState(ArenaCamera.ArenaCameraTransition.HomeToOverview, () =>
        {
			ChangeState(new ApplicationSelectLevelState());
		});
	}

	void OnClickMusic(SimpleButton pButton)
	{
		ApplicationSettings.OpenMusic();
	}

	void OnClickVideo(SimpleButton pButton)
	{
		ApplicationSettings.OpenMovie();
	}

	public override void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			UnityEngine.Application.Quit();
		}
	}
}
