// Stand-in for UnityEngine.AnimationCurve (Unity 4): keys of time/value, Linear, Evaluate (linear between keys, clamped outside).
namespace UnityEngine
{
	internal struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float pTime, float pValue)
		{
			time = pTime;
			value = pValue;
		}
	}

	public class AnimationCurve
	{
		private Keyframe[] _keys;

		internal AnimationCurve(params Keyframe[] pKeys)
		{
			_keys = pKeys;
		}

		public int length
		{
			get { return _keys.Length; }
		}

		public static AnimationCurve Linear(float pTimeStart, float pValueStart, float pTimeEnd, float pValueEnd)
		{
			return new AnimationCurve(new Keyframe(pTimeStart, pValueStart), new Keyframe(pTimeEnd, pValueEnd));
		}

		/// <summary>
		/// Straight lines between keys, unlike Unity's tangent-driven curves; curves made by Linear
		/// come out the same.
		/// </summary>
		public float Evaluate(float pTime)
		{
			if (_keys.Length == 0)
			{
				return 0f;
			}
			if (pTime <= _keys[0].time)
			{
				return _keys[0].value;
			}
			for (int i = 1; i < _keys.Length; i++)
			{
				if (pTime < _keys[i].time)
				{
					Keyframe from = _keys[i - 1];
					Keyframe to = _keys[i];
					return from.value + (to.value - from.value) * (pTime - from.time) / (to.time - from.time);
				}
			}
			return _keys[_keys.Length - 1].value;
		}
	}
}
