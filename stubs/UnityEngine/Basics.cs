// Stand-ins for UnityEngine.Time, Input, KeyCode, Debug, Screen, PlayerPrefs (kept between runs in one JSON file in the
// user's application-data folder) and the attributes the scripts carry (Unity 4). The host sets Time.deltaTime and the
// input through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static bool _pressed;
		private static bool _wasPressed;
		private static bool _isPressed;
		internal static HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();
		internal static GameObject _pointed;

		public static Vector3 mousePosition { get; internal set; }

		internal static void BeginFrame()
		{
			_wasPressed = _isPressed;
			_isPressed = _pressed;
		}

		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int pButton)
		{
			return pButton == 0 && _isPressed && !_wasPressed;
		}

		public static bool GetMouseButtonUp(int pButton)
		{
			return pButton == 0 && !_isPressed && _wasPressed;
		}

		public static bool GetKeyUp(KeyCode pKey)
		{
			return _keysUp.Contains(pKey);
		}
	}

	public static class Debug
	{
		public static void Log(object pMessage)
		{
			Console.WriteLine(pMessage);
		}

		public static void LogError(object pMessage)
		{
			Console.WriteLine("Error: " + pMessage);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, where Unity gives the real screen or window size.
		/// </summary>
		public static int width
		{
			get { return 1024; }
		}

		public static int height
		{
			get { return 768; }
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _strings;

		private static string path
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "WorldCup2014.PlayerPrefs.json"); }
		}

		// read from the file on first use
		private static Dictionary<string, string> strings
		{
			get
			{
				if (_strings == null)
				{
					_strings = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return _strings;
			}
		}

		public static void SetString(string pKey, string pValue)
		{
			// Each set rewrites the whole file at once; Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			strings[pKey] = pValue;
			File.WriteAllText(path, JsonSerializer.Serialize(_strings));
		}

		public static string GetString(string pKey, string pDefaultValue)
		{
			string value;
			return strings.TryGetValue(pKey, out value) ? value : pDefaultValue;
		}
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type pRequiredComponent)
		{
			m_Type0 = pRequiredComponent;
		}
	}
}
