/*
 * Static tuning values: move and rotate times, plus distances that are all multiples of a scale
 * factor of 1. It also holds the node graphics prefab, which is loaded lazily.
 */
using UnityEngine;

public class GameSettings {
	private static GameObject _nodeGraphicsPrefab;
	
	public static float playerMoveTime = 0.16f;
	public static float playerRotateTime = 0.16f;
	
	private static float scale {
		get {
			return 1.0f;
		}
	}
	
	public static float unitQuarter {
		get {
			return scale * 0.25f;
		}
	}
	public static float unitHalf {
		get {
			return scale * 0.5f;
		}
	}
	public static float unitOne {
		get {
			return scale * 1f;
		}
	}
	public static float unitTwo {
		get {
			return scale * 2f;
		}
	}
	public static float unitThree {
		get {
			return scale * 3f;
		}
	}
	public static float unitFour {
		get {
			return scale * 4f;
		}
	}
	
	public static float snapping {
		get {
			return scale * 1f;
		}
	}
	
	public static float interactionDistance {
		get {
			return scale * 8.5f;
		}
	}
	
	public static float gridDistance {
		get {
			return scale * 6f;
		}
	}
	
	/// <summary>
	/// With the current values this is 12.75 units.
	/// </summary>
	public static float interactionLimit {
		get {
			return interactionDistance * 1.5f;
		}
	}
	
	/// <summary>
	/// With the current values this is 4.25 units.
	/// </summary>
	public static float interactionReleaseLimit {
		get {
			return interactionDistance * 0.5f;
		}
	}
	
	/// <summary>
	/// Loaded from Resources on first access and cached. If the load fails, the field stays null
	/// and the load is tried again on the next access.
	/// </summary>
	public static GameObject nodeGraphicsPrefab {
		get {
			if (_nodeGraphicsPrefab == null) {
				_nodeGraphicsPrefab = (GameObject) Resources.Load("Prefabs/NodeGraphics", typeof(GameObject));
			}
			return _nodeGraphicsPrefab;
		}
	}
	
}
