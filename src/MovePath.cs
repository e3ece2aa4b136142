/*
 * A ping-pong walker over the MovePathNode children, which Start gathers in hierarchy order. Next
 * bounces back at either end, and currentPosition gives the world position of the current node.
 */
using UnityEngine;

public class MovePath : MonoBehaviour {
	private MovePathNode[] _nodes;
	
	private int _index = 0;
	private int _direction = 1;
	
	public int length {
		get {
			return _nodes.Length;
		}
	}
	
	public Vector3 currentPosition {
		get {
			return _nodes[_index].transform.position;
		}
	}
	
	void Start() {
		_nodes = GetComponentsInChildren<MovePathNode>();
	}
	
	public void Next() {
		_index = _index + _direction;
		if (_index < 0) {
			Debug.Log("--");
			_index = 1;
			_direction = 1;
		} else if (_index >= _nodes.Length) {
			Debug.Log("++");
			_index = _nodes.Length - 2;
			_direction = -1;
		}
	}
	
	/// <summary>
	/// On every gizmo pass the nodes are renamed Node-1, Node-2 and so on, and a line is drawn
	/// between each node and the next.
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		
		MovePathNode[] nodes = GetComponentsInChildren<MovePathNode>();
		for (int i = 0; i < nodes.Length; i++) {
			nodes[i].name = "Node-" + (i + 1);
			
			if (i > 0) {
				Gizmos.DrawLine(nodes[i - 1].transform.position, nodes[i].transform.position);
			}
		}
	}
}
