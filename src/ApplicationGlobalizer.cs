/*
 * Loads a "key = value" text asset from Resources/Localization/<language> into a dictionary that
 * answers text lookups. A missing key is logged and its own key is returned as the text.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ApplicationGlobalizer
{
	private static Dictionary<string, string> _strings = new Dictionary<string, string>();

	public static string currentLanguage
	{
		get;
		private set;
	}

	public static bool isReady
	{
		get;
		private set;
	}

	public static void LoadLanguage(string pLanguage)
	{
		TextAsset asset = (TextAsset)Resources.Load("Localization/" + pLanguage, typeof(TextAsset));

		_strings.Clear();

		// Lines are trimmed, so "\r" line endings drop out. Lines with no '=' or a leading '=' are
		// skipped, and a repeated key keeps its last value. For example, "TITLE = Play" maps
		// "TITLE" to "Play".
		foreach (string line in asset.text.Split('\n'))
		{
			int index = line.IndexOf('=');

			if (index > 0)
			{
				_strings[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
			}
		}

		currentLanguage = pLanguage;
		isReady = true;
	}

	public static string GetString(string pKey)
	{
		string value;

		if (!_strings.TryGetValue(pKey, out value))
		{
			Debug.LogError("No text for key " + pKey);
			return pKey;
		}

		return value;
	}
}
