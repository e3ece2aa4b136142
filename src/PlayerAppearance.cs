/*
 * Sets Animator triggers on the player by name and holds one pending callback for the current
 * animation.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class PlayerAppearance:PVMonobehaviour {
	private Animator _animator;
	private System.Action _animationCallback;
	public System.Action OnShootEvent;
	
	protected override void OnValidation (OperationResultHandler pResultHandler) {
		_animator = GetElement<Animator>(string.Empty);
	}
	
	public void Prepare () {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		_animationCallback = null;
	}
	
	/// <summary>
	/// Picks a name uniformly; an empty list throws.
	/// </summary>
	public void TriggerRandomEvent(params string[] pEvents) {
		Trigger(pEvents[Random.Range(0, pEvents.Length)]);
	}
	
	/// <summary>
	/// A new event replaces any callback that has not run yet.
	/// </summary>
	public void TriggerEvent (string pEvent, System.Action pCallback = null) {
		_animationCallback = pCallback;
		Trigger(pEvent);
	}
	
	void Trigger (string pName) {
		_animator.SetTrigger(pName);
	}
	
	/// <summary>
	/// The field is cleared before the call, so each callback runs once, and a callback that starts
	/// another event keeps its new callback.
	/// </summary>
	public void ExecuteAnimationCallback() {
		System.Action callback = _animationCallback;
		_animationCallback = null;
		if (callback != null) {
			callback();
		}
	}
}
