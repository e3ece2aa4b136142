/*
 * The shot target. GetRandomPosition returns the same point, (30, 3, 0), on every call, and the
 * positions array is drawn as red gizmo spheres in the editor.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Goal:Interactable {
	public Vector3[] positions;
	
	public float width = 8;
	public float height = 4;
	
	public Vector3 GetRandomPosition() {
		return new Vector3(30, 3, 0);
	}
	
	public override void Focus (bool pValue) {
	}
	
	public override void Lock (bool pValue) {
	}
	
	public override void LookAt (Vector3 pTarget) {
	}
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.red;
		foreach (Vector3 vec in positions) {
			Gizmos.DrawSphere(vec, 0.4f);
		}
	}
	
}
