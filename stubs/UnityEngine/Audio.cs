// Stand-ins for Unity 4's AudioSource, AudioClip and ParticleSystem: they keep their state and play time, make no sound
// and show nothing.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string pName, int pLengthSamples, int pChannels, int pFrequency, bool p3D, bool pStream)
		{
			return new AudioClip { name = pName, frequency = pFrequency, length = pLengthSamples / (float)pFrequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		private float _start = float.NegativeInfinity;
		private float _offset;
		private bool _playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		// The play position in seconds, wrapped into the clip when it loops.
		public float time
		{
			get
			{
				if (!_playing || clip == null)
				{
					return _offset;
				}
				// Elapsed time here ignores pitch, while in Unity a higher or lower pitch makes
				// playback run faster or slower.
				float elapsed = _offset + Mathf.Max(0, Time.time - _start);
				return loop ? Mathf.Repeat(elapsed, clip.length) : Mathf.Min(elapsed, clip.length);
			}
			set
			{
				_offset = value;
				_start = Time.time;
			}
		}

		public int timeSamples
		{
			get { return (int)(time * clip.frequency); }
			set { time = value / (float)clip.frequency; }
		}

		public bool isPlaying
		{
			get { return _playing && (loop || clip == null || _offset + Time.time - _start < clip.length); }
		}

		public void Play()
		{
			PlayDelayed(0);
		}

		public void PlayDelayed(float pDelay)
		{
			_playing = true;
			_offset = 0;
			_start = Time.time + pDelay;
		}

		public void Stop()
		{
			_playing = false;
			_offset = 0;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration { get; } = 5f;
		/// <summary>
		/// time never moves on while playing in this stub, unlike Unity, where it follows playback.
		/// </summary>
		public float time { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
			time = 0;
		}
	}
}
