// Stand-in for 2D Toolkit's tk2dUIItem: a touchable GUI item with OnDown / OnUp / OnClick events. SimulateClick is how
// the host taps it; a tap is ignored while the item, its object or the collider on its object is disabled.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	public void SimulateClick()
	{
		Collider2D area = GetComponent<Collider2D>();
		if (!enabled || !gameObject.activeInHierarchy || (area != null && !area.enabled))
		{
			return;
		}
		if (OnDown != null)
		{
			OnDown();
		}
		if (OnUp != null)
		{
			OnUp();
		}
		if (OnClick != null)
		{
			OnClick();
		}
	}
}
