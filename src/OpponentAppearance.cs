/*
 * Sets Animator triggers on an opponent by name after validation fetches the Animator from this
 * object. Prepare resets local position, rotation and scale to identity.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class OpponentAppearance:PVMonobehaviour {
	private Animator _animator;
	
	protected override void OnValidation (OperationResultHandler pResultHandler) {
		_animator = GetElement<Animator>(string.Empty);
	}
	
	public void Prepare () {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	
	public void TriggerEvent (string pEvent) {
		Trigger(pEvent);
	}
	
	void Trigger (string pName) {
		_animator.SetTrigger(pName);
	}
}
