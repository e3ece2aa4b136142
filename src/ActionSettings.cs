/*
 * Holds tunable timing values for animations and ball movement; its generation step does nothing.
 */
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

public class ActionSettings : PRScriptableObject
{
	public float animationTimeScale = 1f;
	public float ballMoveTime = 0.2f;
    public float animationShootDelay = 1f;

    public override void OnGenerate (OperationResultHandler pHandler)
	{
	}
}
