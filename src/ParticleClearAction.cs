/*
 * One-shot action that clears the target particle system once its span is entered.
 */
using SelleNo.Core;
using UnityEngine;

public class ParticleClearAction : OneShotAction
{
	public ParticleSystem targetParticleSystem;

	protected override void OnAction()
	{
		targetParticleSystem.Clear();
	}
}
