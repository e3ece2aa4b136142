/*
 * Moves a walker along a fixed path of nodes, either wrapping around at the ends (LOOP) or
 * bouncing between them (PINGPONG). Each step moves the walker from one node's population to the
 * next, so the node populations stay current. Peek previews the next node without changing
 * anything, while Next advances to it and occupies it. Move jumps to any node of the grid and
 * re-syncs the path index. node stays null until Next or Move first runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridWalk {
	private GridNode[] _path;
	private Grid _grid;
	private int _index = 0;
	private WalkPattern _pattern;
	private GridNode _node;
	private int _direction = 1;
	
	public GridWalk (Grid pGrid, GridNode[] pPath, WalkPattern pPattern, int pStartDirection) {
		_grid = pGrid;
		_path = pPath;
		_pattern = pPattern;
		_direction = pStartDirection;
	}
	
	public int length {
		get {
			return _path.Length;
		}
	}
	
	public void ToggleDirection() {
		_direction = _direction * -1;
	}
	
	/// <summary>
	/// Example of PINGPONG on 4 nodes: at index 3 moving +1 gives 4, so Peek shows index 2. Unlike
	/// Next, it does not flip the direction.
	/// </summary>
	public GridNode Peek() {
		int _newIndex = _index + _direction;
		
		switch (_pattern) {
		case WalkPattern.LOOP:
		default:
			if (_newIndex < 0) {
				_newIndex = _path.Length - 1;
			} else if (_newIndex >= _path.Length) {
				_newIndex = 0;
			}
			break;
		
		case WalkPattern.PINGPONG:
			if (_newIndex < 0) {
				_newIndex = 1;
			} else if (_newIndex >= _path.Length) {
				_newIndex = _path.Length - 2;
			}
			break;
		}
		
		return _path[_newIndex];
	}
	
	public Vector3 GetFreePosition(PlayerBase pPlayer) {
		return _node.GetFreePosition(pPlayer);
	}
	
	public GridNode node {
		get {
			return _node;
		}
	}
	
	/// <summary>
	/// Flipping the direction at each end keeps later steps heading back. For example, at index 0
	/// moving -1 the index becomes 1 and the direction becomes +1.
	/// </summary>
	public void Next(PlayerBase pPlayer) {
		_index = _index + _direction;
		switch (_pattern) {
		case WalkPattern.LOOP:
		default:
			if (_index < 0) {
				_index = _path.Length - 1;
			} else if (_index >= _path.Length) {
				_index = 0;
			}
			break;

		case WalkPattern.PINGPONG:
			if (_index < 0) {
				_index = 1;
				_direction = 1;
			} else if (_index >= _path.Length) {
				_index = _path.Length - 2;
				_direction = -1;
			}
			break;
		}
		
		ChangeNode(_path[_index], pPlayer);
	}

	/// <summary>
	/// Nodes outside the grid's connections are ignored. A node that is not on the path keeps the
	/// old path index.
	/// </summary>
	public void Move(GridNode pNode, PlayerBase pPlayer) {
		for (int i = 0; i < _grid.connections.Length; i++) {
			if (_grid.connections[i] == pNode) {
				ChangeNode(pNode, pPlayer);
				UpdatePathIndex(pNode);
				break;
			}
		}
	}
	
	private void UpdatePathIndex(GridNode pNode) {
		for (int i = 0; i < _path.Length; i++) {
			if (_path[i] == pNode) {
				_index = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// The walker leaves its previous node before it joins the new one, so this walk counts it on
	/// one node at a time.
	/// </summary>
	private void ChangeNode(GridNode pNode, PlayerBase pPlayer) {
		// From
		if (_node != null) {
			_node.population.Remove(pPlayer);
		}
		
		// To
		_node = pNode;
		_node.population.Add(pPlayer);
	}
	
	public enum WalkPattern {
		LOOP,
		PINGPONG
	}
}
