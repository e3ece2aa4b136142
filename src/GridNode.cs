/*
 * A selectable grid point that tracks which players occupy it, answers range queries and borrows
 * pooled graphics while it is enabled. Validation finds the NodeGraphicsPool and creates the pool
 * if it does not exist yet; OnEnable relies on that pool to fetch graphics, and OnDisable hands
 * them back. Focus and Lock store their flag and pass it on to the graphics when there are any.
 * The order of players in population decides where each one stands.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridNode : Interactable {
	public Grid gridRef { get; set; }
	public NodeType nodeType = NodeType.DEFAULT;
	
	/// <summary>
	/// GridWalk.ChangeNode adds players here and removes them again, and the list order sets each
	/// occupant's offset.
	/// </summary>
	public List<PlayerBase> population = new List<PlayerBase>();
	/// <summary>
	/// Flags for up, left, right and down, in that order, as read by GridNodeGraphics.SetState and
	/// by the selection gizmo.
	/// </summary>
	public bool[] nodeLines = new bool[4];
	
	private NodeGraphicsPool nodeGraphicsPool;
	private GridNodeGraphics _nodeGraphics;
	
	private bool _focused = false;
	private bool _locked = false;
	
	/// <summary>
	/// Indexed by each player's place in population: forward, back, left, right. Only four
	/// occupants can get a slot.
	/// </summary>
	private Vector3[] _offsets = new Vector3[] {
		Vector3.forward * 1f,
		Vector3.back * 1f,
		Vector3.left * 1f,
		Vector3.right * 1f
	};
	
	public Color color {
		get {
			switch (nodeType) {
			case NodeType.DEFAULT: default:	return Color.grey;
			case NodeType.SHOOT: return Color.cyan;
			case NodeType.TOGGLE: return Color.red;
			case NodeType.PASS: return Color.yellow;
			}
		}
	}
	
	protected override void OnValidation(RenvaTra.InCommon.OperationResultHandler pResultHandler) {
		base.OnValidation(pResultHandler);
		
		nodeGraphicsPool = RenvaTra.ProgrammableResource.PRDatabase.GetFirstAttribute<NodeGraphicsPool>();
		if (nodeGraphicsPool == null) {
			pResultHandler(new RenvaTra.InCommon.OperationResultMessage() {
				source = this,
				message = "no pool nodeGraphicsPool"
			});
		} else {
			if (!nodeGraphicsPool.exists) {
				nodeGraphicsPool.CreatePool(null);
			}
		}
	}
	
	private float nodeInteractionDistance {
		get {
			return GameSettings.interactionDistance;
		}
	}
	
	/// <summary>
	/// The node must be within 8.5 units. Without diagonals, Mathf.Repeat wraps the dot product of
	/// forward and the direction into [0,1), and the result must be 0. Straight ahead (1), behind
	/// (-1) or sideways (0) all pass, while a 45-degree direction (about 0.707) fails.
	/// </summary>
	public bool inRange(GridNode pNode, bool pAllowDiagonal) {
		if (Vector3.Distance(pNode.position, position) <= nodeInteractionDistance) {
			if (pAllowDiagonal || Mathf.Repeat(Vector3.Dot(Vector3.forward, (pNode.position - position).normalized), 1) <= 0) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Needs the pool set up during validation. The fetched graphics are moved onto the node and
	/// given its type and lines.
	/// </summary>
	private void OnEnable() {
		_nodeGraphics = nodeGraphicsPool.Fetch();
		_nodeGraphics.transform.position = position;
		_nodeGraphics.SetState(this.nodeType, nodeLines);
	}
	
	private void OnDisable() {
		if (_nodeGraphics != null) {
			nodeGraphicsPool.ReturnToPool(_nodeGraphics);
			_nodeGraphics = null;
		}
	}
	
	public override void Focus(bool pValue) {
		_focused = pValue;
		if (_nodeGraphics != null) {
			_nodeGraphics.Focus(pValue);
		}
	}
	
	public override void Lock(bool pValue) {
		_locked = pValue;
		if (_nodeGraphics != null) {
			_nodeGraphics.Lock(pValue);
		}
	}
	
	public override void LookAt(Vector3 pTarget) {
	}
	
	/// <summary>
	/// A single occupant stands on the node itself. With two or more, each occupant takes the
	/// offset at its index, so of two players the first stands one unit forward and the second one
	/// unit back. An empty population logs an error and returns the zero vector.
	/// </summary>
	public Vector3 GetFreePosition(PlayerBase pPlayer) {
		int _index = population.FindIndex(delegate(PlayerBase p) { return p == pPlayer; });
		
		if (population.Count > 1) {
			return position + _offsets[_index];
		} else if (population.Count == 1) {
			return position;
		}
		
		Debug.LogError("Should not seek position on lonely node");
		return Vector3.zero;
	}
	
	// Debug
	private void OnDrawGizmos() {
		Gizmos.color = color;
		Gizmos.DrawSphere(position, GameSettings.unitHalf);
		
		// The ring grows by one unit of radius per occupant.
		Gizmos.DrawWireSphere(position, GameSettings.unitOne * population.Count);
	}
	
	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		if (nodeLines == null) {
			return;
		}
		if (nodeLines.Length != 4) {
			return;
		}
		
		if (nodeLines[0] == true) {
			Gizmos.DrawLine(position, position + (Vector3.forward) * GameSettings.gridDistance);
		}
		
		if (nodeLines[1] == true) {
			Gizmos.DrawLine(position, position + (Vector3.left) * GameSettings.gridDistance);
		}
		
		if (nodeLines[2] == true) {
			Gizmos.DrawLine(position, position + (Vector3.right) * GameSettings.gridDistance);
		}
		
		if (nodeLines[3] == true) {
			Gizmos.DrawLine(position, position + (Vector3.back) * GameSettings.gridDistance);
		}
	}
	
	public enum NodeType {
		DEFAULT,
		SHOOT,
		TOGGLE,
		PASS
	}
}
