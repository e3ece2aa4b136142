using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game in this test process, booted once as one Unity start on an empty PlayerPrefs folder: example/'s assets and
// scenes, scene 0, frames until the Home view shows. What it logs is kept to check that it logs no error.
public static class Game
{
	public const float FRAME = 1f / 30f;
	private static StringWriter _log = new StringWriter();
	private static int _checked;

	static Game()
	{
		// Everything the game prints goes into _log, where Run searches it for errors.
		Console.SetOut(_log);
		// Uses a new empty folder for each test process, so progress saved by earlier runs cannot
		// change what the tests see.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
		Assets.Register();
		Scenes.Register();
		Application.LoadLevel(0);
		HomeView home = null;
		// Gives up after 10 seconds of game time without failing, and leaves the failing to the
		// tests.
		for (float time = 0; time < 10 && (home == null || home.state != View.State.SHOWING); time += FRAME)
		{
			Engine.Step(FRAME);
			home = Object.FindObjectOfType<HomeView>();
		}
	}

	// Runs the game pSeconds (0: just boots it); fails on an error logged since the last run.
	public static void Run(float pSeconds)
	{
		// The 0.001 margin stops float drift from adding a frame: Run(Game.FRAME) runs exactly one
		// frame, and Run(0) runs none.
		for (float time = 0; time < pSeconds - 0.001f; time += FRAME)
		{
			Engine.Step(FRAME);
		}
		// Only the text logged since the last check is searched, so each error fails the first Run
		// after it, and only that one.
		string logged = _log.GetStringBuilder().ToString(_checked, _log.GetStringBuilder().Length - _checked);
		_checked += logged.Length;
		Assert.DoesNotContain("Error:", logged);
	}

	// A component on a new inactive object: no Awake, no frames.
	public static T Inactive<T>(string pName, Vector3 pPosition) where T : Component
	{
		GameObject go = new GameObject(pName);
		go.SetActive(false);
		go.transform.position = pPosition;
		return go.AddComponent<T>();
	}
}
