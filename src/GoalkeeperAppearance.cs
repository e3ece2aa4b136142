/*
 * Sets Animator triggers on the goalkeeper by name; validation fetches the Animator from this
 * object. Prepare lifts the model 0.15 units above its parent's origin.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class GoalkeeperAppearance:PVMonobehaviour {
	private Animator _animator;
	
	protected override void OnValidation (OperationResultHandler pResultHandler) {
		_animator = GetElement<Animator>(string.Empty);
	}
	
	public void Prepare () {
		transform.localPosition = new Vector3(0, 0.15f, 0);
		transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Picks a name uniformly, because the int overload of Random.Range excludes its upper bound.
	/// An empty list throws.
	/// </summary>
	public void TriggerRandomEvent(params string[] pEvents) {
		Trigger(pEvents[Random.Range(0, pEvents.Length)]);
	}
	
	public void TriggerEvent (string pEvent, System.Action pCallback = null) {
		Trigger(pEvent);
	}
	
	void Trigger (string pName) {
		_animator.SetTrigger(pName);
	}
}
