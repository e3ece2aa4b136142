/*
 * Hands control straight to the preload state as soon as it begins.
 */
using RenvaTra.ApplicationStates;
using UnityEngine;

class ApplicationBootState : ApplicationBaseState
{
	public override void Begin()
	{
		ChangeState(new ApplicationPreloadState());
	}
}
