// Stand-in for UnityEngine.GameObject (Unity 4): components, [RequireComponent], activation with Awake/OnEnable/OnDisable, layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroyOnLoad;
		private Transform _transform;

		/// <summary>
		/// Any int is kept here, while Unity's layers only run from 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public GameObject(string pName)
		{
			name = pName;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Lifecycle.Register(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool pValue)
		{
			_activeSelf = pValue;
			Lifecycle.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type pType)
		{
			foreach (RequireComponent require in pType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(pType);
			component._gameObject = this;
			_components.Add(component);
			Lifecycle.Refresh(this);
			return component;
		}

		public Component GetComponent(Type pType)
		{
			foreach (Component component in _components)
			{
				if (pType.IsInstanceOfType(component) && !component._destroyed)
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type pType)
		{
			return _components.FindAll(p => pType.IsInstanceOfType(p) && !p._destroyed).ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(found, pIncludeInactive);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		private void CollectInChildren<T>(List<T> pFound, bool pIncludeInactive) where T : Component
		{
			if (!pIncludeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component component in GetComponents(typeof(T)))
			{
				pFound.Add((T)component);
			}
			foreach (Transform child in _transform._children)
			{
				child.gameObject.CollectInChildren(pFound, pIncludeInactive);
			}
		}
	}
}
