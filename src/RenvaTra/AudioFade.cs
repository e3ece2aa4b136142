/*
 * Fades the volume of the object's AudioSource linearly from its current value to a target over a
 * set time, moving one frame per Update.
 */
using UnityEngine;

namespace RenvaTra.Audio
{
	public class AudioFade : MonoBehaviour
	{
		private AudioSource _source;
		private float _from;
		private float _to;
		private float _duration;
		private float _time;
		private bool _isFading;

		public void FadeTo(float pVolume, float pDuration)
		{
			_source = GetComponent<AudioSource>();
			// The fade starts from whatever the volume is now, so a new FadeTo continues smoothly
			// from a fade in progress.
			_from = _source.volume;
			_to = pVolume;
			_duration = pDuration;
			_time = 0;
			_isFading = true;
		}

		private void Update()
		{
			if (!_isFading)
			{
				return;
			}

			_time += Time.deltaTime;

			// A duration of 0 sets the target on the first frame. For a fade from 1 to 0 over 2
			// seconds, the volume after 0.5 seconds is 0.75.
			if (_time >= _duration)
			{
				_source.volume = _to;
				_isFading = false;
			}
			else
			{
				_source.volume = Mathf.Lerp(_from, _to, _time / _duration);
			}
		}
	}
}
