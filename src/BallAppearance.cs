/*
 * Requests the Ball-Shadow and Ball-Mesh elements during validation, and Prepare puts the ball
 * model back at its parent's origin with no rotation.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class BallAppearance:PVMonobehaviour {
	
	protected override void OnValidation (OperationResultHandler pResultHandler) {
		GetElement<Transform>("*/Ball-Shadow");
		GetElement<Transform>("*/Ball-Mesh");
	}
	
	public void Prepare () {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
}
