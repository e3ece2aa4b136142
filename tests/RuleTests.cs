/*
 * Where a rule is pure it is checked on objects built on inactive game objects, so no Awake or
 * frame touches them, and the state machine runs on the small Dependency and Target classes here.
 * Rules that need loaded data or the scene first call Game.Run(0) to boot the shared game. Tests
 * that change shared data or the scene put it back or destroy what they added. Node, Team and Walk
 * build grid nodes at (x, 0, z), look teams up in the database by name and record the node names a
 * walk lands on.
 */
using System;
using RenvaTra.ApplicationStates;
using RenvaTra.ChainReaction;
using RenvaTra.ProgrammableResource;
using SelleNo.Actions;
using SelleNo.Core;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The rules, branches and error paths the game's play rests on; on objects built from the game's own types where a rule is
// pure, else in the booted game (see Game).
public class RuleTests
{
	/// <summary>
	/// Counts Load calls and reports itself loaded only once the test sets isLoaded.
	/// </summary>
	private class Dependency : IDependency
	{
		public int loads;

		public bool isLoaded { get; set; }

		public void Load()
		{
			loads++;
		}

		public void Update()
		{
		}
	}

	/// <summary>
	/// Its dependencies are whatever the test puts in needs, and it counts Begin calls.
	/// </summary>
	private class Target : ApplicationDependencyState
	{
		public IDependency[] needs;
		public int begun;

		public override IDependency[] dependencies
		{
			get { return needs; }
		}

		public override void Begin()
		{
			begun++;
		}

		public override void End()
		{
		}

		public override void Update()
		{
		}
	}

	private static GridNode Node(string pName, float pX, float pZ)
	{
		return Game.Inactive<GridNode>(pName, new Vector3(pX, 0, pZ));
	}

	private static TeamSettings Team(string pName)
	{
		return PRDatabase.GetFirstAttribute<TeamSettings>(p => p.name == pName);
	}

	/// <summary>
	/// Steps the walk pSteps times and joins the names of the nodes it lands on.
	/// </summary>
	private static string Walk(GridWalk pWalk, PlayerBase pWalker, int pSteps)
	{
		string nodes = string.Empty;
		for (int i = 0; i < pSteps; i++)
		{
			pWalk.Next(pWalker);
			nodes += pWalk.node.name;
		}
		return nodes;
	}

	[Fact]
	public void GridNode_InRangeTakesOrthogonalNeighboursDiagonalOnesOnlyWhenAllowedAndNothingFarther()
	{
		// Nodes are 6 apart: B2 and A1 are orthogonal neighbours of B1, A2 is its diagonal, and B3
		// is two steps away, out of range even with diagonals allowed.
		GridNode b1 = Node("B1", 0, 0), b2 = Node("B2", 6, 0), a1 = Node("A1", 0, 6), a2 = Node("A2", 6, 6), b3 = Node("B3", 12, 0);
		Assert.True(b1.inRange(b2, false) && b2.inRange(b1, false) && b1.inRange(a1, false) && a1.inRange(b1, false));
		Assert.False(b1.inRange(a2, false));
		Assert.True(b1.inRange(a2, true));
		Assert.False(b1.inRange(b3, false) || b1.inRange(b3, true));
	}

	[Fact]
	public void GridWalk_LoopsAroundPingPongsBackTogglesDirectionAndMovesOnlyOnItsGrid()
	{
		Grid grid = Game.Inactive<Grid>("Grid", Vector3.zero);
		GridNode a = Node("a", 0, 0), b = Node("b", 6, 0), c = Node("c", 12, 0);
		grid.connections = new[] { a, b, c };
		Opponent walker = Game.Inactive<Opponent>("Walker", Vector3.zero);

		GridWalk loop = new GridWalk(grid, grid.connections, GridWalk.WalkPattern.LOOP, 1);
		// Move puts the walk on a; Peek gives the next node, b, without moving.
		loop.Move(a, walker);
		Assert.Same(b, loop.Peek());
		// The loop runs from c back to a, and the walker is only in the population of the node it
		// stands on.
		Assert.Equal("bca", Walk(loop, walker, 3));
		Assert.True(a.population.Contains(walker) && !b.population.Contains(walker) && !c.population.Contains(walker));
		// Toggling reverses the loop, so from a the next node is c.
		loop.ToggleDirection();
		Assert.Same(c, loop.Peek());
		Assert.Equal("cb", Walk(loop, walker, 2));
		// A node that is not on the grid is ignored, and the walk stays on b.
		loop.Move(Node("elsewhere", 0, 6), walker);
		Assert.Same(b, loop.node);

		GridWalk pingpong = new GridWalk(grid, grid.connections, GridWalk.WalkPattern.PINGPONG, 1);
		pingpong.Move(a, null);
		// Ping-pong turns at each end (from a: b c b a b), and the walk also works with a null
		// walker; after the toggle on b it heads back to a and then on to c.
		Assert.Equal("bcbab", Walk(pingpong, null, 5));
		pingpong.ToggleDirection();
		Assert.Equal("abc", Walk(pingpong, null, 3));
	}

