/*
 * ChainReaction runs queued events one at a time. It begins the head event once, updates it each
 * frame and ends it when it reports complete, then moves on. Helpers queue a callback, a timed
 * delay or a wait for a condition. ChainReactionLerpEvent feeds interpolated values to a listener
 * over a set time. ChainReactionGroupEvent runs several events side by side and completes when all
 * of them have.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.ChainReaction
{
	public interface ITimeProvider
	{
	}

	public interface IChainReactionEvent
	{
		void Begin();
		void Update();
		void End();
		bool CheckComplete();
		ITimeProvider timeProvider { get; set; }
	}

	public class ChainReaction
	{
		private Queue<IChainReactionEvent> _events = new Queue<IChainReactionEvent>();
		/// <summary>
		/// Records whether the head event has begun, so Begin runs once per event even though
		/// Update sees the same head over many frames.
		/// </summary>
		private bool _isHeadBegun;

		public void Add(IChainReactionEvent pEvent)
		{
			_events.Enqueue(pEvent);
		}

		public void AddAction(Action pAction)
		{
			Add(new CallbackEvent { onBegin = pAction });
		}

		public void AddDelay(float pSeconds)
		{
			float time = 0;
			// Each call captures its own counter. The counter advances only while this event is
			// the head, so the delay counts from when the event is reached.
			Add(new CallbackEvent { onUpdate = () => time += Time.deltaTime, isComplete = () => time >= pSeconds });
		}

		public void WaitUntil(Func<bool> pCondition)
		{
			Add(new CallbackEvent { isComplete = pCondition });
		}

		public void Clear()
		{
			_events.Clear();
			_isHeadBegun = false;
		}

		/// <summary>
		/// Each call advances only the head event. Once it is removed, the next event begins on the
		/// following Update.
		/// </summary>
		public void Update()
		{
			if (_events.Count == 0)
			{
				return;
			}

			IChainReactionEvent head = _events.Peek();
			if (!_isHeadBegun)
			{
				_isHeadBegun = true;
				head.Begin();
			}

			head.Update();

			if (head.CheckComplete())
			{
				head.End();

				// the event may have cleared or refilled the queue while it ran
				if (_events.Count > 0 && _events.Peek() == head)
				{
					_events.Dequeue();
					_isHeadBegun = false;
				}
			}
		}

		private class CallbackEvent : IChainReactionEvent
		{
			public Action onBegin;
			public Action onUpdate;
			public Func<bool> isComplete;

			public ITimeProvider timeProvider { get; set; }

			public void Begin()
			{
				if (onBegin != null)
				{
					onBegin();
				}
			}

			public void Update()
			{
				if (onUpdate != null)
				{
					onUpdate();
				}
			}

			public void End()
			{
			}

			public bool CheckComplete()
			{
				// An event with no condition completes on its first Update. An AddAction callback
				// therefore runs and is removed in the same frame.
				return isComplete == null || isComplete();
			}
		}
	}

	public class ChainReactionLerpEvent<T> : IChainReactionEvent
	{
		private T _from;
		private T _to;
		private float _duration;
		private float _time;
		private Func<T, T, float, T> _lerp;

		public Action<T> OnChange;

		public ChainReactionLerpEvent(T pFrom, T pTo, float pDuration, Func<T, T, float, T> pLerp, Action<T> pOnChange = null)
		{
			_from = pFrom;
			_to = pTo;
			_duration = pDuration;
			_lerp = pLerp;
			OnChange = pOnChange;
		}

		public ITimeProvider timeProvider { get; set; }

		public void Begin()
		{
			_time = 0;
		}

		public void Update()
		{
			_time += Time.deltaTime;

			if (OnChange != null)
			{
				// The final frame sends _to exactly. For example, a lerp from 0 to 10 over 2
				// seconds sends 2.5 at 0.5 seconds, and a duration of 0 sends _to at once.
				OnChange(CheckComplete() ? _to : _lerp(_from, _to, Mathf.Clamp01(_time / _duration)));
			}
		}

		public void End()
		{
		}

		public bool CheckComplete()
		{
			return _time >= _duration;
		}
	}

	public class ChainReactionGroupEvent : IChainReactionEvent
	{
		private List<IChainReactionEvent> _events = new List<IChainReactionEvent>();

		public ITimeProvider timeProvider { get; set; }

		public void Add(IChainReactionEvent pEvent)
		{
			_events.Add(pEvent);
		}

		public void Begin()
		{
			foreach (IChainReactionEvent chainEvent in _events)
			{
				chainEvent.Begin();
			}
		}

		public void Update()
		{
			foreach (IChainReactionEvent chainEvent in _events)
			{
				// Finished members are no longer updated while the others keep running.
				if (!chainEvent.CheckComplete())
				{
					chainEvent.Update();
				}
			}
		}

		public void End()
		{
			foreach (IChainReactionEvent chainEvent in _events)
			{
				chainEvent.End();
			}
		}

		/// <summary>
		/// The group completes only when every member has completed. An empty group completes at
		/// once.
		/// </summary>
		public bool CheckComplete()
		{
			foreach (IChainReactionEvent chainEvent in _events)
			{
				if (!chainEvent.CheckComplete())
				{
					return false;
				}
			}

			return true;
		}
	}
}
