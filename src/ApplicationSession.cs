/*
 * Shared state handed to the application states: the chosen language, loaded views, arena, game
 * runner and current level. ChangeLevel must run before StartGame or Save, since both read
 * currentLevel. StartGame stores the GameSession whose turn count Save later records.
 */
using System;
using RenvaTra.ProgrammableResource;
using UnityEngine;
using Object = UnityEngine.Object;

public class ApplicationSession
{
	public string language = ApplicationLanguages.ENGLISH;

	public LoadingView loadingView
	{
		get;
		set;
	}

	public Arena arena
	{
		get;
		set;
	}

	public LevelSettings currentLevel
	{
		get;
		private set;
	}

	public GameRunner game
	{
		get;
		set;
	}

	public GameSession gamesession
	{
		get;
		set;
	}

	public ViewManager viewmanager
	{
		get;
		set;
	}

	public bool isHomeTeam
	{
		get;
		set;
	}

	public bool useLoadingGraphics
	{
		get { return loadingView != null; }
	}

	public void ClearGame()
	{
		if (game != null)
		{
			game.Clear();
			game = null;
		}
	}

	public void StartGame(Action pOnSuccess, Action pOnFail, Action<int> pOnStep, Action pOnScore)
	{
		game.arena = arena;
		game.name = currentLevel.sceneID;

		gamesession = game.Setup();

		game.Play(pOnSuccess, pOnFail, pOnStep, pOnScore);
	}

	public void PauseGame()
	{
		game.Pause();
		game.arena.arenaCamera.PauseGame();
	}

	public void ResumeGame()
	{
		game.Resume();
		game.arena.arenaCamera.ResumeGame();
	}

	public void Load()
	{
		LevelDatabase.Load();
	}

	public void Save()
	{
		LevelSaveData saveData;

		// When isHomeTeam is true the home team is recorded as winner, otherwise the away team.
		// Turns keeps the larger count: 5 this game against 8 stored gives 8.
		if (isHomeTeam)
		{
			saveData = new LevelSaveData
			{
				identifier = currentLevel.identifier,
				winner = currentLevel.homeTeam.teamShortName,
				loser = currentLevel.awayTeam.teamShortName,
				turns = Mathf.Max(gamesession.turns, currentLevel.turns)
			};
		}
		else
		{
			saveData = new LevelSaveData
			{
				identifier = currentLevel.identifier,
				winner = currentLevel.awayTeam.teamShortName,
				loser = currentLevel.homeTeam.teamShortName,
				turns = Mathf.Max(gamesession.turns, currentLevel.turns)
			};
		}

		LevelDatabase.Save(saveData, currentLevel);
	}


	private TeamSettings GetTeam(string pTeamShort)
	{
		return PRDatabase.GetFirstAttribute<TeamSettings>(p => { return p.teamShortName == pTeamShort; });
	}

	private TeamSettings GetOverrideTeam(string pOverrideKey, TeamSettings pFallbackTeam)
	{
		// An empty key means no override. Otherwise the key must contain a '|': a first part of
		// "W" picks the saved winner, and anything else picks the loser. For key "W|3" in
		// tournament "Cup", save "Cup-3" is read and its winner returned; with no save data, the
		// fallback team stays.
		if (pOverrideKey != string.Empty)
		{
			bool useWinner = pOverrideKey.Split('|')[0] == "W";
			string overrideLevel = pOverrideKey.Split('|')[1];

			LevelSaveData saveData = LevelSaveData.Load(currentLevel.tournament + "-" + overrideLevel);
			if (saveData != null)
			{
				return useWinner ? GetTeam(saveData.winner) : GetTeam(saveData.loser);
			}
		}

		return pFallbackTeam;
	}

	public void ChangeLevel(LevelSettings pLevel)
	{
		currentLevel = pLevel;

		// Writes the resolved teams back into the passed LevelSettings object itself.
		currentLevel.homeTeam = GetOverrideTeam(currentLevel.overrideHomeTeamKey, currentLevel.homeTeam);
		currentLevel.awayTeam = GetOverrideTeam(currentLevel.overrideAwayTeamKey, currentLevel.awayTeam);
	}
}