	[Fact]
	public void LevelDatabase_UnlocksALevelOnceTheOneBeforeIsWonAndSaveKeepsTheBestMoves()
	{
		Game.Run(0);
		LevelSettings one = LevelDatabase.GetById(1), two = LevelDatabase.GetById(2);
		int record = one.record;
		// With record -1, level 1 is unlocked and levels 2 and 3 are locked; the booted game keeps
		// this record, so it is put back at the end.
		one.record = -1;
		Assert.Equal(LevelSettings.State.UNLOCKED, LevelDatabase.GetLevelState(1));
		Assert.Equal(LevelSettings.State.LOCKED, two.state);
		Assert.Equal(LevelSettings.State.LOCKED, LevelDatabase.GetLevelState(2));
		Assert.Equal(LevelSettings.State.LOCKED, LevelDatabase.GetLevelState(3));
		// A record of 5 marks level 1 played and unlocks level 2; 4, the level's move limit, earns
		// the star.
		one.record = 5;
		Assert.Equal(LevelSettings.State.PLAYED, LevelDatabase.GetLevelState(1));
		Assert.Equal(LevelSettings.State.UNLOCKED, LevelDatabase.GetLevelState(2));
		one.record = 4;
		Assert.Equal(LevelSettings.State.STAR, LevelDatabase.GetLevelState(1));
		one.record = record;

		LevelSettings level = ScriptableObject.CreateInstance<LevelSettings>();
		// Saving 7, then 5, then 8 turns under one identifier keeps 5, both in the stored data and
		// in the level's record.
		foreach (int turns in new[] { 7, 5, 8 })
		{
			LevelDatabase.Save(new LevelSaveData { identifier = "TEST-9", winner = "BRA", loser = "CRO", turns = turns }, level);
		}
		Assert.Equal(5, LevelSaveData.Load("TEST-9").turns);
		Assert.Equal(5, level.record);
	}

	[Fact]
	public void ChangeLevel_TakesTheSavedWinnerAndLoserOfTheNamedLevelAndKeepsItsTeamsWithoutASavedResult()
	{
		Game.Run(0);
		LevelSettings level = ScriptableObject.CreateInstance<LevelSettings>();
		level.homeTeam = Team("mex");
		level.awayTeam = Team("cmr");
		// W|7 and L|7 ask for level 7's saved winner and loser; while nothing is saved under
		// WORLDCUP2014-7, the level keeps mex and cmr.
		level.overrideHomeTeamKey = "W|7";
		level.overrideAwayTeamKey = "L|7";
		ApplicationSession session = new ApplicationSession();
		session.ChangeLevel(level);
		Assert.Same(Team("mex"), level.homeTeam);
		Assert.Same(Team("cmr"), level.awayTeam);
		// Once a save for level 7 exists, ChangeLevel puts its winner (cro) at home and its loser
		// (bra) away, and makes the level current.
		PlayerPrefs.SetString("WORLDCUP2014-7", new LevelSaveData { identifier = "WORLDCUP2014-7", winner = "CRO", loser = "BRA", turns = 3 }.ToString());
		session.ChangeLevel(level);
		Assert.Same(level, session.currentLevel);
		Assert.Same(Team("cro"), level.homeTeam);
		Assert.Same(Team("bra"), level.awayTeam);
	}

