/*
 * Wraps a dependency load state with the loading view. Begin waits for the view to transition in
 * before loading starts, and Complete waits for it to transition out before finishing. Without a
 * loading view, both pass straight to the base state.
 */
using UnityEngine;
using RenvaTra.ApplicationStates;
using RenvaTra.ChainReaction;

public class ApplicationLoadingState : ApplicationLoadState
{
	private bool _isUsingGraphics;
	private ChainReaction _chain = new ChainReaction();

	public ApplicationLoadingState(IApplicationDependencyState pState) : base(pState)
	{

	}

	public ApplicationSession session
	{
		get;
		set;
	}

	public override void Begin()
	{
		if (session.loadingView != null)
		{
			_isUsingGraphics = true;
			session.loadingView.TransitionIn(() =>{
				base.Begin();
			});
		}
		else
		{
			base.Begin();
		}
	}

	public override void Update()
	{
		base.Update();

		_chain.Update();
	}

	public override void End()
	{
		if (_isUsingGraphics)
		{
			session.loadingView.Dispose();
			base.End();
		}
		else
		{
			base.End();
		}
	}

	protected override void Complete()
	{
		if (_isUsingGraphics)
		{
			_chain.AddAction(() =>
			{
				session.loadingView.TransitionOut(null);
			});
			// Base completion runs only once the view's state reports HIDING.
			_chain.WaitUntil(() => session.loadingView.state == View.State.HIDING);
			_chain.AddAction(base.Complete);
		}
		else
		{
			base.Complete();
		}
	}
}
