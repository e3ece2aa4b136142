/*
 * Gathers the GridNode children of this object as its connections and points each node back to
 * this grid.
 */
using UnityEngine;

public class Grid:MonoBehaviour {
	public GridNode[] connections;
	
	public void RefreshConnections() {
		connections = GetComponentsInChildren<GridNode>();
		foreach (GridNode node in connections) {
			node.gridRef = this;
		}
	}
	
	/// <summary>
	/// If a LineRenderer is present, it draws a single polyline through the nodes in child order.
	/// </summary>
	void Start() {
		RefreshConnections();
		
		LineRenderer _renderer = GetComponent<LineRenderer>();
		if (_renderer != null) {
			_renderer.SetVertexCount(connections.Length);
			
			for (int i = 0; i < connections.Length; i++) {
				_renderer.SetPosition(i, connections[i].position);
			}
		}
	}
	
	void Update () {
	}
	
	private void OnDrawGizmos() {
	}
	
	// Debug
	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		
		// Gathers the children again here, so the editor drawing also works when Start has not
		// run.
		connections = GetComponentsInChildren<GridNode>();
		foreach (GridNode node in connections) {
			Gizmos.DrawWireSphere(node.position, GameSettings.unitQuarter);
		}
	}
	
	public void ForceDrawGizmosSelected() {
		OnDrawGizmosSelected();
	}
}