	[Fact]
	public void GameSession_RefusesAMoveToItsOwnOrAnUnconnectedNodeAndAPassAcrossAnOpponent()
	{
		Game.Run(0);
		// Loads Level 2 beside the booted scene and gives it 0.2 s to appear; the session below is
		// built by hand from its ball, players and opponent.
		Application.LoadLevelAdditiveAsync("Level 2");
		Game.Run(0.2f);
		GameRunner level = Object.FindObjectOfType<GameRunner>();
		Player passer = Array.Find(level.GetComponentsInChildren<Player>(), p => p.name == "Passer");
		Player striker = Array.Find(level.GetComponentsInChildren<Player>(), p => p.name == "Striker");
		Opponent opponent = level.GetComponentInChildren<Opponent>();
		GameSession session = new GameSession { ball = level.GetComponentInChildren<Ball>(), opponents = new[] { opponent } };
		foreach (PlayerBase player in new PlayerBase[] { passer, striker, opponent })
		{
			player.ballReference = session.ball;
			player.Prepare();
		}
		session.ball.SetController(passer);
		session.ball.Move(passer.ballPosition);

		// A move onto its own node or onto a node off its grid is refused, and the passer is left
		// waiting.
		Assert.False(session.Move(passer, passer.node));
		Assert.False(session.Move(passer, Node("elsewhere", 0, -12)));
		Assert.Equal(PlayerBase.State.WAIT, passer.action);
		// Refused while the opponent is in the way; moving the opponent 6 units aside lets the
		// pass through, with the passer on a long pass and the striker receiving.
		Assert.False(session.Pass(passer, striker));
		Assert.Equal(PlayerBase.State.WAIT, passer.action);
		opponent.transform.position += Vector3.right * 6;
		Assert.True(session.Pass(passer, striker));
		Assert.Equal(PlayerBase.State.PASS_LONG, passer.action);
		Assert.Equal(PlayerBase.State.PASS_RECIEVE, striker.action);
		GridNode b1 = Array.Find(passer.grid.connections, p => p.name == "B1");
		// A move to B1, a connected node, is accepted and sets B1 as the passer's target.
		Assert.True(session.Move(passer, b1));
		Assert.Equal(PlayerBase.State.MOVE, passer.action);
		Assert.Same(b1, passer.targetNode);
		// Destroys the added level and runs a frame, so later tests don't find its objects.
		Object.Destroy(level.gameObject);
		Game.Run(Game.FRAME);
	}

	[Fact]
	public void ArenaCamera_PointsOfInterestBoundTheViewTransitionsCallBackAndTheFieldKeepsItsFirstTouchForTheFrame()
	{
		ArenaCameraPOI poi = new ArenaCameraPOI();
		// From A1 (0,6), B3 (12,0), C1 (0,-6) and C2 (6,-6): the corners are the least x with the
		// greatest z and the greatest x with the least z; the bottom node points are the outer
		// nodes of the lowest row (C1 and C2, not x 12); the centre (6,0,0) lies halfway between
		// the corners.
		poi.CalculatePOI(new[] { Node("A1", 0, 6), Node("B3", 12, 0), Node("C1", 0, -6), Node("C2", 6, -6) }, null);
		Assert.Equal(new Vector3(0, 0, 6), poi.TopLeftPoint);
		Assert.Equal(new Vector3(12, 0, -6), poi.BottomRightPoint);
		Assert.Equal(new Vector3(0, 0, -6), poi.bottomLeftNodePoint);
		Assert.Equal(new Vector3(6, 0, -6), poi.BottomRightNodePoint);
		Assert.Equal(new Vector3(6, 0, 0), poi.CenterPoint);
		Assert.Equal(new Vector3(2, 0, -6), poi.MinCameraRotatePoint);
		Assert.Equal(new Vector3(19, 0, 6), poi.MaxCameraRotatePoint);
		// On one row from x 0 to 48 the centre is not the corner midpoint, 24, but 19, the same as
		// the least rotate point.
		poi.CalculatePOI(new[] { Node("B1", 0, 0), Node("B9", 48, 0) }, null);
		Assert.Equal(new Vector3(19, 0, 0), poi.MinCameraRotatePoint);
		Assert.Equal(new Vector3(19, 0, 0), poi.CenterPoint);

		Game.Run(0);
		bool done = false;
		// The callback comes between 0.9 s and 1.1 s after TransitionToState, but within one frame
		// after ImmidiateToState.
		Object.FindObjectOfType<ArenaCamera>().TransitionToState(ArenaCamera.ArenaCameraTransition.HomeToOverview, () => done = true);
		Game.Run(0.9f);
		Assert.False(done);
		Game.Run(0.2f);
		Assert.True(done);
		done = false;
		Object.FindObjectOfType<ArenaCamera>().ImmidiateToState(ArenaCamera.ArenaCameraTransition.HomeToOverview, () => done = true);
		Game.Run(Game.FRAME);
		Assert.True(done);

		ArenaInteraction field = Object.FindObjectOfType<ArenaInteraction>();
		// A press on the field's screen point is seen on the next frame as both a held mouse and
		// the first touch; the button is then released so later tests don't start with it held.
		Vector3 point = Camera.main.WorldToScreenPoint(field.transform.position);
		Engine.SetMouse(point, true);
		Game.Run(Game.FRAME);
		Assert.True(field.MouseDown && field.FirstTouch);
		Engine.SetMouse(point, false);
		Game.Run(Game.FRAME);
	}

