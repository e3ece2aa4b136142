// The host: plays Unity's part. It registers the scenes and assets, loads scene 0 (or the level scene named on the
// command line), runs the frame loop and turns typed commands into clicks, drags and keys.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// One frame of game time; every step the host runs, including each wait, advances the game by
	/// this much.
	/// </summary>
	private const float FRAME = 1f / 30f;

	public static void Main(string[] pArguments)
	{
		Assets.Register();
		Scenes.Register();
		if (pArguments.Length > 0)
		{
			Application.LoadLevel(pArguments[0]);
		}
		else
		{
			Application.LoadLevel(0);
		}
		// Steps one frame after the load so that the first command meets the loaded scene.
		Engine.Step(FRAME);

		string line;
		// Input ends on end of input, on "quit" or once the game has called Application.Quit, as
		// Escape on Home does.
		while (!Engine.isQuitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line.Trim());
			// At most two parts: the command word and the rest kept whole, so names with spaces
			// such as "Button Play" survive.
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "click":
					Click(argument);
					break;
				case "drag":
					Drag(argument);
					break;
				case "escape":
					Engine.KeyUp(KeyCode.Escape);
					Engine.Step(FRAME);
					break;
				case "wait":
					float seconds;
					// The invariant culture makes "0.5" parse whatever the machine's locale. A
					// number that does not parse falls through to the usage line.
					if (float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					{
						Wait(seconds);
						break;
					}
					goto default;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("commands: click <button>, drag <object> onto <object>, escape, wait <seconds>, show, quit");
					break;
			}
		}
	}

	private static void Wait(float pSeconds)
	{
		// Runs whole frames until pSeconds have passed, so a wait rounds up to a multiple of
		// FRAME. It stops early once the game quits.
		for (float time = 0; time < pSeconds && !Engine.isQuitting; time += FRAME)
		{
			Engine.Step(FRAME);
		}
	}

	// The shown object whose name, or whose path ending, is pName.
	private static GameObject Find(string pName)
	{
		foreach (Transform each in Object.FindObjectsOfType<Transform>())
		{
			string path = each.name;
			// Climbs the parents only until the path ends with pName, so
			// "LevelRow-1/LevelButton-1" can match. The first match wins, and the order is that of
			// FindObjectsOfType.
			for (Transform parent = each.parent; parent != null && !path.EndsWith(pName); parent = parent.parent)
			{
				path = parent.name + "/" + path;
			}
			// Requiring "/" before the ending keeps "Play" from matching an object named "Button
			// Play".
			if (path == pName || path.EndsWith("/" + pName))
			{
				return each.gameObject;
			}
		}
		Console.WriteLine("nothing shown is called " + pName);
		return null;
	}

	private static void Click(string pName)
	{
		GameObject button = Find(pName);
		// An object without a tk2dUIItem is ignored without any message.
		if (button != null && button.GetComponent<tk2dUIItem>() != null)
		{
			button.GetComponent<tk2dUIItem>().SimulateClick();
		}
	}

	// Presses on one object, moves the pointer onto the other over a few frames and lets go, through the camera.
	private static void Drag(string pArgument)
	{
		// Input without exactly one " onto " is ignored. A name that is not found has already
		// printed its message from Find.
		string[] names = pArgument.Split(" onto ");
		GameObject from = names.Length == 2 ? Find(names[0]) : null;
		GameObject to = names.Length == 2 ? Find(names[1]) : null;
		if (from == null || to == null)
		{
			return;
		}
		Vector3 start = Camera.main.WorldToScreenPoint(from.transform.position);
		// A released frame over the start comes first, so the press in the next frame counts as a
		// button-down on that object.
		Engine.SetMouse(start, false);
		Engine.Step(FRAME);
		for (int i = 0; i <= 10; i++)
		{
			// The target is projected again in each frame because a drag can pan the camera. The
			// 11 pressed frames move from 0/10 to 10/10 of the way.
			Engine.SetMouse(Vector3.Lerp(start, Camera.main.WorldToScreenPoint(to.transform.position), i / 10f), true);
			Engine.Step(FRAME);
		}
		Engine.SetMouse(Camera.main.WorldToScreenPoint(to.transform.position), false);
		Engine.Step(FRAME);
	}

	// What the screen shows: each shown view with its texts and visible sprites; in a match, the field point the camera
	// looks at and where everyone stands.
	private static void Show()
	{
		foreach (View view in Object.FindObjectsOfType<View>())
		{
			Console.WriteLine("view " + view.name);
			foreach (Component part in view.GetComponentsInChildren<Component>())
			{
				tk2dTextMesh text = part as tk2dTextMesh;
				tk2dBaseSprite sprite = part as tk2dBaseSprite;
				LevelButton level = part as LevelButton;
				if (level != null)
				{
					Console.WriteLine("  " + level.GetComponentInChildren<tk2dTextMesh>().text + ": " + level.GetComponentsInChildren<tk2dBaseSprite>()[0].name);
				}
				else if (part.transform == view.transform || part.transform.parent.GetComponent<LevelButton>() != null)
				{
				}
				else if (text != null)
				{
					Console.WriteLine("  " + Name(part) + ": " + text.text);
				}
				else if (sprite != null && sprite.renderer.enabled)
				{
					Console.WriteLine("  " + Name(part) + (sprite.Collection != null ? ": " + sprite.CurrentSprite.name : string.Empty));
				}
			}
		}
		RaycastHit hit;
		// Only during a match: a ray from the screen centre gives the field point under the
		// camera.
		if (Object.FindObjectOfType<GameRunner>() != null && Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)), out hit, 1000, Physics.DefaultRaycastLayers))
		{
			Console.WriteLine("camera on " + hit.point);
		}
		foreach (PlayerBase player in Object.FindObjectsOfType<PlayerBase>())
		{
			// Players that are not on a node are left out.
			if (player.node != null)
			{
				Console.WriteLine(player.name + ": " + player.node.name + (player.hasBall ? " (ball)" : string.Empty));
			}
		}
	}

	private static string Name(Component pPart)
	{
		// Direct children of the view print their bare name; deeper parts are prefixed with their
		// parent, as in "Button Music/Text".
		return pPart.transform.parent.GetComponent<View>() != null ? pPart.name : pPart.transform.parent.name + "/" + pPart.name;
	}
}
