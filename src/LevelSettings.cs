/*
 * Level asset holding tournament, match type, starting score, both teams, turn target and match
 * time. levelID comes from the digits in the asset name, and record is filled in by LevelDatabase
 * from saved data. state is derived by comparing record with the turn target. SetMaterials copies
 * both teams' colors onto the shared team materials.
 */
using System.Text.RegularExpressions;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;
using UnityEngine;

public class LevelSettings : PRScriptableObject
{
#region Types
    public enum MatchType
	{
		GROUP,
        ROUND_OF_16,
		QUARTER_FINAL,
		SEMI_FINAL,
		FINAL,
        BRONZE
	}

    public enum Tournament
	{
        WORLDCUP2014
	}
    
    public enum State
    {
        LOCKED, UNLOCKED, PLAYED, STAR
    }
#endregion

#region Fields
	public Tournament tournamentType;
	public MatchType matchType;
	
	public int scoreHome;
	public int scoreAway;
	
	public TeamSettings homeTeam;
	public TeamSettings awayTeam;
	
	public int turns = 10;
	public float matchTime = 92;

	public string overrideHomeTeamKey = string.Empty;
	public string overrideAwayTeamKey = string.Empty;
	
	//Cached stuff
	private int _levelID = -1;
#endregion

#region Overrides
	public override void OnGenerate (OperationResultHandler pHandler)
	{
	}
#endregion
	
#region Methods
    /// <summary>
    /// Writes the team's six colors to the material's _Color1 to _Color6 properties.
    /// </summary>
    private void SetColors(Material pMaterial, TeamSettings pSettings)
    {
        pMaterial.SetColor("_Color1", pSettings.color1);
        pMaterial.SetColor("_Color2", pSettings.color2);
        pMaterial.SetColor("_Color3", pSettings.color3);
        pMaterial.SetColor("_Color4", pSettings.color4);
        pMaterial.SetColor("_Color5", pSettings.color5);
        pMaterial.SetColor("_Color6", pSettings.color6);
    }

    public void SetMaterials(bool pReversed)
    {   
        TeamMaterials materials = PRDatabase.GetFirstAttribute<TeamMaterials>();
        // Reversed puts the away team's colors on the home material and the home team's colors on
        // the away material.
        if(pReversed == false)
        {
            SetColors(materials.homeTeam, homeTeam);
            SetColors(materials.awayTeam, awayTeam);
        }
        else
        {
            SetColors(materials.homeTeam, awayTeam);
            SetColors(materials.awayTeam, homeTeam);
        }     
    }
#endregion

#region Properties
    public State  state
    {
        get
        {
			if(isCompleted)
            {
				// A record at or below the target earns STAR: with target 10, a record of 9 gives
				// STAR and 11 gives PLAYED.
				if(this.record <= turns)
                    return State.STAR;
                else
                    return State.PLAYED;
            }
			else
			{
                // Level 1 never reports locked. Other unplayed levels (record -1) report locked
                // here, and LevelDatabase.GetLevelState unlocks them once the previous level is
                // done.
                if (record == -1 && levelID != 1)
                {
                    return State.LOCKED;
                }
				
                return State.UNLOCKED;
			}
        }
    }

    public int levelID
    {
        get
        {
            if(_levelID == -1)
            {
                // Keeps only the digits and dots of the asset name, so a name like Level07 gives
                // 7. A name with no digits or with a dot makes int.Parse throw.
                _levelID = int.Parse(Regex.Replace (name, "[^0-9.]", string.Empty));
            }
            return _levelID;
        }
    }

    public string sceneID 
    { 
        get
        {
            return name;
        }
    }

    /// <summary>
    /// -1 when no save exists; otherwise the best saved turn count.
    /// </summary>
    public int record { get; set; }
    public bool isCompleted { get { return record > 0; } }
    /// <summary>
    /// This is the PlayerPrefs key, for example WORLDCUP2014-3 for level 3.
    /// </summary>
    public string identifier { get { return tournamentType.ToString() + "-" + levelID; } }
    public string tournament { get { return tournamentType.ToString ();}}
#endregion
}
