/*
 * Moves a computer opponent along its walk pattern, one node per turn. Step advances the grid walk
 * at once and records the previous node, the next node and the facing to end with. EnumerableStep
 * then queues the visible part on the caller's chain: the move or tackle animation, sliding the
 * occupants of both nodes to free spots, an optional turn, and the reset to WAIT. Step must
 * therefore run before EnumerableStep.
 */
using UnityEngine;
using RenvaTra.ChainReaction;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

public class Opponent : PlayerBase, IStepAgent
{
    private Quaternion _postRotation;
    private OpponentAppearancePool _appearancePool;
    private GridNode _prevNode, _nextNode;
    private OpponentAppearance _appearance;

    protected override void OnValidation (OperationResultHandler pResultHandler)
    {
        base.OnValidation( pResultHandler );
        _appearancePool = PRDatabase.GetFirstAttribute<OpponentAppearancePool>();

        if ( _appearancePool == null )
        {
            pResultHandler( new OperationResultMessage
            {
                source = this,
                message = "no OpponentAppearancePool"
            } );
        }
        else if ( !_appearancePool.exists )
        {
            _appearancePool.CreatePool();
        }
    }

    public void Show()
    {
        _appearance.TriggerEvent( AvatarEvents.SPAWN );
    }

    public void Step( System.Action pOnComplete )
    {
        // keep prev
        _prevNode = node;

        // A walk of one node has nowhere to go, so the opponent idles and keeps its node and
        // rotation.
        if ( gridWalk.length > 1 ) 
        {
            _nextNode = gridWalk.Peek();

            gridWalk.Next( this );

            // After Next, node and Peek reflect the advanced walk, so the end facing points from
            // the new node toward the one after it.
            _postRotation = Quaternion.LookRotation( gridWalk.Peek().position - node.position, Vector3.up );
        }
        else
        {
            // idle
            _postRotation = transform.rotation;
            _nextNode = node;
        }
    }

    public void EnumerableStep( ChainReaction actionList )
    {
        if ( gridWalk.length > 1 ) 
        {
            actionList.AddAction( () =>
            {
                isMoving = true;

                // check if player is moving past the ball controller
                if ( ballReference.controller.node == _nextNode ) 
                {
                    _appearance.TriggerEvent( AvatarEvents.MOVE_TACKLE );
                }
                else
                {
                    _appearance.TriggerEvent( AvatarEvents.MOVE );
                    GameAudio.Move();
                }
            } );

            // move other players
            var moveEventGroup = new ChainReactionGroupEvent();

            // player is moving out
            foreach ( var p in _prevNode.population )
            {
                moveEventGroup.Add( CreateMoveEvent( p, _prevNode ) );
            }

            // player is moving in
            foreach ( var p in _nextNode.population )
            {
                moveEventGroup.Add( CreateMoveEvent( p, _nextNode ) );
            }
            actionList.Add( moveEventGroup );

            // rotate towards the next node
            if ( ballReference.controller.node != node && _postRotation != transform.rotation )
            {
                actionList.Add( 
                    new ChainReactionLerpEvent<Quaternion>
                    ( 
                        transform.rotation, 
                        _postRotation, 
                        GameSettings.playerRotateTime, 
                        Quaternion.Lerp 
                    )
                    { 
                        OnChange = ( Quaternion pValue ) => 
                        {
                            transform.rotation = pValue;
                        }
                    }
                );
            }

            // end moving step
            actionList.AddAction( () => 
            {
                isMoving = false;
            });
        }

        // reset action
        actionList.AddAction( ResetAction );
    }

    public void ToggleDirection()
    {
        gridWalk.ToggleDirection();
        LookAtNode( gridWalk.Peek() );
    }

    public override void Prepare()
    {
        MoveToNode( startNode );
        // With no pattern the opponent faces a fixed 270 degrees about y; otherwise it faces the
        // next node of its walk.
        if ( walkPattern.Length > 0 ) 
        {
            LookAtNode( gridWalk.Peek() );
        }
        else
        {
            transform.localRotation = Quaternion.Euler( 0, 270f, 0 );
        }

        _appearance = _appearancePool.Fetch();
        _appearance.transform.parent = transform;
        _appearance.Prepare();
    }

    public override void Dispose()
    {
        if ( _appearance != null )
        {
            _appearancePool.ReturnToPool( _appearance );
            _appearance = null;
        }
    }

    public override void Activate()
    {
        // Clearing the inherited chain drops any leftover queued actions.
        _logic.Clear();

        base.Activate();
    }

    public override void Deactivate() 
    {
        _logic.Clear();

        base.Deactivate();
    }

    protected override Color customGizmoColor { get { return Color.red; } }

    protected override float customGizmoSize { get { return base.customGizmoSize * 1.8f; } }

    public override void TriggerEvent( string pEvent )
    {
        _appearance.TriggerEvent( pEvent );
    }
}
