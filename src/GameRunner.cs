/*
 * Hosts one game. Setup builds a GameSession (arena, camera, interaction) and a state machine
 * whose verify hook injects that session into each state it enters. Play stores the outcome
 * callbacks on the session and enters GameSetupState, so Setup must come first. Update advances
 * the state machine unless paused. Clear disposes the players, interaction, ball, opponents and
 * goalkeeper, then destroys this GameObject.
 */
using System;
using RenvaTra.ApplicationStates;
using RenvaTra.InCommon;
using UnityEngine;

using RenvaTra.ProgrammableValidation;
using RenvaTra.ProgrammableResource;

[RequireComponent (typeof(ValidationComponent))]
public class GameRunner : PVMonobehaviour
{
    private ApplicationStateMachine _statemachine;

    private GameSession _session = new GameSession();

    public GameSettings settings;

    public Arena arena { get; set; }
    public ArenaCamera arenaCamera { get; set; }

    private bool _isPaused;

    private System.Action StateDrawGizmos;



    protected override void OnValidation (OperationResultHandler pResultHandler)
    {
        this.GetElement<Ball>("*/Level/Ball");
    }

    private void Start ()
    {
    }

    public void Clear ()
    {
        // Disposes what the game states placed on the session; call it only after the game has
        // populated it.
        foreach(Player player in _session.players)
        {
            player.Dispose();
        }

        _session.interaction.Destroy();
        _session.ball.Dispose();

        foreach(Opponent opponent in _session.opponents)
        {
            opponent.Dispose();
        }

        _session.goalkeeper.Dispose();

        Destroy(gameObject);
    }

    public GameSession Setup ()
    {
        _session.root = gameObject;
        _session.arena = arena;
        _session.camera = FindObjectOfType<ArenaCamera>();
        _session.interaction = new GameInteraction();

        _statemachine = new ApplicationStateMachine();
        // Casts every state to GameBaseState, so entering any other state type throws
        // InvalidCastException.
        _statemachine.OnVerify = delegate(IApplicationState pState)
        {
            GameBaseState bState = (GameBaseState)pState;
            bState.session = _session;

            return pState;
        };

        return _session;
    }

    public void Play (System.Action pOnSuccess, System.Action pOnFail, System.Action<int> pOnStep, System.Action pOnScore)
    {
        _session.OnGameSuccess = pOnSuccess;
        _session.OnGameFail    = pOnFail;
        _session.OnGameStep    = pOnStep;
        _session.OnGameScore   = pOnScore;

        _statemachine.ChangeState(new GameSetupState());
    }

    private void Update ()
    {
        // Pausing freezes only the state machine; the camera and ball still run their own Update.
        if(_isPaused)
        {
            return;
        }

        if (_statemachine != null)
        {
            _statemachine.Update();
        }
    }
	
	private void OnDrawGizmos()
	{
        if(_session != null)
        {
            _session.DrawGizmos();
        }

        if(_statemachine != null)
        {
            // Lets the active state draw its own debug shapes after the session's.
            GameBaseState currentState = (GameBaseState)_statemachine.currentState;
            if(currentState != null)
            {
                currentState.OnDrawGizmos();
            }
        }
	}

    public void Pause ()
    {
        _isPaused = true;
    }

    public void Resume ()
    {
        _isPaused = false;
    }
}