	[Fact]
	public void ChainReaction_RunsItsEventsInOrderOneAtATimeAfterDelaysAndConditions()
	{
		Game.Run(0);
		string done = string.Empty;
		bool open = false;
		ChainReaction chain = new ChainReaction();
		// The series shows one event per update: a on the first, b held back by the delay until
		// the fifth, c on the update after open turns true at i = 6; d, added by c while the chain
		// runs, runs on the extra update.
		chain.AddAction(() => done += "a");
		chain.AddDelay(0.09f);
		chain.AddAction(() => done += "b");
		chain.WaitUntil(() => open);
		chain.AddAction(() =>
		{
			done += "c";
			chain.AddAction(() => done += "d");
		});
		string[] after = new string[8];
		for (int i = 0; i < after.Length; i++)
		{
			open = i >= 6;
			chain.Update();
			after[i] = done;
		}
		chain.Update();
		Assert.Equal(new[] { "a", "a", "a", "a", "ab", "ab", "ab", "abc" }, after);
		Assert.Equal("abcd", done);
	}

	[Fact]
	public void StateMachine_RunsALoadStateUntilTheNextStatesDependenciesAreLoaded()
	{
		Dependency dependency = new Dependency();
		Target target = new Target { needs = new IDependency[] { dependency } };
		ApplicationStateMachine machine = new ApplicationStateMachine();
		// The machine builds its loading state through this factory, here with a new session.
		machine.CreateLoadState = p => new ApplicationLoadingState(p) { session = new ApplicationSession() };
		// The dependency isn't loaded, so the machine sits in a loading state that calls Load once
		// and doesn't begin the target; once isLoaded is set, the next update begins it.
		machine.ChangeState(target);
		machine.Update();
		Assert.IsType<ApplicationLoadingState>(machine.currentState);
		Assert.Equal(1, dependency.loads);
		Assert.Equal(0, target.begun);
		dependency.isLoaded = true;
		machine.Update();
		Assert.Same(target, machine.currentState);
		Assert.Equal(1, target.begun);
		Target next = new Target { needs = new IDependency[] { dependency } };
		// A state whose dependencies are already loaded is entered at once, with no loading state
		// and no second Load.
		machine.ChangeState(next);
		Assert.Same(next, machine.currentState);
		Assert.Equal(1, dependency.loads);
	}

	[Fact]
	public void CalmefenActionContainer_EntersAndLeavesItsActionGoingForwardAndBackward()
	{
		ParticleAction action = Game.Inactive<ParticleAction>("Particles", Vector3.zero);
		ParticleSystem particles = action.targetSystem = action.gameObject.AddComponent<ParticleSystem>();
		// Active from time 1 to 2; each Update gets the previous and current time: 0→0.5 is before
		// it, 0.5→1.5 enters (particles play), 1.5→1.8 stays in, 1.8→2.5 leaves (they stop),
		// 2.5→1.5 enters going backward, and 1.5→0.5 leaves again.
		CalmefenActionContainer container = new CalmefenActionContainer { action = action, begin = 1, end = 2 };
		container.Initialize();
		container.Reset();
		bool[] playing = new bool[6];
		float[] times = { 0, 0.5f, 1.5f, 1.8f, 2.5f, 1.5f, 0.5f };
		for (int i = 0; i < playing.Length; i++)
		{
			container.Update(times[i], times[i + 1]);
			playing[i] = particles.isPlaying;
		}
		Assert.Equal(new[] { false, true, true, false, true, false }, playing);
	}

