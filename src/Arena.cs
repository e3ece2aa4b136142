/*
 * Scene component that finds the arena camera at start and shows or hides a group of display
 * players. Showing applies the default team's colors to the shared home-team material, activates
 * the group and fires a spawn trigger on each child animator. Hiding fires a different trigger and
 * leaves the group active.
 */
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;
using RenvaTra.ProgrammableResource;

public class Arena : PVMonobehaviour
{
	public GameObject GUIPlayers;
	public TeamSettings defaultTeam;

	public ArenaCamera arenaCamera{get; set;}

    protected override void OnValidation (OperationResultHandler pResultHandler)
	{
	}
    
    protected void Start()
    {
        // Takes the first ArenaCamera found in the scene, or null if there is none.
        arenaCamera = FindObjectOfType<ArenaCamera>();
    }
	

    public void ShowDisplayPlayers()
    {
		if(defaultTeam != null)
		{
			TeamMaterials materials = PRDatabase.GetFirstAttribute<TeamMaterials>();
    		materials.SetHomeTeamColors(defaultTeam);
		}
		
		if(GUIPlayers != null)
		{
			// The group must be active first, because GetComponentsInChildren skips inactive
			// children by default and would find no animators.
			DisplayPlayersSetActive(true);
            
			Animator[] animators = GUIPlayers.GetComponentsInChildren<Animator>();
			foreach(Animator animator in animators)
			{
				if(animator != null)
					animator.SetTrigger("ImmediateSpawn");
			}
		}        
    }
    
    public void HideDisplayPlayers()
    {   
        if(GUIPlayers != null)
		{	
            // Only the trigger is sent; the group's active state is changed only through
            // DisplayPlayersSetActive.
            Animator[] animators = GUIPlayers.GetComponentsInChildren<Animator>();
			foreach(Animator animator in animators)
			{			
				if(animator != null)
					animator.SetTrigger("Absolve");		
			}
		}
    }

    public void DisplayPlayersSetActive(bool value)
    {
        // The call is skipped when the active state already matches.
        if(GUIPlayers != null && GUIPlayers.activeSelf != value)
        {
            GUIPlayers.SetActive(value);
    	}
    }

}
