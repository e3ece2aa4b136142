/*
 * Drives a named state of a legacy Animation component through the shared content-playback base.
 * On enter it saves the state's enabled, speed, weight and wrap settings, then forces it on at
 * full weight with ClampForever; on leave it samples the pose and restores those settings.
 * Position and speed map onto the state's time and speed.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class AnimationAction : ContentCalmefenAction
	{
		/// <summary>
		/// Snapshot of the four state settings this action overrides, so they can be put back when
		/// the action is left.
		/// </summary>
		private struct AnimationStateSettings
		{
			private bool enabled;
			private float speed;
			private float weight;
			private WrapMode wrapMode;

			public AnimationStateSettings(AnimationState animationState)
			{
				enabled = animationState.enabled;
				speed = animationState.speed;
				weight = animationState.weight;
				wrapMode = animationState.wrapMode;
			}

			public void ApplyTo(AnimationState animationState)
			{
				animationState.enabled = enabled;
				animationState.speed = speed;
				animationState.weight = weight;
				animationState.wrapMode = wrapMode;
			}
		}

		private AnimationStateSettings preActionSettings;
		public Animation targetAnimation;
		public string animationStateName = "Animation State";

		protected override void StartPlayback()
		{
			preActionSettings = new AnimationStateSettings(animationState);
			animationState.enabled = true;
			animationState.weight = 1.0f;
			animationState.wrapMode = WrapMode.ClampForever;
		}

		protected override void StopPlayback()
		{
			// Samples first so the pose at the current time is applied while the state is still
			// enabled, before the saved settings may disable it.
			targetAnimation.Sample();
			preActionSettings.ApplyTo(animationState);
		}

		protected override void SetPosition(float position)
		{
			animationState.time = position;
		}

		protected override float GetPosition()
		{
			return animationState.time.Wrap(0.0f, GetContentDuration());
		}

		protected override void SetPlaybackSpeed(float playbackSpeed)
		{
			animationState.speed = playbackSpeed;
		}

		public override float GetContentDuration()
		{
			if (animationState == null)
			{
				return 1.0f;
			}

			return animationState.length;
		}

		private AnimationState animationState
		{
			get
			{
				// Logs and returns null when the component or the named state is missing;
				// GetContentDuration then falls back to 1.
				if (targetAnimation == null || targetAnimation[animationStateName] == null)
				{
					Debug.LogError(string.Format("Animation State Does Not Exist \"{0}\".", animationStateName));

					return null;
				}

				return targetAnimation[animationStateName];
			}
		}
	}
}
