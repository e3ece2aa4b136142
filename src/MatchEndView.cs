/*
 * End-of-match screen. OnValidateGUIElement binds its buttons, labels and sprites by path.
 * OnViewEnabled localizes the music button text. SetContents fills in the final score, level
 * number, turns taken, star, team names and flags, and shows the home button only when a next
 * level exists. The buttons are internal so other code can attach their handlers.
 */
using Hello.GUI;
using Hello.Validation;
using tk2dRuntime.TileMap;
using UnityEngine;

public class MatchEndView : LocalizedView
{
	internal SimpleButton buttonHome;

	internal SimpleButton buttonReplay;

	internal SimpleButton buttonNext;

	internal SimpleButton buttonMusic;

	private tk2dTextMesh _labelScore;

	private tk2dTextMesh _labelTurns;

	private tk2dTextMesh _labelHomeTeam;

	private tk2dTextMesh _labelAwayTeam;

	private tk2dSprite _flagHomeTeam;

	private tk2dSprite _flagAwayTeam;

	private tk2dSprite _spriteStar;

	private tk2dTextMesh _labelLevel;

	private tk2dTextMesh _labelAnthem;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		buttonHome = GetElement<SimpleButton>("*/Button Home");
		buttonReplay = GetElement<SimpleButton>("*/Button Replay");
		buttonNext = GetElement<SimpleButton>("*/Button Play");
		buttonMusic = GetElement<SimpleButton>("*/Button Music");
		_spriteStar = GetElement<tk2dSprite>("*/Star");
		_labelScore = GetElement<tk2dTextMesh>("*/Star/Result");
		_labelTurns = GetElement<tk2dTextMesh>("*/Star/Moves");
		_labelLevel = GetElement<tk2dTextMesh>("*/Star/Level");
		_labelHomeTeam = GetElement<tk2dTextMesh>("*/Team1");
		_labelAwayTeam = GetElement<tk2dTextMesh>("*/Team2");
		_flagHomeTeam = GetElement<tk2dSprite>("*/Team1/Flags/Flag Sprite");
		_flagAwayTeam = GetElement<tk2dSprite>("*/Team2/Flags/Flag Sprite");
		_labelAnthem = GetElement<tk2dTextMesh>("*/Button Music/Text");
	}

	protected override void OnViewEnabled()
	{
		_labelAnthem.text = GetText("Anthem-Button");
	}

	protected override void OnViewDisabled()
	{
	}

	public void SetContents(LevelSettings pLevel, int pTurns, bool pIsHomeTeam)
	{
		// GetNext looks up levelID + 1, so the last level in the list yields null.
		bool hasNextLevel = LevelDatabase.GetNext(pLevel) != null;
		if (pIsHomeTeam)
		{
			// The level starts from scoreHome-scoreAway, and the player's side scores one more
			// goal: from 1-1, playing home shows 2-1 and playing away shows 1-2.
			_labelScore.text = string.Format("{0}-{1}", pLevel.scoreHome + 1, pLevel.scoreAway);
		}
		else
		{
			_labelScore.text = string.Format("{0}-{1}", pLevel.scoreHome, pLevel.scoreAway + 1);
		}
		// The localized format strings take the value as {0}.
		_labelLevel.text = string.Format(GetText("EndLevel/Level-no"), pLevel.levelID);
		_labelTurns.text = string.Format(GetText("EndLevel/Score"), pTurns);
		// The star shows when the turns taken are at most the target: with target 10, 10 turns
		// shows it and 11 hides it.
		if (pTurns <= pLevel.turns)
		{
			_spriteStar.renderer.enabled = true;
		}
		else
		{
			_spriteStar.renderer.enabled = false;
		}
		// Team names are localized with the key Country- plus the upper-cased asset name.
		_labelHomeTeam.text = GetText("Country-" + pLevel.homeTeam.teamShortName);
		pLevel.homeTeam.flagSprite.Apply(_flagHomeTeam);
		_labelAwayTeam.text = GetText("Country-" + pLevel.awayTeam.teamShortName);
		pLevel.awayTeam.flagSprite.Apply(_flagAwayTeam);
		buttonHome.gameObject.SetActive(hasNextLevel);
	}
}
