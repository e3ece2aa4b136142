/*
 * GetElement finds a component by a child path below a component and logs an error when nothing
 * matches. The other helpers fetch or add a component and wrap a float into a range.
 */
using UnityEngine;

public static class ComponentExtensions
{
	// "" = the object itself, "A/B" = a path of direct children, "*/A/B" = A anywhere below, then its child B
	public static T GetElement<T>(this Component pComponent, string pPath) where T : Component
	{
		Transform current = pComponent.transform;

		if (pPath.Length > 0)
		{
			string[] names = pPath.Split('/');
			int start = 0;

			// A "*" must be followed by a name. FindBelow searches depth first and returns the
			// first match in child order.
			if (names[0] == "*")
			{
				current = FindBelow(current, names[1]);
				start = 2;
			}

			// The walk stops at the first missing name. current is then null, so the error below
			// is logged and null is returned.
			for (int i = start; i < names.Length && current != null; i++)
			{
				current = FindChild(current, names[i]);
			}
		}

		T element = current != null ? current.GetComponent<T>() : null;
		if (element == null)
		{
			Debug.LogError(pComponent.name + ": no " + typeof(T).Name + " at \"" + pPath + "\"");
		}

		return element;
	}

	private static Transform FindChild(Transform pParent, string pName)
	{
		for (int i = 0; i < pParent.childCount; i++)
		{
			if (pParent.GetChild(i).name == pName)
			{
				return pParent.GetChild(i);
			}
		}

		return null;
	}

	private static Transform FindBelow(Transform pParent, string pName)
	{
		for (int i = 0; i < pParent.childCount; i++)
		{
			Transform child = pParent.GetChild(i);
			if (child.name == pName)
			{
				return child;
			}

			Transform found = FindBelow(child, pName);
			if (found != null)
			{
				return found;
			}
		}

		return null;
	}

	public static T GetOrAddComponent<T>(this GameObject pObject) where T : Component
	{
		T component = pObject.GetComponent<T>();
		if (component == null)
		{
			component = pObject.AddComponent<T>();
		}

		return component;
	}

	/// <summary>
	/// Maps pValue into the range [pMin, pMax). For example, 7 in [0, 5) gives 2, and -1 gives 4.
	/// </summary>
	public static float Wrap(this float pValue, float pMin, float pMax)
	{
		return pMin + Mathf.Repeat(pValue - pMin, pMax - pMin);
	}
}
