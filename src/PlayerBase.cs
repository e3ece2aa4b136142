/*
 * Shared base for players, opponents and the goalkeeper on the grid. It holds the current action,
 * a ChainReaction that is advanced every frame, the link to the ball, and the GridWalk built at
 * Start from the inspector's grid, pattern and direction. Subclasses supply Prepare, Dispose and
 * TriggerEvent. The base gives helpers to face positions, move onto nodes and build sliding move
 * events, and it forwards Interactable focus and lock to the current node.
 */
using UnityEngine;
using RenvaTra;
using RenvaTra.ChainReaction;

public abstract class PlayerBase : Interactable 
{
    public enum State
    {
        WAIT,
        PASS_SHORT,
        MOVE,
        PASS_LONG,
        PASS_RECIEVE,
        SHOOT
    }

    /// <summary>
    /// Holds queued step actions. Update advances it each frame, so actions added to it play out
    /// over later frames.
    /// </summary>
    protected ChainReaction _logic = new ChainReaction();

    [HideInInspector]
    public PlayerBase.State action = PlayerBase.State.WAIT;

    // --- Properties
    public GridNode targetNode { get; set; }

	public GridNode node
	{
		// Null until Start has built the walk.
		get{ return gridWalk != null ? gridWalk.node : null; }
    }

    public bool isMoving { get; set; }

	public bool hasBall
	{
		get{ return ballReference != null && ballReference.IsControlledBy( this ); }
	}

    public Ball ballReference { get; set; }

    // ---
    internal GridWalk gridWalk;
    public Grid grid;
    public GridNode startNode;
    public GridNode[] walkPattern;
    public GridWalk.WalkPattern pattern;
    public bool reverse;

    // ----------
    protected override void OnValidation (InCommon.OperationResultHandler pResultHandler)
    {
        base.OnValidation( pResultHandler );
    }

    protected void ResetAction()
    {
        action = State.WAIT;
    }

    private void Start()
    {
        // With reverse set, the walk runs with direction -1 instead of 1.
        gridWalk = new GridWalk( grid, walkPattern, pattern, (reverse) ? -1 : 1 );
        Deactivate();
    }

    private void Update()
    {
        _logic.Update();

        if ( hasBall && isMoving ) ballReference.Move( ballPosition ); // hurry ball to his feet
    }

    protected void LookAtNode( GridNode pNode )
    {
        LookatPosition( pNode.position );
    }

    protected void LookatPosition( Vector3 pPosition )
    {
        var rotation = Quaternion.LookRotation( pPosition - position, Vector3.up );
        rotation.x = 0;
        rotation.z = 0;
        transform.rotation = rotation;
    }

    protected void MoveToNode( GridNode pNode )
    {
        // Updates the walk first, then puts the transform on the node's position with no
        // animation; CreateMoveEvent gives an animated move instead.
        gridWalk.Move( pNode, this );
        transform.position = gridWalk.node.position;
    }

    public virtual void Activate() {}
    public virtual void Deactivate() {}

    private void OnDrawGizmos()
    {
        Gizmos.color = customGizmoColor;
        Gizmos.DrawCube( position, Vector3.one );

        if ( node != null )
        {
            Gizmos.color = Color.white;
            Gizmos.DrawLine( position, node.position );
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = customGizmoColor;
        if ( startNode != null )
        {
            Gizmos.color = Color.white;
            Gizmos.DrawLine( position, startNode.position );
        }

        if ( grid != null ) grid.ForceDrawGizmosSelected();

        //Walk pattern
        if ( walkPattern != null && walkPattern.Length > 0 )
        {
            Gizmos.color = customGizmoColor;
            for ( int i = 1; i < walkPattern.Length; i++ )
            {
                Gizmos.DrawLine( walkPattern[i-1].transform.position, walkPattern[i].transform.position );
            }
        }
    }

    #region Steps
    
    protected IChainReactionEvent CreateMoveEvent( PlayerBase pPlayer, GridNode pNode )
	{
		var position = pPlayer.position;
		// The target is taken when the event is built, not when it runs, so the free spot comes
		// from the node's state at queue time.
		var target = pNode.GetFreePosition( pPlayer );
		var duration = GameSettings.playerMoveTime;

		var lerp = new ChainReactionLerpEvent<Vector3>( position, target, duration, Vector3.Lerp );
		lerp.OnChange = ( Vector3 pValue ) => 
		{
			pPlayer.position = pValue;
		};

		return lerp;
	}
	
	#endregion
    
    #region Interactable
    
    public override void Focus( bool pValue )
    {
        // Focus and lock act on the node the player stands on, not on the player itself.
        gridWalk.node.Focus( pValue );
    }

    public override void Lock( bool pValue )
    {
        gridWalk.node.Lock( pValue );
    }

    public override void LookAt( Vector3 pTarget )
    {
        if ( pTarget == node.position ) return;
        LookatPosition( pTarget );
    }

    #endregion

    // ---

    protected virtual Color customGizmoColor { get { return Color.green; } }

    protected virtual float customGizmoSize { get { return GameSettings.unitOne; } }
    
    // --- Extra methods
    
    public abstract void Prepare();

    public abstract void Dispose();

    public Vector3 ballPosition
    {
        // For example, with unitOne 1 and unitHalf 0.5, a player at the origin facing +x, as after
        // Player.Prepare's 90 degree turn, has its right along -z. The ball then sits at (1, 0,
        // -0.5).
        get { return position + transform.forward * GameSettings.unitOne + transform.right * GameSettings.unitHalf; }
    }
    
    public abstract void TriggerEvent( string pEvent );

    public void TriggerRandomEvent( params string[] pEvents )
    {
        // Random.Range with ints excludes the upper bound, so each name has an equal chance. At
        // least one name is needed, because an empty list yields index 0, which is out of range.
        TriggerEvent( pEvents[ UnityEngine.Random.Range( 0, pEvents.Length ) ] );
    }
}
