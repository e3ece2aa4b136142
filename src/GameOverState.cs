/*
 * Plays the end-of-level sequence and then reports the result to the session. On a completed level
 * it plays the goal whistle and cheering, makes the ball holder cheer for the goal and every other
 * player pick a random cheer, then waits 1; otherwise it waits 2. Update drives this queued chain.
 */
using RenvaTra.ChainReaction;

class GameOverState : GameBaseState 
{
    private ChainReaction _logic = new ChainReaction();

    public override void Begin()
    {
        if ( session.levelComplete )
        {
            GameAudio.RefereeGoal();
            GameAudio.Cheering();

            foreach ( var p in session.players ) 
            {
                if ( p.hasBall )
                {
                    p.TriggerEvent( "CheeringGoal" );
                }
                else
                {
                    p.TriggerRandomEvent( "CheeringTeam", "CheeringJump", "CheeringTwist", "CheeringVolt" );
                }
            }
            _logic.AddDelay( 1 );
        }
        else
        {
            _logic.AddDelay( 2 );
        }

        // levelComplete is read again when this action runs, after the delay.
        _logic.AddAction( () =>
        {
            if ( session.levelComplete ) 
            {
                session.OnGameSuccess();
            }
            else
            {
                session.OnGameFail();
            }
        } );
    }

    public override void Update()
    {
        _logic.Update();
    }
}
