/*
 * Pause screen. It binds its four buttons and three labels by path. On enable it sets the
 * localized title and music-button text, and SetLevel shows the level number. The buttons are
 * internal so other code can attach handlers.
 */
using Hello.GUI;
using Hello.Validation;
using tk2dRuntime.TileMap;

public class MatchPauseView : LocalizedView
{
	internal SimpleButton buttonHome;

	internal SimpleButton buttonReplay;

	internal SimpleButton buttonPlay;

	internal SimpleButton buttonMusic;

	private tk2dTextMesh _labelLevel;

	private tk2dTextMesh _labelTitle;

	private tk2dTextMesh _labelAnthem;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		buttonHome = GetElement<SimpleButton>("*/Button Home");
		buttonReplay = GetElement<SimpleButton>("*/Button Replay");
		buttonPlay = GetElement<SimpleButton>("*/Button Play");
		buttonMusic = GetElement<SimpleButton>("*/Button Music");
		_labelTitle = GetElement<tk2dTextMesh>("*/Headline");
		_labelLevel = GetElement<tk2dTextMesh>("*/Level");
		_labelAnthem = GetElement<tk2dTextMesh>("*/Button Music/Text");
	}

	protected override void OnViewEnabled()
	{
		_labelTitle.text = GetText("Pause/Title");
		_labelAnthem.text = GetText("Anthem-Button");
	}

	protected override void OnViewDisabled()
	{
	}

	public void SetLevel(LevelSettings pLevel)
	{
		// The localized format takes the level id as {0}.
		_labelLevel.text = string.Format(GetText("Pause/Level-no"), pLevel.levelID);
	}
}
