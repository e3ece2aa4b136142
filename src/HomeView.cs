/*
 * Home screen view: validation looks up the play, music and video buttons by path, along with the
 * text labels inside the last two. Each enable refreshes both labels with localized text. The
 * buttons are internal so the home state can assign their click handlers.
 */
using UnityEngine;

public class HomeView : LocalizedView
{
	internal SimpleButton buttonPlay;
	internal SimpleButton buttonMusic;
	internal SimpleButton buttonVideo;

	tk2dTextMesh buttonMusicText;
	tk2dTextMesh buttonVideoText;

	protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
	{		
		buttonPlay = GetElement<SimpleButton>("*/Button Play");

		buttonMusic = GetElement<SimpleButton>("*/Button Music");
		buttonMusicText = GetElement<tk2dTextMesh>("*/Button Music/Text");

		buttonVideo = GetElement<SimpleButton>("*/Button Video");
		buttonVideoText = GetElement<tk2dTextMesh>("*/Button Video/Text");
	}

	protected override void OnViewEnabled()
	{
		buttonMusicText.text = GetText("Anthem-Button");
		buttonVideoText.text = GetText("Video-Button");
	}

	protected override void OnViewDisabled()
	{
	}
}
