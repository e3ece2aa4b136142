/*
 * Keeps the ordered list of levels. Load gathers every LevelSettings asset, sets its record from
 * stored save data (-1 if none) and sorts the list by levelID. Load must run before any lookup.
 * Save writes a result, keeping the lower turn count, and updates the level's record.
 */
using RenvaTra.ProgrammableResource;
using System.Collections.Generic;
using UnityEngine;

public static class LevelDatabase
{
    private static List<LevelSettings> levels = new List<LevelSettings>();

    public static void Load()
    {
		// Load appends to the list and never clears it.
		foreach(LevelSettings ls in PRDatabase.GetAll<LevelSettings>())
		{
            LevelSaveData saveData = LevelSaveData.Load(ls.identifier);
            if(saveData != null)
            {
                ls.record = saveData.turns;   
            }
            else
            {
                ls.record = -1;
            }
            levels.Add(ls);
        }

        // GetById indexes the list as id - 1, so the order matches ids only when they run 1, 2, 3
        // with no gaps.
        levels.Sort((a, b)=> a.levelID - b.levelID);
    }
    
    public static void Save(LevelSaveData pData, LevelSettings pLevel)
    {
        // The stored result wins when it took fewer turns: with 8 stored and 12 new, 8 is saved;
        // with 12 stored and 8 new, 8 is saved.
        LevelSaveData oldData = LevelSaveData.Load(pData.identifier);
        if(oldData != null && oldData.turns < pData.turns)
        {
            pData.turns = oldData.turns;
        }
                       
        Debug.Log(pData.ToString());
        // The level identifier is the PlayerPrefs key, and LevelSaveData.Load reads it back from
        // there.
        PlayerPrefs.SetString(pData.identifier, pData.ToString());
        pLevel.record = pData.turns;       
    }

    public static LevelSettings GetById(int pLevelID)
    {
        // With 24 levels, id 24 returns levels[23] and id 25 returns null.
        if(pLevelID > levels.Count)
            return null;
        
        return levels[pLevelID-1];
    }
    
	public static LevelSettings GetNext(LevelSettings pLevel)
    {
        return GetById(pLevel.levelID+1);
    }
    
    public static LevelSettings.State GetLevelState(int pId)
    {
		LevelSettings level = GetById(pId);
        if(level != null)
        {
			// A locked level reports UNLOCKED once the level before it is completed, meaning that
			// level has a positive record.
			if(level.state == LevelSettings.State.LOCKED)
			{
                LevelSettings previous = GetById(pId - 1);
                if(previous != null && previous.isCompleted)
				    return LevelSettings.State.UNLOCKED;
			}

            return level.state;
        }
        
        // An id with no level counts as locked.
        return LevelSettings.State.LOCKED;
    }
}
