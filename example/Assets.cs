// The assets Unity would load with the game, in their plainest working form: levels, teams and their flags, team
// materials, action and audio settings, and the pools with their prefabs. Art is blank.
using RenvaTra.ObjectPooling;
using UnityEngine;

/// <summary>
/// Every asset is made in memory by Asset and registered with Engine under its own name. Register
/// has to run in the order written: later steps read values set by earlier ones.
/// </summary>
public static class Assets
{
	/// <summary>
	/// Holds the flag sprites. Team reads this field for each team's flag icon, so it must be
	/// filled before the first Team call.
	/// </summary>
	public static tk2dSpriteCollectionData flags;
	public static tk2dSpriteCollectionData marks;

	public static void Register()
	{
		// The order of the sprite names fixes their indices: "bra" is 0, "cro" 1, "mex" 2 and
		// "cmr" 3. These are the pFlag numbers passed to Team just below.
		flags = Collection("Flags", "bra", "cro", "mex", "cmr");
		// Only the "Normal" mark sprite in the node prefab is given this collection.
		marks = Collection("Marks", "game_default", "game_shoot", "game_reverse", "game_pass");
		// Team returns the registered asset, so a level can refer to a team directly. Cameroon is
		// registered but not used by either level.
		TeamSettings brazil = Team("bra", 0, new Color(1f, 0.87f, 0f), new Color(0f, 0.6f, 0.2f));
		TeamSettings croatia = Team("cro", 1, Color.red, Color.white);
		TeamSettings mexico = Team("mex", 2, new Color(0f, 0.4f, 0.2f), Color.white);
		Team("cmr", 3, new Color(0f, 0.5f, 0.2f), Color.red);
		// Both levels get 4 turns. The last argument is stored unchanged as overrideHomeTeamKey:
		// empty for Level 1, "W|1" for Level 2.
		Level("Level 1", LevelSettings.MatchType.GROUP, brazil, croatia, 4, string.Empty);
		Level("Level 2", LevelSettings.MatchType.FINAL, croatia, mexico, 4, "W|1");

		TeamMaterials materials = Asset<TeamMaterials>("TeamMaterials");
		materials.homeTeam = new Material(string.Empty);
		materials.awayTeam = new Material(string.Empty);
		// The action settings are kept in a variable because their animationShootDelay sets the
		// time of the player's shoot animation event below.
		ActionSettings actions = Asset<ActionSettings>("ActionSettings");
		foreach (string sound in new[] { "Click", "Cheering", "Audience", "Referee", "RefereeGoal", "Tackle", "ShortPass", "LongPass", "Shoot", "Move", "MoveWithBall" })
		{
			// Each clip has 44100 samples, 2 channels and 44100 Hz, so it lasts one second.
			Asset<AudioSetting>(sound).Clips = new[] { AudioClip.Create(sound, 44100, 2, 44100, false, false) };
		}
		// At 44100 Hz the "Music" clip is 60 seconds long and "Winning" is 20 seconds.
		// AudioSetting.Play picks one of the two at random on every call.
		Asset<AudioSetting>("Music Loop").Clips = new[] { AudioClip.Create("Music", 44100 * 60, 2, 44100, false, false), AudioClip.Create("Winning", 44100 * 20, 2, 44100, false, false) };

		Pool<BallAppearancePool, BallAppearance>(Prefab<BallAppearance>("Ball", "Ball-Shadow", "Ball-Mesh"));
		PlayerAppearance player = Prefab<PlayerAppearance>("Player");
		// The shoot event goes on the player prefab's Animator before the prefab is given to its
		// pool. The event fires at animationShootDelay and names the method
		// "ExecuteAnimationCallback".
		Engine.AddAnimationEvent(player.GetComponent<Animator>(), AvatarEvents.SHOOT, actions.animationShootDelay, "ExecuteAnimationCallback");
		Pool<PlayerAppearancePool, PlayerAppearance>(player);
		Pool<OpponentAppearancePool, OpponentAppearance>(Prefab<OpponentAppearance>("Opponent"));
		Pool<GoalkeeperAppearancePool, GoalkeeperAppearance>(Prefab<GoalkeeperAppearance>("Goalkeeper"));
		Pool<InteractionArrowPool, InteractionArrow>(Prefab<InteractionArrow>("Arrow", "Move", "ShortPass", "LongPass"));
		// Prefab creates the children in argument order, so "Lines" is child 0 and "Marks" is
		// child 1. The GetChild(0) and GetChild(1) calls below depend on this.
		GridNodeGraphics node = Prefab<GridNodeGraphics>("Node", "Lines", "Marks");
		// The four line sprites come in the same order as the four nodeLines flags set in
		// Scenes.Level.
		foreach (string line in new[] { "Up", "Left", "Right", "Down" })
		{
			Scenes.Make(line, node.transform.GetChild(0), Vector3.zero).AddComponent<tk2dSprite>();
		}
		Scenes.Make("Normal", node.transform.GetChild(1), Vector3.zero).AddComponent<tk2dSprite>().Collection = marks;
		Pool<NodeGraphicsPool, GridNodeGraphics>(node);
	}

