/*
 * Plays an AudioSource under the content-playback base, using pitch as playback speed. The
 * playhead is cached in position after every update, so leaving and re-entering restore the
 * source's time to it, and GetPosition reads that cache.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class SoundAction : ContentCalmefenAction
	{
		private float position;
		public AudioSource targetAudioSource;

		protected override void StartPlayback()
		{
			// Starts the source only if idle, so a clip that is already playing is repositioned
			// rather than restarted.
			if (!targetAudioSource.isPlaying)
			{
				targetAudioSource.Play();
			}

			targetAudioSource.time = position;
		}

		protected override void StopPlayback()
		{
			targetAudioSource.time = position;
			targetAudioSource.Stop();
		}

		public override void OnAction(float fromTime, float toTime)
		{
			base.OnAction(fromTime, toTime);

			position = targetAudioSource.time;
		}

		protected override void SetPosition(float position)
		{
			targetAudioSource.time = this.position = position;
		}

		protected override float GetPosition()
		{
			return position;
		}

		protected override void SetPlaybackSpeed(float playbackSpeed)
		{
			targetAudioSource.pitch = playbackSpeed;
		}

		public override float GetContentDuration()
		{
			if (targetAudioSource == null || targetAudioSource.clip == null)
			{
				return 1.0f;
			}

			return targetAudioSource.clip.length;
		}
	}
}
