/*
 * Each test starts a new host process through Host.Run with a script of commands and checks the
 * blocks its show commands print; block 0 holds what came before the first show, such as OpenURL
 * and save lines. Every run gets its own empty PlayerPrefs folder unless a folder is passed, so
 * tests never see each other's saves. The one test that passes a folder runs the host on it twice
 * to check that saves outlive a restart. Scripts are built by joining Host's HOME, LEVEL_1 and
 * WIN_1 with the ones here, and once by cutting WIN_1's last wait with Replace.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The game played as the user plays it: the host (example/) run with typed commands, asserting what it prints.
public class HostTests
{
	/// <summary>
	/// Level 1 won in six moves: WIN_1's route with an extra step back to A1 and forward to A2
	/// before A3.
	/// </summary>
	private const string MOVES_6 = "drag Player onto A1;wait 2;drag Player onto A2;wait 2;drag Player onto A1;wait 2;drag Player onto A2;wait 2;drag Player onto A3;wait 2;drag Player onto B3;wait 6";
	/// <summary>
	/// Level 2 won as the home team in four turns: two striker moves, a pass to the striker and a
	/// last striker move.
	/// </summary>
	private const string WIN_2 = "click Team1;wait 3;drag Striker onto A2;wait 2;drag Striker onto A1;wait 2;drag Passer onto Striker;wait 2;drag Striker onto A2;wait 6";
	/// <summary>
	/// The line the host prints when it saves level 1 won by BRA over CRO in 4 turns, under the
	/// identifier that LevelSaveData saves and loads by.
	/// </summary>
	private const string SAVED_1 = "{\"identifier\":\"WORLDCUP2014-1\",\"winner\":\"BRA\",\"loser\":\"CRO\",\"turns\":4}\n";

	[Fact]
	public void StartUpShowsLoadingThenPresentedByThenHome()
	{
		// Shows at 1 s, 2.4 s and 4.4 s fall in the loading, presented-by and home views in turn.
		string[] shows = Host.Run(null, "wait 1;show;wait 1.4;show;wait 2;show");
		Assert.StartsWith("view LoadingView\n  Spinner\n", shows[1]);
		Assert.Contains("Loading 0.9%\n", shows[1]);
		Assert.StartsWith("view PresentedByView\n  Sprite-RENMEREX\n  Sprite-RenvaTra\n", shows[2]);
		Assert.StartsWith("view HomeView\n  Button Music/Text: Anthem\n  Button Video/Text: Video\n", shows[3]);
	}

	[Fact]
	public void HomeOpensMusicAndVideoGoesToSelectLevelAndQuitsOnEscape()
	{
		// The second escape ends the host, so the last show never prints: only two blocks come
		// back, and the output ends with the echoed escape.
		string[] shows = Host.Run(null, Host.HOME + ";click Button Music;wait 0.5;click Button Video;wait 0.5;click Button Play;wait 3;show;escape;wait 3;escape;show");
		Assert.Contains("OpenURL " + ApplicationSettings.musicURL + "\n", shows[0]);
		Assert.Contains("OpenURL " + ApplicationSettings.movieURL + "\n", shows[0]);
		Assert.StartsWith("view SelectLevelView\n", shows[1]);
		Assert.Equal(2, shows.Length);
		Assert.EndsWith("> escape\n", shows[1]);
	}

	[Fact]
	public void SelectLevelShowsLevelStatesIgnoresLockedOnesAndStartsAnUnlockedOne()
	{
		string[] shows = Host.Run(null, Host.HOME + ";click Button Play;wait 3;show;click LevelRow-1/LevelButton-2;wait 2;show;click LevelRow-1/LevelButton-1;wait 2;show");
		// With empty saves level 1 is unlocked (orange) and the other 23 of the 24 levels are
		// locked (gray).
		Assert.StartsWith("view SelectLevelView\n  1: Orange BG\n  2: Gray BG\n", shows[1]);
		Assert.Equal(24, Regex.Matches(shows[1], @"\n  \d+: ").Count);
		Assert.Equal(23, Regex.Matches(shows[1], ": Gray BG\n").Count);
		// Clicking locked level 2 leaves Select level showing; clicking level 1 opens its match
		// begin.
		Assert.StartsWith("view SelectLevelView\n", shows[2]);
		Assert.StartsWith("view MatchStartView\n", shows[3]);
	}

	[Fact]
	public void MatchBeginShowsTheLevelAndTeamTwoPlaysTheAwaySide()
	{
		// Winning as Team2 saves CRO as winner and BRA as loser, and the result reads 0-1 from the
		// home side.
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";show;click Team2;wait 3;" + Host.WIN_1 + ";show");
		Assert.StartsWith("view MatchStartView\n  Team1/TeamName: Brazil\n  Flags/Flag Sprite: bra\n  Team2/TeamName: Croatia\n  Flags/Flag Sprite: cro\n  Orange Banner/Level: Level 1\n  Orange Banner/Headline: Group stage\n  Orange Banner/Select: Choose your team\n  Star Text: Score in 4 moves or fewer\n", shows[1]);
		Assert.Contains("{\"identifier\":\"WORLDCUP2014-1\",\"winner\":\"CRO\",\"loser\":\"BRA\",\"turns\":4}\n", shows[1]);
		Assert.Contains("  Star/Result: 0-1\n", shows[2]);
	}

	[Fact]
	public void EachTurnCountsAMoveAndWalksTheOpponentsAToggleReversesThemAndAnOpponentBlocksAPass()
	{
		string[] level1 = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;drag Player onto C1;wait 2;show;drag Player onto B1;wait 2;show");
		// Each drag counts one move, and after each the opponent stands on a new node: C2 after
		// the first, B2 after the second.
		Assert.Contains("  Level: Moves: 1\n", level1[1]);
		Assert.Contains("Player: C1 (ball)\nOpponent: C2\n", level1[1]);
		Assert.Contains("  Level: Moves: 2\n", level1[2]);
		Assert.Contains("Player: B1 (ball)\nOpponent: B2\n", level1[2]);

		// The pass is refused while the opponent stands on B1, between the passer on C1 and the
		// striker on A1, and it counts no move; after two striker moves the pass goes through as
		// the third move.
		string[] level2 = Host.Run("Level 2", "wait 4;click Team1;wait 3;drag Passer onto Striker;wait 2;show;drag Striker onto A2;wait 2;drag Striker onto A1;wait 2;drag Passer onto Striker;wait 2;show");
		Assert.Contains("  Level: Moves: 0\n", level2[1]);
		Assert.Contains("Passer: C1 (ball)\nStriker: A1\nOpponent: B1\n", level2[1]);
		Assert.Contains("  Level: Moves: 3\n", level2[2]);
		Assert.Contains("Passer: C1\nStriker: A1 (ball)\nOpponent: B2\n", level2[2]);
	}

	[Fact]
	public void AShotFromTheShootNodeScoresAndEndsTheMatch()
	{
		// WIN_1 with its last wait cut to 2 s: the goal is already on the HUD score, and 4 s later
		// the end view is up.
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;" + Host.WIN_1.Replace("B3;wait 6", "B3;wait 2") + ";show;wait 4;show");
		Assert.StartsWith("view MatchHUDView\n  Score: 1-0\n", shows[1]);
		Assert.StartsWith("view MatchEndView\n", shows[2]);
		Assert.Contains("  Star/Result: 1-0\n", shows[2]);
	}

	[Fact]
	public void PauseHoldsTheGameResumesReplaysAndGoesToSelectLevel()
	{
		// The drag to A2 made while paused does nothing (after resuming, the HUD still has 1 move
		// and the player on A1), and Music still opens its URL; Replay restarts with 0 moves and
		// the player on B1, and Home leads to Select level.
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;drag Player onto A1;wait 2;escape;wait 1;show;drag Player onto A2;wait 2;click Button Music;wait 0.5;escape;wait 1;show;click Paus;wait 1;click Button Replay;wait 3;show;click Paus;wait 1;click Button Home;wait 3;show");
		Assert.StartsWith("view MatchPauseView\n  Button Music/Text: Anthem\n  Headline: Paused\n  Level: Level 1\n", shows[1]);
		Assert.Contains("OpenURL " + ApplicationSettings.musicURL + "\n", shows[1]);
		Assert.StartsWith("view MatchHUDView\n", shows[2]);
		Assert.Contains("  Level: Moves: 1\n", shows[2]);
		Assert.Contains("Player: A1 (ball)\n", shows[2]);
		Assert.Contains("  Level: Moves: 0\n", shows[3]);
		Assert.Contains("Player: B1 (ball)\n", shows[3]);
		Assert.StartsWith("view SelectLevelView\n", shows[4]);
	}

	[Fact]
	public void ATackleFailsTheLevelAndItRestartsWithNoMoves()
	{
		// Moving onto B2 as the opponent steps there puts both on one node; 4 s later the level is
		// back at its start with no moves.
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;drag Player onto B2;wait 2;show;wait 4;show");
		Assert.Contains("  Level: Moves: 1\n", shows[1]);
		Assert.Contains("Player: B2 (ball)\nOpponent: B2\n", shows[1]);
		Assert.StartsWith("view MatchHUDView\n", shows[2]);
		Assert.Contains("  Level: Moves: 0\n", shows[2]);
		Assert.Contains("Player: B1 (ball)\nOpponent: A2\n", shows[2]);
	}

	[Fact]
	public void MatchEndSavesTheBestMovesAndShowsResultMovesStarAndTeamsAlsoAfterARestart()
	{
		// One folder for both host runs, so the second run reads the first one's saves.
		string folder = Directory.CreateTempSubdirectory().FullName;
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;" + Host.WIN_1 + ";show;click Button Replay;wait 4;" + MOVES_6 + ";show;escape;wait 3;show", folder);
		Assert.EndsWith(SAVED_1, shows[0]);
		Assert.StartsWith("view MatchEndView\n  Button Music/Text: Anthem\n  Star\n  Star/Result: 1-0\n  Star/Moves: 4 moves\n  Star/Level: Level 1\n  Team1: Brazil\n  Flags/Flag Sprite: bra\n  Team2: Croatia\n  Flags/Flag Sprite: cro\n", shows[1]);
		// The six-move replay prints the same save line, so the stored best stays at 4 turns.
		Assert.EndsWith(SAVED_1, shows[1]);
		// The bare Star line that followed the four-move win is absent, since six moves are over
		// the level's four.
		Assert.StartsWith("view MatchEndView\n  Button Music/Text: Anthem\n  Star/Result: 1-0\n  Star/Moves: 6 moves\n", shows[2]);
		// Level 1 now has its star and level 2 is unlocked; the restart below reads the same from
		// the saved folder.
		Assert.StartsWith("view SelectLevelView\n  1: Star BG\n  2: Orange BG\n  3: Gray BG\n", shows[3]);
		string[] restart = Host.Run(null, Host.HOME + ";click Button Play;wait 3;show", folder);
		Assert.StartsWith("view SelectLevelView\n  1: Star BG\n  2: Orange BG\n", restart[1]);
	}

	[Fact]
	public void TheLastLevelWonLeadsToTheChampionScreenAndItsHomeToHome()
	{
		// Play after winning the last level opens the champion screen, whose Music button opens
		// the music URL and whose Home button goes home.
		string[] shows = Host.Run("Level 2", "wait 4;" + WIN_2 + ";click Button Play;wait 3;show;click Button Music;wait 0.5;click Button Home;wait 3;show");
		Assert.StartsWith("view ChampionView\n  Button Music/Text: Anthem\n", shows[1]);
		Assert.Contains("OpenURL " + ApplicationSettings.musicURL + "\n", shows[1]);
		Assert.StartsWith("view HomeView\n", shows[2]);
	}

	[Fact]
	public void LevelTwoHomeTeamIsTheWinnerOfLevelOne()
	{
		// Level 2's home team becomes the level 1 winner (Brazil); starting on Level 2 with no
		// saves gives Croatia, as the next test shows.
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;" + Host.WIN_1 + ";click Button Play;wait 4;show");
		Assert.StartsWith("view MatchStartView\n  Team1/TeamName: Brazil\n  Flags/Flag Sprite: bra\n  Team2/TeamName: Mexico\n  Flags/Flag Sprite: mex\n  Orange Banner/Level: Level 2\n", shows[1]);
	}

	[Fact]
	public void StartingOnALevelSceneGoesStraightToItsMatchBegin()
	{
		// The Level 2 scene skips Home and Select level; with no saved level 1 result its teams
		// are Croatia and Mexico, and the HUD starts at 0-0 with no moves and the ball with the
		// passer.
		string[] shows = Host.Run("Level 2", "wait 3;show;click Team1;wait 3;show");
		Assert.StartsWith("view MatchStartView\n  Team1/TeamName: Croatia\n  Flags/Flag Sprite: cro\n  Team2/TeamName: Mexico\n  Flags/Flag Sprite: mex\n  Orange Banner/Level: Level 2\n  Orange Banner/Headline: Final\n", shows[1]);
		Assert.StartsWith("view MatchHUDView\n  Score: 0-0\n  Team1: CRO\n  Team2: MEX\n  Level: Moves: 0\n", shows[2]);
		Assert.Contains("Passer: C1 (ball)\nStriker: A1\nOpponent: B1\n", shows[2]);
	}

	[Fact]
	public void DraggingTheFieldPansTheCameraWithinTheGrid()
	{
		string right = ";drag C3 onto C1;wait 0.1", left = ";drag C1 onto C3;wait 0.1";
		string[] shows = Host.Run(null, Host.LEVEL_1 + ";click Team1;wait 3;show" + right + right + right + right + ";show" + left + left + left + left + left + ";show");
		// The camera starts at x 6, stops at x 19 (z 6) after four pans, and stops at x 2 after
		// five pans back: the same bounds ArenaCameraPOI gives in RuleTests for nodes from (0, 6)
		// to (12, -6).
		Assert.Contains("camera on (6.0, -0.0, 0.0)\n", shows[1]);
		Assert.Contains("camera on (19.0, -0.0, 6.0)\n", shows[2]);
		Assert.Contains("camera on (2.0, ", shows[3]);
	}
}
