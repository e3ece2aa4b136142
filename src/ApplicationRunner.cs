using UnityEngine;
using RenvaTra.ApplicationStates;

public class ApplicationRunner : MonoBehaviour
{
	private ApplicationSession _session;
	private ApplicationStateMachine _statemachine;

	private void Start()
	{
		// Keeps the session and state machine alive across scene loads.
		DontDestroyOnLoad(this);

		_session = new ApplicationSession();

		// Load static configurations
		_session.Load();
		
		// Create state machine
		_statemachine = new ApplicationStateMachine();

		// Set verify/process function for states
		_statemachine.OnVerify = (IApplicationState pState) =>
		{
			// Every state must derive from ApplicationBaseState or this cast throws; each state
			// gets the shared session here.
			ApplicationBaseState state = (ApplicationBaseState)pState;
			state.session = _session;

			return state;
		};

		// Set create loading state
		_statemachine.CreateLoadState = (IApplicationDependencyState pState) =>
		{
			return new ApplicationLoadingState(pState)
			{
				session = _session
			};
		};

		// Start application with boot state
		_statemachine.ChangeState(new ApplicationBootState());
	}

	private void Update()
	{
		// Update state machine
		if (_statemachine != null)
		{
			_statemachine.Update();
		}
	}
}
