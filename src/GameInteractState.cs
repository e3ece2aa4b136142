/*
 * Runs the user's turn input. On Begin, if the ball sits on a shoot node and the shot succeeds, it
 * ends the game; otherwise it activates every player and opponent and wires the players'
 * OnInteract to this state. Pressing on a player selects it and highlights the reachable nodes and
 * pass targets. Each Update then resolves the drag into a move or pass target on
 * session.interaction. Releasing commits that pass or move through the session and, if the session
 * accepts it, switches to GameStepState.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInteractState : GameBaseState 
{
    /// <summary>
    /// Set true only at the end of Begin. When Begin has already left for GameScoreState, Update
    /// therefore reads no mouse input.
    /// </summary>
    private bool _enableValidation = false;
    /// <summary>
    /// Filled on each press and reused on release and in the gizmos, so a release relies on an
    /// earlier press having set them.
    /// </summary>
    private List<GridNode> _interactableNodes;
    private List<Player> _interactablePlayers;

    /// <summary>
    /// Last valid pass or move target. It is kept so that a drag straying off every target can
    /// still commit it; see Update.
    /// </summary>
    private IInteractable _fallbackInteraction;

    public override void Begin()
    {
        if ( session.ball.BallMovedLastTurn ) session.camera.ReAlignCameraScreen();

        // check current ball position
        if ( session.ball.node.nodeType == GridNode.NodeType.SHOOT )
        {
            // Returning here skips activating the players, so no input is taken on the way to
            // GameScoreState.
            if ( session.Shoot() )
            {
                session.camera.EndGame();
                session.camera.TransitionToState( ArenaCamera.ArenaCameraTransition.GameToEnd );                
                MusicHandler.FadeToState( MusicHandler.MusicState.Winning, .3f, .3f, 2 );
                GameAudio.AudienceState( GameAudio.VolumeState.LOW );
                
                ChangeState( new GameScoreState() );
                
                return;
            }
        }
        
        // ---
        foreach ( var p in session.players ) 
        {
            p.OnInteract = OnInteract;

            p.Activate();
        }

        foreach ( var p in session.opponents ) 
        {
            p.Activate();
        }

        // A pending input held by the session is replayed here. Its screen position is raycast,
        // and if it lands on a player it is treated as a press on that player; the pending input
        // is then cleared either way.
        if ( session.futureInputExists ) 
        {
            // validate future input
            var player = ValidateInteraction( session.futureInput );

            if ( player != null ) OnInteract( player, Player.InteractionState.State.DOWN );

            session.ResetFuture();
        }

        _enableValidation = true;
    }

    public override void End()
    {
        foreach ( var p in session.players ) 
        {
            p.Deactivate();
        }
        foreach ( var p in session.opponents ) 
        {
            p.Deactivate();
        }
    }

    private void OnInteract( PlayerBase pPlayer, Player.InteractionState.State pState )
    {
        switch ( pState ) 
        {
            case Player.InteractionState.State.DOWN:

                session.SelectPlayer( pPlayer );
                session.camera.LockCamera = true;

                // focus avaliable nodes and players
                _interactableNodes = session.GetInteractableNodes();
                _interactablePlayers = session.GetInteractablePlayers();
                foreach ( var n in _interactableNodes )
                {
                    n.Focus( true );
                }
                foreach ( var n in _interactablePlayers )
                {
                    n.Focus( true );
                }

                break;

            case Player.InteractionState.State.UP:

                session.camera.LockCamera = false;

                // Unfocuses the lists that were stored at press time.
                foreach ( var n in _interactableNodes )
                {
                    n.Focus( false );
                }
                foreach ( var n in _interactablePlayers )
                {
                    n.Focus( false );
                }

                // validate move
                var interactionTarget = session.interaction.currentTarget;
                session.SelectPlayer( null );
                session.interaction.Target( null );

                bool validMove = false;

                // case target is a player
                if ( interactionTarget is Player )
                {
                    var playerTarget = ( interactionTarget as Player );

                    // A pass is only attempted when the dragged player holds the ball, and
                    // session.Pass may still refuse it.
                    validMove = playerTarget != null && pPlayer.hasBall && session.Pass( pPlayer, playerTarget );
                }

                // case target is a grid node
                else if ( interactionTarget is GridNode )
                {
                    var nodeTarget = ( interactionTarget as GridNode );

                    validMove = nodeTarget != null && session.Move( pPlayer, nodeTarget );
                }

                #region execute Step

                // Only an accepted move or pass ends the turn. Otherwise the state stays active
                // and waits for the next press.
                if ( validMove )
                {
                    ChangeState( new GameStepState() );
                }
                
                #endregion
                break;
        }
    }

    /* Validate player input interaction
     * If touch position (viewport pixels) has interaction with a player's mesh collider, select that given player
     */
    private Player ValidateInteraction( Vector3 pPosition )
    {
        Ray ray = Camera.main.ScreenPointToRay( pPosition );
        RaycastHit hit;

        // select and raycast only for players
        int layer = 1 << LayerMask.NameToLayer( "Player" );
        if ( Physics.Raycast( ray, out hit, 100, layer ) ) 
        {
            // Null when the hit object has no Player component.
            return hit.collider.gameObject.GetComponent<Player>();
        }

        return null;
    }

    private void ValidateInput()
    {
        if ( Input.GetMouseButtonDown( 0 ) )
        {
            var validatedPlayer = ValidateInteraction( Input.mousePosition );

            if ( validatedPlayer != null )
            {
                OnInteract( validatedPlayer, Player.InteractionState.State.DOWN );
            }
        }
        
        // A release only counts while a player is selected, so a release after a press that hit no
        // player is ignored.
        if ( Input.GetMouseButtonUp( 0 ) && session.selectedPlayer != null )
        {
            OnInteract( session.selectedPlayer, Player.InteractionState.State.UP );
        }
    }

    public override void Update()
    {
        if ( _enableValidation ) ValidateInput();

        session.interaction.Update();

        if ( session.selectedPlayer != null ) 
        {
            var interactedNode = session.GetInteractedNode( session.selectedPlayer, _interactableNodes );
            var interactedPlayer = session.GetInteractedPlayer( session.selectedPlayer, _interactablePlayers );

            // Dragging onto another player targets a pass. Dragging back over the selected player
            // itself falls through to the node checks.
            if ( interactedPlayer != null && interactedPlayer != session.selectedPlayer ) 
            {
                // A long pass is chosen only when both players stand on PASS nodes; otherwise it
                // is a short pass.
                if ( session.selectedPlayer.node.nodeType == GridNode.NodeType.PASS &&
                    interactedPlayer.node.nodeType == GridNode.NodeType.PASS )
                {
                    session.interaction.SetType( PlayerBase.State.PASS_LONG );
                }
                else
                {
                    session.interaction.SetType( PlayerBase.State.PASS_SHORT );
                }

                _fallbackInteraction = interactedPlayer;
				session.interaction.Target( interactedPlayer );
                session.selectedPlayer.LookAt( interactedPlayer.position );
                interactedPlayer.LookAt( session.selectedPlayer.position );
                
                // Turning changes ballPosition, which follows the player's facing, so a held ball
                // is put at the new spot in front of the player.
                if ( session.ball.IsControlledBy( session.selectedPlayer ) )
                {
                    session.ball.transform.position = session.selectedPlayer.ballPosition;
                }
            } 
            else if ( interactedNode != null && interactedNode.gridRef == session.selectedPlayer.grid )
            {
                _fallbackInteraction = interactedNode;
                session.interaction.SetType( PlayerBase.State.MOVE );
                session.interaction.Target( interactedNode );
                session.selectedPlayer.LookAt( interactedNode.position );
                
                if ( session.ball.IsControlledBy( session.selectedPlayer ) )
                {
                    session.ball.transform.position = session.selectedPlayer.ballPosition;
                }
            }
            else if ( _fallbackInteraction != null && Vector3.Distance( session.inputPosition, session.selectedPlayer.position ) > 1.5f )
            {
                session.interaction.Target( _fallbackInteraction );
            }
            else
            {
                session.interaction.Target( null );
                _fallbackInteraction = null;
            }
        }
        else 
        {
            // ensure no target selection
            session.interaction.Target( null );
            _fallbackInteraction = null;
        }
    }

    public override void OnDrawGizmos()
    {
        if ( session.selectedPlayer == null ) return;

        Gizmos.color = Color.red;
        foreach ( var n in _interactableNodes ) 
        {
            Gizmos.DrawLine( session.selectedPlayer.position, n.position );
        }
        foreach ( var n in _interactablePlayers ) 
        {
            Gizmos.DrawLine( session.selectedPlayer.position, n.position );
        }
    }
}
