// Stand-in for UnityEngine.Resources and TextAsset (Unity 4): the assets the host registers, and text files in the
// Resources folder shipped beside the game (Resources/<path>.txt).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal static TextAsset FromFile(string pPath)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", pPath + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(pPath), text = File.ReadAllText(file) } : null;
		}
	}

	public static class Resources
	{
		internal static List<KeyValuePair<string, Object>> _assets = new List<KeyValuePair<string, Object>>();

		public static Object Load(string pPath, Type pType)
		{
			foreach (KeyValuePair<string, Object> asset in _assets)
			{
				if (asset.Key == pPath && pType.IsInstanceOfType(asset.Value))
				{
					return asset.Value;
				}
			}
			return pType.IsAssignableFrom(typeof(TextAsset)) ? TextAsset.FromFile(pPath) : null;
		}

		public static Object[] LoadAll(string pPath, Type pType)
		{
			// Any registered key that begins with the path matches, so "Lev" takes "Levels/a".
			// Unlike Unity, text files on disk are never found here.
			return _assets.FindAll(p => p.Key.StartsWith(pPath) && pType.IsInstanceOfType(p.Value)).ConvertAll(p => p.Value).ToArray();
		}
	}
}
