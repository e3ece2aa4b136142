/*
 * Resets the session's game, then switches at once to the state passed to the constructor.
 */
using UnityEngine;

public class ApplicationMatchCleanupState : ApplicationBaseState
{
	ApplicationBaseState _nextState;

	public ApplicationMatchCleanupState(ApplicationBaseState pState)
	{
		_nextState = pState;
	}

	public override void Begin()
	{
		session.ClearGame();
		ChangeState(_nextState);
	}

}
