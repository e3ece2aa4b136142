/*
 * One level's result, stored as a JSON object with four fields under the level's identifier in
 * PlayerPrefs and read back from there.
 */
using JohJSON;
using UnityEngine;

public class LevelSaveData
{
	public string identifier;
	public string winner;
	public string loser;
	public int turns;
	
	/// <summary>
	/// This JSON text is the exact form LevelDatabase.Save writes to PlayerPrefs.
	/// </summary>
	public override string  ToString ()
	{
		JSONNode rootNode = new JSONNode();
		rootNode["identifier"].asText = identifier;
		rootNode["winner"].asText = winner;
		rootNode["loser"].asText = loser;
		rootNode["turns"].asInt = turns;					
		return rootNode.ToString();
	}
	
	public static LevelSaveData Load(string pIdentifier)
	{
		// A missing key yields an empty string, so Load returns null, which LevelDatabase treats
		// as never played.
		string json = PlayerPrefs.GetString(pIdentifier, string.Empty);
		if(json != string.Empty)
		{
			JSONNode rootNode = JSONNode.CreateFromString(json);
            return new LevelSaveData()
            {
                identifier = rootNode["identifier"].asText,
                winner = rootNode["winner"].asText,
                loser = rootNode["loser"].asText,
                turns = rootNode["turns"].asInt
            };
		}

        return null;
	}
}
