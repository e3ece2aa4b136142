/*
 * One-shot action that stops the target particle system once its span is entered.
 */
using SelleNo.Core;
using UnityEngine;

public class ParticleStopAction : OneShotAction
{
	public ParticleSystem targetParticleSystem;

	protected override void OnAction()
	{
		targetParticleSystem.Stop();
	}
}
