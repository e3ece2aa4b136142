/*
 * Shows the child whose name matches ("Move", "ShortPass" or "LongPass", as made in Assets) and
 * hides every other child. ShowNone hides them all.
 */
using UnityEngine;

public class InteractionArrow : MonoBehaviour
{
	public void ShowNone()
	{
		Show(string.Empty);
	}

	public void ShowMove()
	{
		Show("Move");
	}

	public void ShowShortPass()
	{
		Show("ShortPass");
	}

	public void ShowLongPass()
	{
		Show("LongPass");
	}

	private void Show(string pName)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(child.name == pName);
		}
	}
}
