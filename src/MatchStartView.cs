/*
 * Pre-match screen where the player picks a side. SetData fills the match type headline, level
 * number, turn objective, team names and flags. Clicking a team button calls OnSelectSide with
 * true for home or false for away.
 */
using Hello.GUI;
using Hello.Validation;
using tk2dRuntime.TileMap;
using UnityEngine;
using System;

public class MatchStartView : LocalizedView
{
	private tk2dTextMesh _labelHeadline;
	private tk2dTextMesh _labelSelect;
	private tk2dTextMesh _labelLevel;
	private tk2dTextMesh _labelStarText;
	private tk2dTextMesh _labelHomeTeam;
	private tk2dTextMesh _labelAwayTeam;
	private tk2dSprite _flagHomeTeam;
	private tk2dSprite _flagAwayTeam;
	private SimpleButton _buttonHomeTeam;
	private SimpleButton _buttonAwayTeam;
	/// <summary>
	/// Must be assigned before a team button is clicked, because the handlers call it with no null
	/// check.
	/// </summary>
	public Action<bool> OnSelectSide;
	
	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		_buttonHomeTeam = GetElement<SimpleButton>("*/Team1");
		_buttonAwayTeam = GetElement<SimpleButton>("*/Team2");
		_labelHomeTeam = GetElement<tk2dTextMesh>("*/Team1/TeamName");
		_labelAwayTeam = GetElement<tk2dTextMesh>("*/Team2/TeamName");
		_labelLevel = GetElement<tk2dTextMesh>("*/Orange Banner/Level");
		_labelHeadline = GetElement<tk2dTextMesh>("*/Orange Banner/Headline");
		_labelSelect = GetElement<tk2dTextMesh>("*/Orange Banner/Select");
		_labelStarText = GetElement<tk2dTextMesh>("*/Star Text");
		_flagHomeTeam = GetElement<tk2dSprite>("*/Team1/Flags/Flag Sprite");
		_flagAwayTeam = GetElement<tk2dSprite>("*/Team2/Flags/Flag Sprite");
	}

	protected override void OnViewEnabled()
	{
		// The handlers are reassigned on each enable, replacing any earlier ones.
		_buttonHomeTeam.onClick = delegate
		{
			OnSelectSide(true);
		};
		_buttonAwayTeam.onClick = delegate
		{
			OnSelectSide(false);
		};

	}

	protected override void OnViewDisabled()
	{
		
	}
	
	public void SetData(LevelSettings pLevel)
	{
		// The key uses the enum's numeric value: GROUP gives LevelSelect/Type-0 and FINAL gives
		// LevelSelect/Type-4.
		_labelHeadline.text = GetText("LevelSelect/Type-" + (int)pLevel.matchType);
		_labelSelect.text = GetText("LevelSelect/Teams");
		_labelLevel.text = string.Format(GetText("LevelSelect/Level-no"), pLevel.levelID);
		// The objective text takes the level's turn target as {0}.
		_labelStarText.text = string.Format(GetText("LevelSelect/Objective"), pLevel.turns);
		_labelHomeTeam.text = GetText("Country-" + pLevel.homeTeam.teamShortName);
		pLevel.homeTeam.flagSprite.Apply(_flagHomeTeam);
		_labelAwayTeam.text = GetText("Country-" + pLevel.awayTeam.teamShortName);
		pLevel.awayTeam.flagSprite.Apply(_flagAwayTeam);
	}
}
