/*
 * Base for actions that play media with its own clock, such as animations, particles and sounds.
 * Instead of writing a value each update it positions the media on the first update and then
 * steers playback speed so the media keeps pace with the timeline.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public abstract class ContentCalmefenAction : CalmefenAction
	{
		private float lastActionTime;
		private float sampledFrom;
		private float sampledTo;
		private bool firstAction;

		public bool timeStretch;
		public bool ignoreSourcePosition;

		protected abstract void StartPlayback();
		protected abstract void StopPlayback();

		protected abstract void SetPosition(float position);
		protected abstract float GetPosition();
		
		protected abstract void SetPlaybackSpeed(float playbackSpeed);

		public override void OnInitialize()
		{

		}

		public override void OnActionEnter()
		{
			// With ignoreSourcePosition the sampled range collapses to the media's current
			// position; otherwise it spans the whole content.
			sampledFrom = ignoreSourcePosition ? GetPosition() : 0.0f;
			sampledTo = ignoreSourcePosition ? GetPosition() : GetContentDuration();
			lastActionTime = Time.time;
			firstAction = true;
			StartPlayback();
		}

		public override void OnAction(float fromTime, float toTime)
		{
			float contentDuration = GetContentDuration();
			bool forward = fromTime <= toTime;

			if (forward)
			{
				sampledTo = contentDuration;
			}
			else
			{
				sampledFrom = 0.0f;
			}

			// Share of the content still to play; e.g. duration 4 starting forward from position 1
			// gives (4-1)/4 = 0.75.
			float curveSpeed = (sampledTo - sampledFrom) / contentDuration;

			if (firstAction)
			{
				SetPosition(forward ? sampledFrom : sampledTo);
				firstAction = false;
			}

			if (timeStretch)
			{
				SetPosition(contentDuration * toTime);
				SetPlaybackSpeed(1 * curveSpeed);
			}
			else
			{
				float realDuration = Time.time - lastActionTime;
				float predictedDuration = (toTime - fromTime) * contentDuration;
				// Content seconds this step covers divided by real seconds since the last update;
				// e.g. a 0.1 step of 4-second content over 0.2 s gives 2. Zero elapsed time gives
				// 0.
				float predictedSpeed = realDuration == 0 ? 0 : predictedDuration / realDuration;

				SetPlaybackSpeed(predictedSpeed * curveSpeed);
			}

			lastActionTime = Time.time;
		}

		public override void OnActionPause()
		{
			SetPlaybackSpeed(0.0f);
		}

		public override void OnActionLeave()
		{
			StopPlayback();
		}
	}
}
