/*
 * Plays a particle system under the content-playback base: enter plays it, leave stops it, and
 * position and speed map to the system's time and playback speed. Its duration is the system's
 * own, or 0 without a system.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class ParticleAction : ContentCalmefenAction
	{
		public ParticleSystem targetSystem;

		public override float GetContentDuration()
		{
			return targetSystem == null ? 0.0f : targetSystem.duration;
		}

		protected override void StartPlayback()
		{
			targetSystem.Play();
		}

		protected override void StopPlayback()
		{
			targetSystem.Stop();
		}

		protected override void SetPosition(float position)
		{
			targetSystem.time = position;
		}

		protected override float GetPosition()
		{
			return targetSystem.time;
		}

		protected override void SetPlaybackSpeed(float playbackSpeed)
		{
			targetSystem.playbackSpeed = playbackSpeed;
		}
	}
}