	[Fact]
	public void CurvedActions_TakeTheirCurrentValueInTheSpaceTheyAnimateIn()
	{
		Transform parent = new GameObject("Parent").transform;
		// The parent is moved and turned so that world and local values differ.
		parent.position = new Vector3(10, 0, 0);
		parent.rotation = Quaternion.Euler(0, 90, 0);
		PositionAction position = Game.Inactive<PositionAction>("Moved", Vector3.zero);
		RotationAction rotation = position.gameObject.AddComponent<RotationAction>();
		position.transform.parent = parent;
		position.transform.localPosition = Vector3.right;
		position.transform.localRotation = Quaternion.identity;
		position.targetTransform = rotation.targetTransform = position.transform;
		position.ignoreSourcePosition = rotation.ignoreSourcePosition = true;
		// Halfway through 0 to 1, each action is halfway from its current local value (x 1, 0°) to
		// its target (x 3, 90°): local x 2 and 45°.
		position.to = new Vector3(3, 0, 0);
		rotation.to = new Vector3(0, 90, 0);
		foreach (CalmefenAction action in new CalmefenAction[] { position, rotation })
		{
			CalmefenActionContainer container = new CalmefenActionContainer { action = action, begin = 0, end = 1 };
			container.Initialize();
			container.Update(0, 0.5f);
		}
		Assert.Equal(new Vector3(2, 0, 0), position.transform.localPosition);
		Assert.Equal(45f, position.transform.localRotation.eulerAngles.y, 3);
		Object.Destroy(parent.gameObject);
	}

	[Fact]
	public void PlayerAppearance_RunsTheCallbackThatAnAnimationCallbackTriggersNext()
	{
		Game.Run(0);
		PlayerAppearancePool pool = PRDatabase.GetFirstAttribute<PlayerAppearancePool>();
		PlayerAppearance appearance = pool.Fetch();
		bool chained = false;
		// The first ExecuteAnimationCallback runs the outer callback, which triggers MOVE again
		// with the inner one; the second runs the inner one.
		appearance.TriggerEvent(AvatarEvents.MOVE, () => appearance.TriggerEvent(AvatarEvents.MOVE, () => chained = true));
		appearance.ExecuteAnimationCallback();
		appearance.ExecuteAnimationCallback();
		Assert.True(chained);
		pool.ReturnToPool(appearance);
	}

	[Fact]
	public void MusicHandler_FadesToTheWinningMusicAfterItsDelayAndBackAndSetsTheVolumeOnlyOutsideFades()
	{
		Game.Run(0);
		AudioSource music = GameTests.Source("Music"), winning = GameTests.Source("Winning");
		// SetVolume is called while this fade runs; at 0.45 s winning is still silent, and by 0.95
		// s the fade is done, with music at 0 and winning at 0.8.
		MusicHandler.FadeToState(MusicHandler.MusicState.Winning, 0.3f, 0.8f, 0.5f);
		MusicHandler.SetVolume(0.1f);
		Game.Run(0.45f);
		Assert.Equal(0f, winning.volume);
		Game.Run(0.5f);
		Assert.Equal(0f, music.volume, 3);
		Assert.Equal(0.8f, winning.volume, 3);
		MusicHandler.FadeToState(MusicHandler.MusicState.Ambient, 0.3f, 0.5f);
		Game.Run(0.4f);
		Assert.Equal(0.5f, music.volume, 3);
		Assert.Equal(0f, winning.volume, 3);
		// Outside a fade SetVolume takes hold: the music is at 0.2 after 0.6 s.
		MusicHandler.SetVolume(0.2f);
		Game.Run(0.6f);
		Assert.Equal(0.2f, music.volume);
		// Ends at 0.5 without a check, so later tests on the shared game don't meet the music at
		// 0.2.
		MusicHandler.SetVolume(0.5f);
		Game.Run(0.6f);
	}

	[Fact]
	public void MatchHUDView_CountsMovesUpTo99AndThenShows99Plus()
	{
		Game.Run(0);
		MatchHUDView hud = Object.FindObjectOfType<ViewManager>().GetView<MatchHUDView>();
		tk2dTextMesh moves = hud.GetElement<tk2dTextMesh>("*/Level");
		hud.SetTurns(99);
		Assert.Equal("Moves: 99", moves.text);
		// 100 moves is shown as 99+.
		hud.SetTurns(100);
		Assert.Equal("Moves: 99+", moves.text);
	}
}
