/*
 * Runs a coroutine from non-MonoBehaviour code by creating a new GameObject that hosts a
 * CoroutineInstance on each call.
 */
using UnityEngine;
using System.Collections;

public class CoroutineHandler
{
	public static Coroutine StartCoroutine(IEnumerator pRoutine)
	{
		GameObject gameObject = new GameObject("CoroutineHandler");
		CoroutineInstance instance = (gameObject.AddComponent(typeof(CoroutineInstance)) as CoroutineInstance);

		return instance.ProcessWork(pRoutine);
	}
}
