/*
 * Gives every application state an empty dependency list and no-op Begin, End and Update, while
 * ClearViews removes all active views through the session's view manager.
 */
using RenvaTra.ApplicationStates;
using UnityEngine;

public class ApplicationBaseState : ApplicationDependencyState
{
	public ApplicationSession session;

	public override IDependency[] dependencies
	{
		get
		{
			return new IDependency[] { };
		}
	}

	public override void Begin()
	{
	}

	public override void End()
	{
	}

	public override void Update()
	{
	}

	protected void ClearViews()
	{
		session.viewmanager.RemoveAllActiveViews();
	}
}
