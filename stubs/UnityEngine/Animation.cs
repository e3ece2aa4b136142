// Stand-ins for Unity 4's animation types: Animation holds named blank clips (a length, no curves) — Play runs for the
// clip's length, then isPlaying is false; Sample has nothing to apply. Animator.SetTrigger starts the trigger's clip:
// once each of that clip's animation events is due, its method is sent to the behaviours on the Animator's object.
// The events are asset data (the host declares them through Engine), shared by the copies Instantiate makes.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		ClampForever = 8
	}

	public sealed class AnimationClip : Object
	{
		internal float _length;

		public float length
		{
			get { return _length; }
		}
	}

	public sealed class AnimationState
	{
		internal AnimationClip _clip;
		internal float _playStart = float.NegativeInfinity;

		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }

		public float length
		{
			get { return _clip.length; }
		}

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip pClip, string pName)
		{
			_states[pName] = new AnimationState { _clip = pClip };
		}

		public AnimationState this[string pName]
		{
			get
			{
				AnimationState state;
				return _states.TryGetValue(pName, out state) ? state : null;
			}
		}

		public AnimationClip GetClip(string pName)
		{
			AnimationState state = this[pName];
			return state != null ? state._clip : null;
		}

		public bool Play(string pName)
		{
			Stop();
			_states[pName]._playStart = Time.time;
			return true;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in _states.Values)
				{
					if (Time.time < state._playStart + state.length)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void Stop()
		{
			foreach (AnimationState state in _states.Values)
			{
				state._playStart = float.NegativeInfinity;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState state in _states.Values)
			{
				state.time = 0;
			}
		}

		public void Sample()
		{
		}
	}

	// The animator controller asset: the animation events of each trigger's clip, seconds into the clip.
	internal sealed class AnimatorController : Object
	{
		internal List<(string trigger, float time, string method)> _events = new List<(string, float, string)>();
	}

	public sealed class Animator : Behaviour
	{
		internal AnimatorController _controller = new AnimatorController();
		private List<(float time, string method)> _pending = new List<(float, string)>();

		public void SetTrigger(string pName)
		{
			_pending.Clear();
			foreach ((string trigger, float time, string method) in _controller._events)
			{
				if (trigger == pName)
				{
					_pending.Add((Time.time + time, method));
				}
			}
		}

		private void Update()
		{
			foreach ((float time, string method) due in _pending.ToArray())
			{
				if (Time.time >= due.time && _pending.Remove(due))
				{
					Lifecycle.SendToObject(gameObject, due.method);
				}
			}
		}
	}
}
