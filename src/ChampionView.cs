/*
 * Champion screen view: validation looks up its elements by path, and each time the view is
 * enabled the anthem label under the music button gets its localized text.
 */
using UnityEngine;

public class ChampionView : LocalizedView
{
	internal SimpleButton buttonHome;
	internal SimpleButton buttonMusic;

	tk2dTextMesh _labelAnthem;

	protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
	{
		buttonHome = GetElement<SimpleButton>("*/Button Home");
		buttonMusic = GetElement<SimpleButton>("*/Button Music");
		_labelAnthem = GetElement<tk2dTextMesh>("*/Button Music/Text");
	}

	protected override void OnViewEnabled()
	{
		_labelAnthem.text = GetText("Anthem-Button");
	}

	protected override void OnViewDisabled()
	{
	}
}
