/*
 * Marks a path point, drawn as a cyan sphere and, while selected, as a smaller green one.
 */
using UnityEngine;

public class MovePathNode : MonoBehaviour {
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
	
	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, 0.3f);
	}
}
