// The scenes of the build, made in code in their plainest working form: Loader (build index 0), Boot Scene (1), GUI
// Scene, Arena Scene and two small levels. Objects carry the names and children the game's scripts look up.
using System.Collections.Generic;
using SelleNo;
using SelleNo.Actions;
using SelleNo.Core;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code. Assets.Register uses Make to build prefab children.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Only hands each builder method to Engine.RegisterScene; none of the builders runs here.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Loader", Loader);
		Engine.RegisterScene(ApplicationScenes.BOOT, Boot);
		Engine.RegisterScene(ApplicationScenes.GUI, Gui);
		Engine.RegisterScene(ApplicationScenes.ARENA, Arena);
		Engine.RegisterScene("Level 1", LevelOne);
		Engine.RegisterScene("Level 2", LevelTwo);
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to that parent. With a
	/// null parent the object sits at the scene root, where the position is in world space.
	/// </summary>
	public static GameObject Make(string pName, Transform pParent, Vector3 pPosition)
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		go.transform.localPosition = pPosition;
		return go;
	}

	/// <summary>
	/// Walks a slash-separated path from pParent. At each step it reuses a child of that name or
	/// creates one, and it returns the last object in the path. For example, "Team1/Flags/Flag
	/// Sprite" after Buttons has made "Team1" reuses Team1 and creates Flags and Flag Sprite.
	/// </summary>
	private static GameObject Child(Transform pParent, string pPath)
	{
		foreach (string name in pPath.Split('/'))
		{
			Transform child = null;
			foreach (Transform each in pParent)
			{
				// If several siblings share the name, the last one in child order is the one used.
				child = each.name == name ? each : child;
			}
			pParent = child != null ? child : Make(name, pParent, Vector3.zero).transform;
		}
		return pParent.gameObject;
	}

	/// <summary>
	/// Because Child reuses existing objects, calling several of these helpers on one path stacks
	/// their components on a single object.
	/// </summary>
	private static void Texts(GameObject pView, params string[] pPaths)
	{
		foreach (string path in pPaths)
		{
			Child(pView.transform, path).AddComponent<tk2dTextMesh>();
		}
	}

	private static void Sprites(GameObject pView, params string[] pPaths)
	{
		foreach (string path in pPaths)
		{
			Child(pView.transform, path).AddComponent<tk2dSprite>();
		}
	}

	private static void Buttons<T>(GameObject pView, params string[] pPaths) where T : SimpleButton
	{
		foreach (string path in pPaths)
		{
			Child(pView.transform, path).AddComponent<T>();
		}
	}

	/// <summary>
	/// The view is named after its type, for example "HomeView". It is deactivated before the view
	/// component is added, so that component's Awake waits until the view is switched on.
	/// </summary>
	private static GameObject View<T>(Transform pParent) where T : View
	{
		GameObject view = Make(typeof(T).Name, pParent, Vector3.zero);
		view.SetActive(false);
		view.AddComponent<T>();
		return view;
	}

	private static void Loader()
	{
		GameObject loader = Make("Loader", null, Vector3.zero);
		loader.AddComponent<ApplicationLoader>();
		loader.AddComponent<ViewManager>();
		Sprites(View<LoadingView>(loader.transform), "Spinner");
	}

	private static void Boot()
	{
		Make("ApplicationRunner", null, Vector3.zero).AddComponent<ApplicationRunner>();
		// The boot loading view has no parent. It is switched on straight away, and its Awake runs
		// at this point.
		GameObject loading = View<LoadingView>(null);
		loading.SetActive(true);
		Sprites(loading, "Spinner");
	}

	private static void Gui()
	{
		Transform manager = Make("ViewManager", null, Vector3.zero).transform;
		manager.gameObject.AddComponent<ViewManager>();
		Sprites(View<PresentedByView>(manager), "Sprite-RENMEREX", "Sprite-RenvaTra");

		GameObject home = View<HomeView>(manager);
		Buttons<SimpleButton>(home, "Button Play", "Button Music", "Button Video");
		Texts(home, "Button Music/Text", "Button Video/Text");

		GameObject select = View<SelectLevelView>(manager);
		Buttons<SimpleButton>(select, "Button Home");
		// 4 rows of 6 make 24 level buttons, with paths such as "LevelRow-2/LevelButton-5". Each
		// button gets a Number text and four background sprites as children.
		for (int row = 1; row <= 4; row++)
		{
			for (int column = 1; column <= 6; column++)
			{
				string button = string.Format("LevelRow-{0}/LevelButton-{1}", row, column);
				Buttons<LevelButton>(select, button);
				Texts(select, button + "/Number");
				Sprites(select, button + "/Gray BG", button + "/Green BG", button + "/Orange BG", button + "/Star BG");
			}
		}

		GameObject start = View<MatchStartView>(manager);
		Buttons<TeamButton>(start, "Team1", "Team2");
		Texts(start, "Team1/TeamName", "Team2/TeamName", "Orange Banner/Level", "Orange Banner/Headline", "Orange Banner/Select", "Star Text");
		Sprites(start, "Team1/Flags/Flag Sprite", "Team2/Flags/Flag Sprite");

		GameObject hud = View<MatchHUDView>(manager);
		Texts(hud, "Score", "Team1", "Team2", "Level", "Star/Target");
		Buttons<SimpleButton>(hud, "Replay", "Paus");

		GameObject pause = View<MatchPauseView>(manager);
		Buttons<SimpleButton>(pause, "Button Home", "Button Replay", "Button Play", "Button Music");
		Texts(pause, "Button Music/Text", "Headline", "Level");

		GameObject end = View<MatchEndView>(manager);
		Buttons<SimpleButton>(end, "Button Home", "Button Replay", "Button Play", "Button Music");
		Sprites(end, "Star", "Team1/Flags/Flag Sprite", "Team2/Flags/Flag Sprite");
		Texts(end, "Button Music/Text", "Star/Result", "Star/Moves", "Star/Level", "Team1", "Team2");

		GameObject champion = View<ChampionView>(manager);
		Buttons<SimpleButton>(champion, "Button Home", "Button Music");
		Texts(champion, "Button Music/Text");

		// The cover fades from clear to black through a sequence, played forward to come in and backward to go out.
		GameObject cover = View<CoverUpView>(manager);
		SpriteColorAction fade = Child(cover.transform, "Cover").AddComponent<SpriteColorAction>();
		fade.targetSprite = fade.gameObject.AddComponent<tk2dSprite>();
		fade.from = Color.clear;
		fade.to = Color.black;
		// The fade is the only action in the sequence and spans sequence time 0 to 0.3.
		cover.AddComponent<CalmefenSequence>().actionContainers.Add(new CalmefenActionContainer { action = fade, begin = 0, end = 0.3f });
	}

	private static void Arena()
	{
		Arena arena = Make("Arena", null, Vector3.zero).AddComponent<Arena>();
		// The default team is found by the asset name that Assets.Team registered.
		arena.defaultTeam = RenvaTra.ProgrammableResource.PRDatabase.GetFirstAttribute<TeamSettings>(p => p.name == "bra");
		arena.GUIPlayers = Make("Display Players", arena.transform, new Vector3(0, 0, -12));
		Make("Display Player", arena.GUIPlayers.transform, Vector3.zero).AddComponent<Animator>();

		// Grid columns lie at x = 0, 6 and 12, so the camera sits above the middle column and
		// looks at x = 6 on the ground.
		GameObject camera = Make("ArenaCamera", null, new Vector3(6, 24, -20));
		camera.transform.LookAt(new Vector3(6, 0, 0));
		camera.AddComponent<Camera>();
		Animation animation = camera.AddComponent<Animation>();
		// Four one-second clips are added under their own names, so each can be played by name.
		foreach (string clip in new[] { "CamToHome", "CamHomeToOverview", "CamOverviewToGame", "CamGameToEnd" })
		{
			animation.AddClip(Engine.CreateAnimationClip(clip, 1f), clip);
		}
		camera.AddComponent<ArenaCamera>();
		camera.AddComponent<CameraFade>();

		GameObject field = Make("Field", null, Vector3.zero);
		field.layer = LayerMask.NameToLayer("Field");
		BoxCollider ground = field.AddComponent<BoxCollider>();
		// A box 1 unit high centred at y -0.51 has its top face at y -0.01. That is just below the
		// nodes and the ball at y 0. The box covers 120 by 80 units.
		ground.center = new Vector3(0, -0.51f, 0);
		ground.size = new Vector3(120, 1, 80);
		field.AddComponent<ArenaInteraction>();

		GameObject board = Make("Ad Board", null, new Vector3(6, 1, 20));
		board.AddComponent<Renderer>().materials = new[] { new Material(string.Empty) };
		board.AddComponent<AnimatedUVs>();
	}

	// A level: a 3 x 3 grid, nodes six units apart, the goal to the right.
	private static Transform Level(Dictionary<string, GridNode> pNodes, string pShoot, string pToggle, params string[] pPass)
	{
		GameObject game = Make("Game", null, Vector3.zero);
		game.AddComponent<GameRunner>();
		// The portal is made without a parent, beside the Game object rather than under it.
		Make("Portal", null, Vector3.zero).AddComponent<ApplicationPortal>().behaviour = ApplicationPortal.Behaviour.DIRECT;
		Transform level = Make("Level", game.transform, Vector3.zero).transform;

		Grid grid = Make("Grid", level, Vector3.zero).AddComponent<Grid>();
		// The Level dictionary is filled with the names "A1" to "C3", which the level builders use
		// to look up nodes.
		foreach (string row in new[] { "A", "B", "C" })
		{
			for (int column = 1; column <= 3; column++)
			{
				string name = row + column;
				// Row A lies at z 6, B at 0 and C at -6, while columns 1 to 3 lie at x 0, 6 and
				// 12. For example, "B3" sits at (12, 0, 0).
				float z = row == "A" ? 6 : row == "B" ? 0 : -6;
				GridNode node = Make(name, grid.transform, new Vector3((column - 1) * 6, 0, z)).AddComponent<GridNode>();
				// The checks run shoot, then toggle, then pass. A null pToggle or an empty pPass
				// matches no node, and every other node is DEFAULT.
				node.nodeType = name == pShoot ? GridNode.NodeType.SHOOT : name == pToggle ? GridNode.NodeType.TOGGLE : System.Array.IndexOf(pPass, name) >= 0 ? GridNode.NodeType.PASS : GridNode.NodeType.DEFAULT;
				// Each flag says whether a neighbour exists: toward row A, to the left, to the
				// right, and toward row C. For example, A1 gets {false, false, true, true}.
				node.nodeLines = new[] { row != "A", column > 1, column < 3, row != "C" };
				pNodes[name] = node;
			}
		}

		GameObject ball = Make("Ball", level, Vector3.zero);
		// Gravity is off, so the ball stays at y 0 wherever it is placed.
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Ball>().GetComponent<SphereCollider>().radius = 0.25f;
		// The keeper stands at x 27 and the goal at x 30, beyond the last column at x 12. The goal
		// box is 3 high and centred at y 1.5, so it spans y 0 to 3 and z -4 to 4.
		Goalkeeper keeper = Make("Goalkeeper", level, new Vector3(27, 0, 0)).AddComponent<Goalkeeper>();
		keeper.walkPattern = new GridNode[0];
		Make("Goal", level, new Vector3(30, 1.5f, 0)).AddComponent<Goal>().GetComponent<BoxCollider>().size = new Vector3(1, 3, 8);
		return level;
	}

	private static void Player(Transform pLevel, string pName, GridNode pStart)
	{
		// Level and Game both sit at the origin, so this local position equals the node's world
		// position.
		GameObject go = Make(pName, pLevel, pStart.transform.position);
		go.layer = LayerMask.NameToLayer("Player");
		Player player = go.AddComponent<Player>();
		// The grid comes from the start node's parent, which Level makes the Grid object.
		player.grid = pStart.transform.parent.GetComponent<Grid>();
		player.startNode = pStart;
		player.walkPattern = new GridNode[0];
	}

	private static void Opponent(Transform pLevel, GridWalk.WalkPattern pPattern, params GridNode[] pWalk)
	{
		// pWalk must hold at least one node. The first node is both the start position and the
		// start node.
		GameObject go = Make("Opponent", pLevel, pWalk[0].transform.position);
		BoxCollider body = go.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(2, 2, 2);
		Opponent opponent = go.AddComponent<Opponent>();
		opponent.grid = pWalk[0].transform.parent.GetComponent<Grid>();
		opponent.startNode = pWalk[0];
		opponent.walkPattern = pWalk;
		opponent.pattern = pPattern;
	}

	// Level 1: dribble round the opponent patrolling the middle column, to the shoot node B3; C1 reverses him.
	private static void LevelOne()
	{
		Dictionary<string, GridNode> nodes = new Dictionary<string, GridNode>();
		Transform level = Level(nodes, "B3", "C1");
		Player(level, "Player", nodes["B1"]);
		Opponent(level, GridWalk.WalkPattern.LOOP, nodes["A2"], nodes["B2"], nodes["C2"]);
		// The ball starts one unit in +x from B1, at (1, 0, 0). GameSetupState later gives it to
		// the nearest player and moves it to that player's ball position.
		level.GetComponentInChildren<Ball>().transform.position = nodes["B1"].transform.position + Vector3.right;
	}

	// Level 2: a long pass between the pass nodes C1 and A1, once the opponent has left the line, then the shoot node A2.
	private static void LevelTwo()
	{
		Dictionary<string, GridNode> nodes = new Dictionary<string, GridNode>();
		// Level 2 passes null for the toggle node, so no node is TOGGLE.
		Transform level = Level(nodes, "A2", null, "A1", "C1");
		Player(level, "Passer", nodes["C1"]);
		Player(level, "Striker", nodes["A1"]);
		Opponent(level, GridWalk.WalkPattern.PINGPONG, nodes["B1"], nodes["B2"], nodes["B3"]);
		level.GetComponentInChildren<Ball>().transform.position = nodes["C1"].transform.position + Vector3.right;
	}
}
