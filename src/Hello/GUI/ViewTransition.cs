/*
 * Drives a CalmefenSequence through positions 0 to 1, forward or backward, one frame per Update.
 * When it reaches the end it leaves the sequence and calls the callback. The position is kept
 * between plays, so playing backward after forward runs from 1 back down to 0.
 */
using System;
using UnityEngine;
using SelleNo;

namespace Hello.GUI
{
	public class ViewTransition
	{
		private CalmefenSequence _sequence;
		private float _position;
		private bool _forward;
		private Action _onComplete;

		public ViewTransition(CalmefenSequence pSequence)
		{
			_sequence = pSequence;
			_sequence.OnInitialize();
		}

		public bool isPlaying
		{
			get;
			private set;
		}

		public void Play(bool pForward, Action pOnComplete)
		{
			// A Play call during a running transition only turns its direction. Only the last
			// callback given is called.
			if (!isPlaying)
			{
				_sequence.OnActionEnter();
				isPlaying = true;
			}

			_forward = pForward;
			_onComplete = pOnComplete;
		}

		public void Update()
		{
			if (!isPlaying)
			{
				return;
			}

			// With a length of 0.3 and a deltaTime of 0.03, the step is 0.1, so the transition
			// takes ten frames. A length of 0 finishes in one frame.
			float step = _sequence.length > 0 ? Time.deltaTime / _sequence.length : 1;
			float from = _position;

			_position = Mathf.Clamp01(_forward ? _position + step : _position - step);
			_sequence.OnAction(from, _position);

			if (_position == (_forward ? 1 : 0))
			{
				isPlaying = false;
				_sequence.OnActionLeave();
				_onComplete();
			}
		}
	}
}
