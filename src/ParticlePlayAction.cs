/*
 * One-shot action that starts the target particle system once its span is entered.
 */
using SelleNo.Core;
using UnityEngine;

public class ParticlePlayAction : OneShotAction
{
	public ParticleSystem targetParticleSystem;

	protected override void OnAction()
	{
		targetParticleSystem.Play();
	}
}
