// Stand-in for UnityEngine.Object and ScriptableObject (Unity 4): names, Destroy at the end of the frame,
// Unity's rule that a destroyed object equals null, FindObjectOfType(s), Instantiate and DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name = string.Empty;
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private static bool IsNull(Object pObject)
		{
			return ReferenceEquals(pObject, null) || pObject._destroyed;
		}

		public static bool operator ==(Object pA, Object pB)
		{
			if (IsNull(pA) || IsNull(pB))
			{
				return IsNull(pA) && IsNull(pB);
			}
			return ReferenceEquals(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return this == (pOther as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Unity prints the full type name, as "Cube (UnityEngine.GameObject)"; this stub
			// prints only the short name, "Cube (GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object pObject)
		{
			Lifecycle.Destroy(pObject);
		}

		public static void DontDestroyOnLoad(Object pObject)
		{
			GameObject go = pObject as GameObject ?? (pObject as Component).gameObject;
			go.transform.root.gameObject._dontDestroyOnLoad = true;
		}

		public static Object[] FindObjectsOfType(Type pType)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Lifecycle.Objects())
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.GetComponents(pType));
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), p => (T)p);
		}

		public static Object FindObjectOfType(Type pType)
		{
			Object[] found = FindObjectsOfType(pType);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object Instantiate(Object pOriginal)
		{
			Component component = pOriginal as Component;
			// Unity can clone any Object, such as a Material or a ScriptableObject; here anything
			// that is neither a Component nor a GameObject fails this cast with an
			// InvalidCastException.
			GameObject source = component != null ? component.gameObject : (GameObject)pOriginal;
			Dictionary<Object, Object> map = Lifecycle.Clone(source);
			return map[pOriginal];
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type pType)
		{
			return (ScriptableObject)Activator.CreateInstance(pType);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
