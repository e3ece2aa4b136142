/*
 * Holds the state of one match: arena, camera, players, opponents, ball, goal, goalkeeper and the
 * turn count. Move, Dribble and Pass do not animate anything; they set action states, target nodes
 * and ball flags, and they return whether the request was accepted. Shoot marks the level complete
 * once the ball accepts a shot at the goal. The input helpers compare the interaction's locked
 * position with players and nodes, using distances from GameSettings. GetInteractableNodes and
 * GetInteractablePlayers read selectedPlayer, so a player must be selected before either is
 * called.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameSession {
	public GameObject root;
	
	public Arena arena {
		get; set;
	}
	
	public ArenaCamera camera {
		get; set;
	}
	
	public Player[] players {
		get; set;
	}
	
	public Opponent[] opponents {
		get; set;
	}
	
	public Player[] interactablePlayers {
		get; set;
	}
	
	public GridNode[] interactableNodes {
		get; set;
	}
	
	public Goalkeeper goalkeeper {
		get; set;
	}
	
	public Ball ball {
		get; set;
	}
	
	public Goal goal {
		get; set;
	}
	
	public PlayerBase selectedPlayer;
	public GameInteraction interaction;
	
	public bool levelComplete {
		get; set;
	}
	
	public bool levelFail {
		get; set;
	}
	
	public int turns {
		get; set;
	}
	
	public Action OnGameSuccess;
	public Action OnGameFail;
	public Action OnGameScore;
	public Action<int> OnGameStep;
	
	public GameSession () {
		
	}
	
	/// <summary>
	/// OnGameStep is invoked without a null check, so it must be assigned before the first step.
	/// </summary>
	public void Step () {
		turns++;
		OnGameStep(turns);
	}
	
	/// <summary>
	/// Accepts a move only to another node among the player's grid connections. BallMovedLastTurn
	/// then records whether the mover controls the ball, so a move by a player without the ball
	/// clears the flag.
	/// </summary>
	public bool Move (PlayerBase pPlayer, GridNode pNode) {
		if (pPlayer.node == pNode) {
			return false;
		}
		
		foreach (GridNode node in pPlayer.grid.connections) {
			if (node == pNode) {
				pPlayer.action = PlayerBase.State.MOVE;
				pPlayer.targetNode = pNode;
				
				if (ball.IsControlledBy(pPlayer)) {
					ball.BallMovedLastTurn = true;
				} else {
					ball.BallMovedLastTurn = false;
				}
				
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Refuses the dribble when any opponent's walk currently stands on the target node. Unlike
	/// Move, it neither checks grid connections nor sets targetNode; it only sets MOVE on success
	/// or WAIT on refusal.
	/// </summary>
	public bool Dribble(PlayerBase pPlayer, GridNode pNode) {
		
		bool canContinue = true;
		Debug.Log(string.Format("{0} will try to dribble to {1}", pPlayer.name, pNode.name));
		
		foreach (Opponent enemy in opponents) {
			if (enemy.gridWalk.node == pNode) {
				canContinue = false;
				break;
			}
		}
		
		if (canContinue) {
			pPlayer.action = PlayerBase.State.MOVE;
			
			Debug.Log(string.Format("{0} can dribble to {1}", pPlayer.name, pNode.name));
		} else {
			pPlayer.action = PlayerBase.State.WAIT;
			
			Debug.Log(string.Format("{0} CANT dribble to {1}", pPlayer.name, pNode.name));
		}
		
		return canContinue;
	}
	
	public void OpponentToggle () {
		foreach (Opponent enemy in opponents) {
			enemy.ToggleDirection();
		}
	}
	
	/// <summary>
	/// The ball decides whether the receiver's position can be reached. If it cannot, only the
	/// receiver is set to WAIT and the passer's action is left as it was.
	/// </summary>
	public bool Pass (PlayerBase pPasser, PlayerBase pReciever) {
		bool canContinue = ball.ValidatePass(pReciever.position);
		
		if (canContinue) {
			// A long pass needs both players on PASS nodes; every other pair gets a short pass.
			if (pPasser.node.nodeType == GridNode.NodeType.PASS
			    && pReciever.node.nodeType == GridNode.NodeType.PASS) {
				pPasser.action = PlayerBase.State.PASS_LONG;
			} else {
				pPasser.action = PlayerBase.State.PASS_SHORT;
			}
			pReciever.action = PlayerBase.State.PASS_RECIEVE;
			ball.action = Ball.State.PASS;
			
			// The receiver turns toward the passer's node before the ball is handed its receiver.
			pReciever.LookAt(pPasser.node.position);
			ball.SetReciever(pReciever);
			ball.BallMovedLastTurn = true;
		} else {
			pReciever.action = PlayerBase.State.WAIT;
		}
		
		return canContinue;
	}
	
	/// <summary>
	/// Runs the same check as Shoot, but starts no shot and does not touch levelComplete.
	/// </summary>
	public bool canScore {
		get {
			return ball.ValidateShot(goal.transform.position);
		}
	}
	
	/// <summary>
	/// The shot is aimed at Goal.GetRandomPosition. levelComplete is set in the same call in which
	/// the shot is accepted.
	/// </summary>
	public bool Shoot () {
		bool canContinue = ball.ValidateShot(goal.transform.position);
		
		if (canContinue) {
			ball.Shoot(goal.GetRandomPosition(), goalkeeper);
			
			levelComplete = true;
		}
		
		return canContinue;
	}
	
	public Player GetPlayerClosestToBall(Player[] pPlayers) {
		return GetPlayerClosestToPosition(pPlayers, ball.transform.position);
	}
	
	public Player GetPlayerClosestToInput (Player[] pPlayers) {
		return GetPlayerClosestToPosition(pPlayers, interaction.currentPosition);
	}
	
	/// <summary>
	/// A linear scan that only replaces the choice on a strictly smaller distance, so on a tie the
	/// earlier player in the array wins. An empty array returns null.
	/// </summary>
	public Player GetPlayerClosestToPosition(Player[] pPlayers, Vector3 pPosition) {
		Player _selected = null;
		float _distance = float.MaxValue;
		
		foreach (Player player in pPlayers) {
			float _d = Vector3.Distance(player.transform.position, pPosition);
			if (_d < _distance) {
				_distance = _d;
				_selected = player;
			}
		}
		
		return _selected;
	}
	
	public void SelectPlayer(PlayerBase pPlayer) {
		selectedPlayer = pPlayer;
		
		if (pPlayer != null) {
			interaction.Select(pPlayer);
		} else {
			interaction.Deselect();
		}
	}
	
	public Vector3 inputPosition {
		get {
			return interaction.lockedPosition;
		}
	}
	
	/// <summary>
	/// Returns the first player in list order, other than pPlayer, that lies within
	/// interactionReleaseLimit (8.5 * 0.5 = 4.25 units) of the locked input position; returns null
	/// when there is none.
	/// </summary>
	public Player GetInteractedPlayer(PlayerBase pPlayer, List<Player> pList) {
		foreach (Player player in pList) {
			if (player == pPlayer) {
				continue;
			}
			
			if (Vector3.Distance(player.position, inputPosition) <= GameSettings.interactionReleaseLimit) {
				return player;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Skips the player's current walk node. A node qualifies only when it is within 4.25 units of
	/// the locked input and also within interactionLimit * 1.25 (12.75 * 1.25 = 15.9375 units) of
	/// the player's node.
	/// </summary>
	public GridNode GetInteractedNode(PlayerBase pPlayer, List<GridNode> pList) {
		foreach (GridNode node in pList) {
			if (node == pPlayer.gridWalk.node) {
				continue;
			}
			
			if (Vector3.Distance(node.position, inputPosition) <= GameSettings.interactionReleaseLimit
			    && Vector3.Distance(node.position, pPlayer.node.position) <= GameSettings.interactionLimit * 1.25f) {
				return node;
			}
		}
		
		return null;
	}
	
	public void DrawGizmos() {
		if (selectedPlayer != null) {
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere(selectedPlayer.position, GameSettings.interactionDistance);
		}
	}
	
	/// <summary>
	/// True once the locked input is more than 12.75 units (8.5 * 1.5) away from the player.
	/// </summary>
	public bool CheckInteractionOutOfBounds(PlayerBase pPlayer) {
		return Vector3.Distance(pPlayer.position, inputPosition) > GameSettings.interactionLimit;
	}
	
	/// <summary>
	/// Keeps the nodes on the selected player's grid, other than the player's own node, that are in
	/// straight-line range, with diagonals excluded.
	/// </summary>
	public List<GridNode> GetInteractableNodes() {
		List<GridNode> _list = new List<GridNode>();
		
		foreach (GridNode node in interactableNodes) {
			if (node != selectedPlayer.node
			    && node.gridRef == selectedPlayer.grid
			    && node.inRange(selectedPlayer.node, false)) {
				_list.Add(node);
			}
		}
		
		return _list;
	}
	
	/// <summary>
	/// Returns an empty list unless the selected player controls the ball. If both players stand on
	/// PASS nodes, distance does not matter; otherwise the target must be a different player within
	/// range, with diagonals allowed.
	/// </summary>
	public List<Player> GetInteractablePlayers() {
		List<Player> _list = new List<Player>();
		
		if (ball.IsControlledBy(selectedPlayer)) {
			foreach (Player player in interactablePlayers) {
				if (selectedPlayer.node.nodeType == GridNode.NodeType.PASS
				    && player.node.nodeType == GridNode.NodeType.PASS) {
					_list.Add(player);
				} else {
					if(player != selectedPlayer
					   && selectedPlayer.node.inRange(player.node, true)) {
						_list.Add(player);
					}
				}
			}
		}
		
		return _list;
	}
	
	private bool _futureInputExists = false;
	private Vector3 _futureInput;
	/// <summary>
	/// Must be called every frame, because GetMouseButtonDown and GetMouseButtonUp are only true in
	/// the frame of the press or release. The stored value is the screen-space mouse position, and
	/// the flag stays raised until the button is released or ResetFuture clears it.
	/// </summary>
	public void CheckForFutureInput () {
		if (Input.GetMouseButtonDown(0)) {
			_futureInput = Input.mousePosition;
			_futureInputExists = true;
		}
		
		if (Input.GetMouseButtonUp(0)) {
			_futureInputExists = false;
		}
	}
	
	
	public bool futureInputExists {
		get {
			return _futureInputExists;
		}
	}
	
	public Vector3 futureInput {
		get {
			return _futureInput;
		}
	}

	public void ResetFuture () {
		_futureInputExists = false;
	}
	
	/// <summary>
	/// Returns the first player whose hasBall is set, or null.
	/// </summary>
	public Player GetPlayerWithBall() {
		foreach (Player player in players) {
			if (player.hasBall) {
				return player;
			}
		}
		
		return null;
	}
}