	/// <summary>
	/// The asset name is also its registry key. For example, Scenes.Arena finds the default team by
	/// the name "bra" given here.
	/// </summary>
	private static T Asset<T>(string pName) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = pName;
		Engine.RegisterAsset(pName, asset);
		return asset;
	}

	/// <summary>
	/// Each sprite definition carries only a name. Its position in the array is the
	/// spriteDefinitionID that other code uses to refer to it.
	/// </summary>
	private static tk2dSpriteCollectionData Collection(string pName, params string[] pSprites)
	{
		tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData { name = pName };
		collection.spriteDefinitions = System.Array.ConvertAll(pSprites, p => new tk2dSpriteDefinition { name = p });
		return collection;
	}

	/// <summary>
	/// Colours 1, 3 and 5 take the first colour, and 2, 4 and 6 the second. Croatia, for example,
	/// is red in the odd slots and white in the even ones.
	/// </summary>
	private static TeamSettings Team(string pName, int pFlag, Color pFirst, Color pSecond)
	{
		TeamSettings team = Asset<TeamSettings>(pName);
		team.color1 = team.color3 = team.color5 = pFirst;
		team.color2 = team.color4 = team.color6 = pSecond;
		team.flagSprite = new IconDefinition { collection = flags, spriteDefinitionID = pFlag };
		return team;
	}

	/// <summary>
	/// The asset name matches a scene name that Scenes registers, for example "Level 1".
	/// </summary>
	private static void Level(string pName, LevelSettings.MatchType pType, TeamSettings pHome, TeamSettings pAway, int pTurns, string pOverrideHome)
	{
		LevelSettings level = Asset<LevelSettings>(pName);
		level.matchType = pType;
		level.homeTeam = pHome;
		level.awayTeam = pAway;
		level.turns = pTurns;
		level.overrideHomeTeamKey = pOverrideHome;
	}

	// A prefab: an inactive object kept across scene loads, with an Animator when the appearance plays animations.
	private static T Prefab<T>(string pName, params string[] pChildren) where T : Component
	{
		GameObject prefab = new GameObject(pName);
		// The object is deactivated before any component is added, so the Awake of T does not run
		// on the prefab itself.
		prefab.SetActive(false);
		Object.DontDestroyOnLoad(prefab);
		prefab.AddComponent<Animator>();
		foreach (string child in pChildren)
		{
			Scenes.Make(child, prefab.transform, Vector3.zero);
		}
		return prefab.AddComponent<T>();
	}

	/// <summary>
	/// The pool asset is named after its type, for example "BallAppearancePool", and holds the
	/// prefab. The constraint ties each pool type to the component it pools.
	/// </summary>
	private static void Pool<TPool, T>(T pPrefab) where TPool : ObjectPool<T> where T : Component
	{
		Asset<TPool>(typeof(TPool).Name).prefab = pPrefab;
	}
}
