/*
 * Holds the two team materials. OnGenerate reports each missing material through the handler.
 * SetHomeTeamColors and SetAwayTeamColors copy a team's six colors into the matching shader
 * properties of one material.
 */
using UnityEngine;
using RenvaTra.ProgrammableResource;
using RenvaTra.InCommon;

public class TeamMaterials : PRScriptableObject 
{
    public Material homeTeam;
    public Material awayTeam;
 
    public override void OnGenerate (OperationResultHandler pHandler)
	{
        // Each missing material sends its own message, so both missing gives two messages.
        if (homeTeam == null)
        {
            OperationResultMessage message = new OperationResultMessage();
            message.source = this;
            message.message = "team1 material is null";
            pHandler(message);
        }

        if (awayTeam == null)
        {
            OperationResultMessage message = new OperationResultMessage();
            message.source = this;
            message.message = "team2 material is null";
            pHandler(message);
        }              
	}

    public void SetHomeTeamColors(TeamSettings pTeam)
    {
        SetColors(homeTeam, pTeam);
    }
    
    public void SetAwayTeamColors(TeamSettings pTeam)
    {
        SetColors(awayTeam, pTeam);
    }

    /// <summary>
    /// Writes color1 to color6 to _Color1 to _Color6 in order.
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
}
