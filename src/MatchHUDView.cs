/*
 * In-match overlay showing the score, team names, target turns and the moves made. SetLevel fills
 * everything from the level and resets the move count; SetScore and SetTurns then update their
 * labels during play. The replay and pause buttons are internal so other code can wire them.
 */
using Hello.GUI;
using Hello.Validation;
using tk2dRuntime.TileMap;
using UnityEngine;

public class MatchHUDView : LocalizedView
{
	private tk2dTextMesh _labelScore;

	private tk2dTextMesh _labelHomeTeam;

	private tk2dTextMesh _labelAwayTeam;

	private tk2dTextMesh _turnsLabel;

	private tk2dTextMesh _labelStar;

	internal SimpleButton buttonReplay;

	internal SimpleButton buttonPause;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		_labelScore = GetElement<tk2dTextMesh>("*/Score");
		_labelHomeTeam = GetElement<tk2dTextMesh>("*/Team1");
		_labelAwayTeam = GetElement<tk2dTextMesh>("*/Team2");
		_turnsLabel = GetElement<tk2dTextMesh>("*/Level");
		_labelStar = GetElement<tk2dTextMesh>("*/Star/Target");
		buttonReplay = GetElement<SimpleButton>("*/Replay");
		buttonPause = GetElement<SimpleButton>("*/Paus");
	}

	protected override void OnViewEnabled()
	{
	}

	protected override void OnViewDisabled()
	{
	}

	public void SetLevel(LevelSettings pLevel)
	{
		// The team labels take the upper-cased name directly, not a localized string.
		_labelHomeTeam.text = pLevel.homeTeam.teamShortName;
		_labelAwayTeam.text = pLevel.awayTeam.teamShortName;
		_labelScore.text = string.Format("{0}-{1}", pLevel.scoreHome, pLevel.scoreAway);
		// This label shows the turn target needed for the star.
		_labelStar.text = string.Format("{0}", pLevel.turns);
		SetTurns(0);
	}

	public void SetScore(int pHomeScore, int pAwayScore)
	{
		_labelScore.text = string.Format("{0}-{1}", pHomeScore, pAwayScore);
	}

	public void SetTurns(int pTurns)
	{
		// Above 99 the label reads 99+. Mathf.Min always gives 99 here, so 150 turns shows 99+.
		if (pTurns > 99)
		{
			_turnsLabel.text = string.Format(GetText("In-game/Moves"), Mathf.Min(pTurns, 99) + "+");
		}
		else
		{
			_turnsLabel.text = string.Format(GetText("In-game/Moves"), pTurns);
		}
	}
}
