/*
 * Runs one routine as a coroutine on its own object and destroys that object once the routine
 * ends, so each instance serves a single routine.
 */
using System.Collections;
using UnityEngine;

public class CoroutineInstance : MonoBehaviour
{
	public Coroutine ProcessWork(IEnumerator pRoutine)
	{
		return StartCoroutine(Work(pRoutine));
	}

	private IEnumerator Work(IEnumerator pRoutine)
	{
		yield return pRoutine;

		Destroy(gameObject);
	}
}
