/*
 * Base game state that carries the shared GameSession and supplies empty Begin, End, Update and
 * gizmo hooks.
 */
using UnityEngine;
using RenvaTra.ApplicationStates;

public class GameBaseState : ApplicationState 
{
    public GameSession session { get; set; }

    public override void Begin() {}
    public override void End() {}
    public override void Update() {}

    public virtual void OnDrawGizmos() {}
}
