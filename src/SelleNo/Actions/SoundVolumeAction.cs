/*
 * Tweens an AudioSource's volume between from and to at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class SoundVolumeAction : SimpleCurvedAction<float>
	{
		public AudioSource targetAudioSource;

		protected override float CurrentValue()
		{
			return targetAudioSource.volume;
		}

		protected override void ApplyValues(float from, float to, float time)
		{
			targetAudioSource.volume = Mathf.Lerp(from, to, time);
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
