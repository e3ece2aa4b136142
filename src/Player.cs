/*
 * Controls a user-driven player through its pooled appearance and a coroutine that runs each turn.
 * Prepare fetches the appearance, adds a trigger collider for the input raycasts and places the
 * player on its start node. EnumerableStep acts on the chosen action: a pass hands the ball a
 * step, a shot plays its animation and fires OnBallShot once, and a move slides along the grid
 * together with the occupants of both nodes. It then waits for any ball step, checks the node it
 * ended on and resets action and targetNode.
 */
using UnityEngine;
using System.Collections;
using RenvaTra.ChainReaction;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

public class Player : PlayerBase, IStepAgent
{
    public enum Message
    {
        NONE,
        TOGGLE
    }

    /// <summary>
    /// OnGoal invokes this once and then clears it, so a subscriber is called for one shot only.
    /// </summary>
    public System.Action OnBallShot;

    /// <summary>
    /// Defaults to an empty handler, so OnMessage can be invoked without subscribers.
    /// </summary>
    public System.Action<Message> OnMessage = ( Message pMessage ) => { };

    public class InteractionState
    {
        public enum State
        {
            DOWN,
            UP
        }
    }

    private PlayerAppearancePool _appearancePool;
    private PlayerAppearance _appearance;
    /// <summary>
    /// True from a BallStep until the ball's completion callback runs. EnumerableStep waits on it
    /// before finishing.
    /// </summary>
    private bool _ballStepInAction;

    public System.Action<PlayerBase, InteractionState.State> OnInteract;

    protected override void OnValidation ( OperationResultHandler pResultHandler )
    {
        base.OnValidation( pResultHandler );
        _appearancePool = PRDatabase.GetFirstAttribute<PlayerAppearancePool>();

        if ( _appearancePool == null )
        {
            pResultHandler( new OperationResultMessage
            {
                source = this,
                message = "no PlayerAppearancePool"
            } );
        }
        else if ( !_appearancePool.exists )
        {
            _appearancePool.CreatePool();
        }
    }

    public void Show()
    {
        _appearance.TriggerEvent( AvatarEvents.SPAWN, null );
    }

    public override void Prepare()
    {
        _appearance = _appearancePool.Fetch();
        _appearance.transform.parent = transform;
        _appearance.Prepare();
        transform.localRotation = Quaternion.Euler( 0, 90, 0 );

        // create interactable collider
        if ( collider == null )
        {
            var c = gameObject.AddComponent<BoxCollider>();
            c.center = new Vector3( 0, .5f, 0 );
            c.size = new Vector3( 4, 1, 4 );
            c.isTrigger = true;
        }

        MoveToNode( startNode );
    }

    public override void Dispose()
    {
        if ( _appearance != null )
        {
            _appearancePool.ReturnToPool( _appearance );
            _appearance = null;
        }
    }

    private void RecievePass()
    {
    }

    private void BallStep()
    {
        // Set before calling Step, so that a completion callback which runs at once still leaves
        // the flag false.
        _ballStepInAction = true;
        ballReference.Step( () => 
        {
            _ballStepInAction = false;
        });
    }

    private void OnGoal()
    {
        BallStep();

        if ( OnBallShot != null ) 
        {
            OnBallShot();
            OnBallShot = null;
        }
    }

	public void Step (System.Action pOnComplete)
	{}
    
	/// <summary>
	/// Has to be iterated by a caller, since it yields null frames and a ChainReactionGroupEvent.
	/// </summary>
	public IEnumerator EnumerableStep ()
	{
        // delay movement a bit to allow other animations to complete
        yield return null;
        
        switch ( action )
        {
            case State.PASS_RECIEVE:
                break;
            case State.PASS_SHORT:
                BallStep();
                _appearance.TriggerEvent( AvatarEvents.PASS_SHORT, null );
                break;
            
            case State.PASS_LONG:
                BallStep();
                _appearance.TriggerEvent( AvatarEvents.PASS_LONG, null );
                break;
            
            case State.SHOOT:
                // The shot turns toward the target and puts the ball at the player's feet first.
                // OnGoal is passed as the shoot event's callback.
                LookAt( ballReference.ShootTarget );

                ballReference.Move( ballPosition );
                _appearance.TriggerEvent( AvatarEvents.SHOOT, OnGoal );
                break;

            case State.MOVE:
                
                // Captured before gridWalk.Move, since node reads the walk and changes with the
                // move.
                var prevNode = node;
                var nextNode = targetNode;

                isMoving = true;

                gridWalk.Move( targetNode, this );

                _appearance.TriggerEvent( AvatarEvents.MOVE, null );

                if ( hasBall )
                {
                    GameAudio.MoveWithBall();
                }
                else
                {
                    GameAudio.Move();
                }

                var moveEventGroup = new ChainReactionGroupEvent();

                foreach ( var p in prevNode.population )
                {
                    moveEventGroup.Add( CreateMoveEvent( p, prevNode ) );
                }

                foreach ( var p in nextNode.population )
                {
                    moveEventGroup.Add( CreateMoveEvent( p, nextNode ) );
                }
                
                yield return moveEventGroup;

                isMoving = false;
                break;

            case State.WAIT:
                break;
        }

        // The step does not end until the ball step's callback has cleared the flag.
        while ( _ballStepInAction )
        {
            yield return null;
        }

        // Only when a target node was set is the node now occupied checked for its toggle or shoot
        // effects.
        if ( targetNode != null )
        {
            ValidateTargetNode();
        }

        ResetAction();
        targetNode = null;
    }

    /// <summary>
    /// A walk of a single node leaves no other node to move to.
    /// </summary>
    public bool canMove { get { return gridWalk.length > 1; } }

    private void ValidateTargetNode()
    {
        switch ( node.nodeType ) 
        {
            case GridNode.NodeType.TOGGLE:
                OnMessage( Message.TOGGLE );
                break;
            case GridNode.NodeType.SHOOT:
                if ( hasBall )
                {
                    LookAt( transform.position + Vector3.right * 2 );
                    ballReference.Move( ballPosition );
                }
                break;
        }
    }

    public override void TriggerEvent( string pEvent )
    {
        _appearance.TriggerEvent( pEvent, null );
    }

    public void RecieveTackle()
    {
        // Plays FALL or CRY_BABY with equal chance, together with the tackle sound.
        TriggerRandomEvent( AvatarEvents.FALL, AvatarEvents.CRY_BABY );
        GameAudio.RecieveTackle();
    }
}
