using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs the host (example/) as a child process, as the user does: one boot per session.
public static class Host
{
	// Boots to Home, then Select level, then Level 1's Match begin; and Level 1 won in four moves.
	public const string HOME = "wait 6";
	/// <summary>
	/// Waits after each step let the view transitions finish before the next click.
	/// </summary>
	public const string LEVEL_1 = HOME + ";click Button Play;wait 3;click LevelRow-1/LevelButton-1;wait 2";
	/// <summary>
	/// Four moves through A1, A2 and A3 to B3, then a shot. This wins Level 1 for whichever team
	/// was chosen.
	/// </summary>
	public const string WIN_1 = "drag Player onto A1;wait 2;drag Player onto A2;wait 2;drag Player onto A3;wait 2;drag Player onto B3;wait 6";

	// Starts the host on pScene (null: scene 0) with the commands (';' between them) and its PlayerPrefs in pFolder (null:
	// a new empty one); returns its output cut at each `show`: [0] is what came before the first, [n] what the n-th show
	// printed and what followed it.
	public static string[] Run(string pScene, string pCommands, string pFolder = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		// Shares a folder between runs only when one is passed, which lets a later run see what an
		// earlier run saved.
		start.Environment["XDG_CONFIG_HOME"] = pFolder ?? Directory.CreateTempSubdirectory().FullName;
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		if (pScene != null)
		{
			start.ArgumentList.Add(pScene);
		}
		using (Process process = Process.Start(start))
		{
			// Closing stdin ends the host after the last command even without "quit".
			process.StandardInput.Write(pCommands.Replace(';', '\n') + "\n");
			process.StandardInput.Close();
			// Output is read to the end before WaitForExit, so a full pipe cannot stall the child.
			string output = process.StandardOutput.ReadToEnd().Replace("\r\n", "\n");
			process.WaitForExit();
			Assert.DoesNotContain("Error:", output);
			// Splits on the echoed command line, which is why only a "show" command starts a new
			// piece.
			return output.Split("> show\n");
		}
	}
}
