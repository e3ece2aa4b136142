/*
 * One-shot action that stops the target audio source once its span is entered.
 */
using SelleNo.Core;
using UnityEngine;

public class SoundStopAction : OneShotAction
{
	public AudioSource targetAudioSource;

	protected override void OnAction()
	{
		targetAudioSource.Stop();
	}
}
