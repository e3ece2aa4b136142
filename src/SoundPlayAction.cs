/*
 * One-shot action that plays the target audio source once its span is entered.
 */
using SelleNo.Core;
using UnityEngine;

public class SoundPlayAction : OneShotAction
{
	public AudioSource targetAudioSource;

	protected override void OnAction()
	{
		targetAudioSource.Play();
	}
}
