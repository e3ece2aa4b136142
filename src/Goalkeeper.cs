/*
 * Drives the goalkeeper. It takes a pooled appearance to animate, spawns and then idles, and on a
 * shoot step plays a throw whose side was picked earlier from the ball position. Steps are queued
 * on the inherited chain that PlayerBase.Update advances each frame, so the completion callback
 * runs after the throw and the reset.
 */
using UnityEngine;
using RenvaTra.ChainReaction;
using RenvaTra.ProgrammableResource;
using RenvaTra.InCommon;

public class Goalkeeper : PlayerBase, IStepAgent
{
    private GoalkeeperAppearancePool _appearancePool;
    private GoalkeeperAppearance _appearance;
    private string _goalAnimation = AvatarEvents.GOALIE_THROW_LEFT;

    protected override void OnValidation (OperationResultHandler pResultHandler)
    {
        base.OnValidation( pResultHandler );
        _appearancePool = PRDatabase.GetFirstAttribute<GoalkeeperAppearancePool>();

        // A missing pool is reported through the handler. A pool that exists but is not built is
        // created here, so that Prepare can fetch from it.
        if ( _appearancePool == null )
        {
            pResultHandler( new OperationResultMessage
            {
                source = this,
                message = "no GoalkeeperAppearancePool"
            } );
        }
        else if ( !_appearancePool.exists )
        {
            _appearancePool.CreatePool();
        }
    }

    public override void Prepare()
    {
        _appearance = _appearancePool.Fetch();
        _appearance.transform.parent = transform;
        _appearance.Prepare();
        transform.localRotation = Quaternion.Euler( 0, 270f, 0 );
    }

    public void Show()
    {
        TriggerEvent( AvatarEvents.SPAWN );

        // Clearing drops any queued steps, so the idle event follows this spawn after a delay of
        // 2.
        _logic.Clear();
        _logic.AddDelay(2);
        _logic.AddAction( () => 
        {
            TriggerEvent( AvatarEvents.GOALIE_IDLE );

        });
    }

    public void SetThrowDirection( Vector3 ballPosition )
    {
        // A ball z below the keeper's z picks the right throw; otherwise the left throw is used.
        // An equal z, or no call at all, gives the left throw.
        _goalAnimation = ballPosition.z < transform.position.z ? AvatarEvents.GOALIE_THROW_RIGHT : AvatarEvents.GOALIE_THROW_LEFT;
    }

    public override void Dispose()
    {
        _logic.Clear();

        if ( _appearance != null )
        {
            _appearancePool.ReturnToPool( _appearance );
            _appearance = null;
        }
    }

    public void Step( System.Action pOnComplete )
    {
        _logic.Clear();

        // Only SHOOT queues an animation. Every other action just resets to WAIT and then calls
        // the completion callback.
        switch ( action )
        {
            case State.SHOOT:

                // animating throw
                _logic.AddAction( () =>
                {
                    TriggerEvent( _goalAnimation );

                } );

                break;
        }

        // reset
        _logic.AddAction( ResetAction );

        // callback
        if ( pOnComplete != null ) _logic.AddAction( pOnComplete );
    }

    public override void TriggerEvent( string pEvent )
    {
        _appearance.TriggerEvent( pEvent, null );
    }

    protected override Color customGizmoColor { get { return Color.yellow; } }

    protected override float customGizmoSize { get { return base.customGizmoSize * 1.8f; } }
}
