/*
 * Shows and hides a GUI element, using a transition when its object has a CalmefenSequence, which
 * validation wraps. TransitionIn activates the object and plays toward SHOWING, and TransitionOut
 * plays toward HIDING. OnTransitionComplete then commits the target state, deactivates a hidden
 * object and runs the caller's callback.
 */
using System;
using UnityEngine;
using Hello.GUI;
using Hello.Validation;
using SelleNo;

public abstract class View : ValidatableGUIElement
{
	public enum State
	{
		SHOWING,
		HIDING
	}

	private State _state = State.HIDING;
	private State _targetState;
	private ViewTransition _transition;
	private Action _onComplete;

	public State state
	{
		get { return _state; }
	}

	public bool isInTransition
	{
		get { return _transition != null && _transition.isPlaying; }
	}

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		CalmefenSequence sequence = GetComponent<CalmefenSequence>();

		if (sequence != null)
		{
			_transition = new ViewTransition(sequence);
		}

		OnValidateGUIElement(pResultHandler);
	}

	protected abstract void OnValidateGUIElement(ValidationResultHandler pResultHandler);

	protected abstract void OnViewEnabled();

	protected abstract void OnViewDisabled();

	protected virtual void UpdateView()
	{
	}

	public void TransitionIn(Action pOnComplete)
	{
		gameObject.SetActive(true);
		OnViewEnabled();
		Play(State.SHOWING, pOnComplete);
	}

	public void TransitionOut(Action pOnComplete)
	{
		// The object stays active while the out-transition plays and is only deactivated once that
		// transition completes.
		OnViewDisabled();
		Play(State.HIDING, pOnComplete);
	}

	private void Play(State pState, Action pOnComplete)
	{
		_targetState = pState;
		_onComplete = pOnComplete;

		if (_transition != null)
		{
			_transition.Play(pState == State.SHOWING, OnTransitionComplete);
		}
		else
		{
			// With no transition, completion and the callback happen at once, inside TransitionIn
			// or TransitionOut.
			OnTransitionComplete();
		}
	}

	private void OnTransitionComplete()
	{
		_state = _targetState;

		if (_state == State.HIDING)
		{
			gameObject.SetActive(false);
		}

		if (_onComplete != null)
		{
			_onComplete();
		}
	}

	private void Update()
	{
		if (_transition != null)
		{
			_transition.Update();
		}

		// state only changes on completion, so UpdateView keeps running through an out-transition
		// but does not run during an in-transition.
		if (_state == State.SHOWING)
		{
			UpdateView();
		}
	}
}
