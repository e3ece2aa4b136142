// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity 4): the component lookups,
// Unity 4's shortcut properties (renderer, rigidbody, collider, collider2D, camera), enabled, coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken;
		internal bool _started;
		internal bool _enabledCalled;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return _gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false) where T : Component
		{
			return _gameObject.GetComponentsInChildren<T>(pIncludeInactive);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Lifecycle.Refresh(_gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			return Lifecycle.StartCoroutine(this, pRoutine);
		}
	}

	/// <summary>
	/// Unlike Unity's Coroutine, this one does not derive from YieldInstruction.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour _owner;
		internal System.Collections.Generic.Stack<IEnumerator> _stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object _waitFor;
		internal int _frame;
		internal bool _done;
	}
}
