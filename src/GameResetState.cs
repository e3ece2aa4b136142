/*
 * Game state whose Begin does nothing, so entering it has no effect.
 */
using UnityEngine;

public class GameResetState : GameBaseState 
{
    public override void Begin()
    {}
}
