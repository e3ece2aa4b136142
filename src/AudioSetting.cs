/*
 * An audio asset that plays one of its clips at random. It uses a single AudioSource, created on
 * the first Play and kept across scene loads, so each Play call restarts that one source.
 */
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

public class AudioSetting : PRScriptableObject
{
	public AudioClip[] Clips;

	private AudioSource _source;

	public AudioSource Play(float pDelay, float pVolume)
	{
		if (_source == null)
		{
			GameObject sourceObject = new GameObject(name);
			DontDestroyOnLoad(sourceObject);
			_source = sourceObject.AddComponent<AudioSource>();
		}

		// The int form of Random.Range excludes its maximum, so the index runs from 0 to Length-1.
		_source.clip = Clips[Random.Range(0, Clips.Length)];
		_source.volume = pVolume;
		_source.PlayDelayed(pDelay);

		return _source;
	}

	public override void OnGenerate(OperationResultHandler pHandler)
	{
	}
}
