// Stand-in for the Unity 4 player loop: live objects, lifecycle messages sent by reflection to private methods
// (Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnPreRender, OnMouseDown, OnMouseUp), Destroy at the end of
// the frame, coroutines, Instantiate's copy of a hierarchy, and the scene loads that Application asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		private static List<GameObject> _objects = new List<GameObject>();
		private static List<Object> _destroyQueue = new List<Object>();
		private static List<Coroutine> _coroutines = new List<Coroutine>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static bool _building;
		internal static int _frame;

		internal static void Register(GameObject pObject)
		{
			_objects.Add(pObject);
		}

		internal static List<GameObject> Objects()
		{
			return new List<GameObject>(_objects);
		}

		internal static void Send(Component pComponent, string pMessage)
		{
			string key = pComponent.GetType().FullName + "." + pMessage;
			MethodInfo method;
			if (!_methods.TryGetValue(key, out method))
			{
				for (Type type = pComponent.GetType(); method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				{
					method = type.GetMethod(pMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				_methods[key] = method;
			}
			if (method != null && !pComponent._destroyed)
			{
				try
				{
					// A Start that returns IEnumerator only has its enumerator created and then
					// dropped here, so its body never runs, while Unity runs such a Start as a
					// coroutine.
					method.Invoke(pComponent, null);
				}
				catch (TargetInvocationException exception)
				{
					Debug.LogError(exception.InnerException);
				}
			}
		}

		// Sends Awake / OnEnable / OnDisable to the components of pObject and its children whose active state changed.
		internal static void Refresh(GameObject pObject)
		{
			if (_building || pObject._destroyed)
			{
				return;
			}
			bool active = pObject.activeInHierarchy;
			foreach (Component component in pObject._components.ToArray())
			{
				if (active && !component._awoken)
				{
					component._awoken = true;
					Send(component, "Awake");
				}
				Behaviour behaviour = component as Behaviour;
				bool enabled = active && (behaviour == null || behaviour._enabled);
				if (enabled && !component._enabledCalled)
				{
					component._enabledCalled = true;
					Send(component, "OnEnable");
				}
				else if (!enabled && component._enabledCalled)
				{
					component._enabledCalled = false;
					Send(component, "OnDisable");
				}
			}
			foreach (Transform child in pObject.transform._children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Destroy(Object pObject)
		{
			if (!ReferenceEquals(pObject, null) && !_destroyQueue.Contains(pObject))
			{
				_destroyQueue.Add(pObject);
			}
		}

		private static void DestroyNow(Object pObject)
		{
			// Neither branch sends OnDestroy, which Unity sends when it destroys a script or the
			// object holding it; only OnDisable goes out here.
			GameObject go = pObject as GameObject;
			if (go == null)
			{
				Component component = pObject as Component;
				if (component != null && component._enabledCalled)
				{
					component._enabledCalled = false;
					Send(component, "OnDisable");
				}
				pObject._destroyed = true;
				return;
			}
			if (go._destroyed)
			{
				return;
			}
			go._activeSelf = false;
			Refresh(go);
			if (go.transform._parent != null)
			{
				go.transform._parent._children.Remove(go.transform);
			}
			MarkDestroyed(go);
		}

		private static void MarkDestroyed(GameObject pObject)
		{
			pObject._destroyed = true;
			_objects.Remove(pObject);
			foreach (Component component in pObject._components)
			{
				component._destroyed = true;
			}
			foreach (Transform child in pObject.transform._children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			Coroutine coroutine = new Coroutine { _owner = pOwner };
			coroutine._stack.Push(pRoutine);
			_coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		private static void Advance(Coroutine pCoroutine)
		{
			pCoroutine._frame = _frame;
			pCoroutine._waitFor = null;
			while (pCoroutine._stack.Count > 0)
			{
				IEnumerator routine = pCoroutine._stack.Peek();
				if (!routine.MoveNext())
				{
					pCoroutine._stack.Pop();
					continue;
				}
				if (routine.Current is IEnumerator)
				{
					pCoroutine._stack.Push((IEnumerator)routine.Current);
					continue;
				}
				pCoroutine._waitFor = routine.Current;
				return;
			}
			pCoroutine._done = true;
		}

		private static bool IsWaiting(Coroutine pCoroutine)
		{
			Coroutine other = pCoroutine._waitFor as Coroutine;
			AsyncOperation operation = pCoroutine._waitFor as AsyncOperation;
			// Any other yielded value, WaitForSeconds included, holds the routine for just one
			// frame here, while Unity makes WaitForSeconds wait its given seconds.
			return pCoroutine._frame == _frame || (other != null && !other._done) || (operation != null && !operation.isDone);
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._owner == null || !coroutine._owner.gameObject.activeInHierarchy)
				{
					coroutine._done = true;
				}
				else if (!IsWaiting(coroutine))
				{
					Advance(coroutine);
				}
			}
			_coroutines.RemoveAll(p => p._done);
		}

		private static List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> found = new List<Behaviour>();
			foreach (GameObject go in _objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component component in go._components.ToArray())
					{
						Behaviour behaviour = component as Behaviour;
						if (behaviour != null && behaviour._enabled)
						{
							found.Add(behaviour);
						}
					}
				}
			}
			return found;
		}

		private static void SendToActive(string pMessage)
		{
			foreach (Behaviour behaviour in ActiveBehaviours())
			{
				if (behaviour._started && behaviour._enabledCalled)
				{
					Send(behaviour, pMessage);
				}
			}
		}

		// Sends pMessage to every script on the object that the mouse points at, through Camera.main.
		internal static GameObject SendToPointed(string pMessage, GameObject pTarget)
		{
			if (pTarget == null && Camera.main != null)
			{
				RaycastHit hit;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers))
				{
					pTarget = hit.collider.gameObject;
				}
			}
			if (pTarget != null)
			{
				SendToObject(pTarget, pMessage);
			}
			return pTarget;
		}

		// Sends pMessage to every script on pTarget.
		internal static void SendToObject(GameObject pTarget, string pMessage)
		{
			foreach (Component component in pTarget._components.ToArray())
			{
				Send(component, pMessage);
			}
		}

		internal static void Frame()
		{
			_frame++;
			foreach (Behaviour behaviour in ActiveBehaviours())
			{
				if (!behaviour._started && behaviour._enabledCalled)
				{
					behaviour._started = true;
					Send(behaviour, "Start");
				}
			}
			SendToActive("Update");
			RunCoroutines();
			SendToActive("LateUpdate");
			foreach (Camera camera in Object.FindObjectsOfType<Camera>())
			{
				foreach (Component component in camera.gameObject._components.ToArray())
				{
					Send(component, "OnPreRender");
				}
			}
			while (_destroyQueue.Count > 0)
			{
				Object target = _destroyQueue[0];
				_destroyQueue.RemoveAt(0);
				DestroyNow(target);
			}
			Application.UpdateLoads();
		}

		// Runs a scene builder the way Unity loads a scene: Awake and OnEnable once every object of the scene is there.
		internal static void Load(Action pBuild, bool pAdditive)
		{
			if (!pAdditive)
			{
				foreach (GameObject go in _objects.ToArray())
				{
					if (go.transform.parent == null && !go._dontDestroyOnLoad)
					{
						DestroyNow(go);
					}
				}
			}
			int first = _objects.Count;
			_building = true;
			pBuild();
			_building = false;
			foreach (GameObject go in _objects.GetRange(first, _objects.Count - first))
			{
				if (go.transform.parent == null)
				{
					Refresh(go);
				}
			}
		}

		// Instantiate: copies the hierarchy, its components and their serialized fields, pointing references
		// inside the hierarchy at the copies; returns the map from each original to its copy.
		internal static Dictionary<Object, Object> Clone(GameObject pSource)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			_building = true;
			GameObject copy = CloneObject(pSource, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			_building = false;
			copy.name = pSource.name + "(Clone)";
			Refresh(copy);
			return map;
		}

		private static GameObject CloneObject(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
		{
			GameObject copy = new GameObject(pSource.name);
			copy._activeSelf = pSource._activeSelf;
			copy.layer = pSource.layer;
			copy.transform._parent = pParent;
			if (pParent != null)
			{
				pParent._children.Add(copy.transform);
			}
			copy.transform.localPosition = pSource.transform.localPosition;
			copy.transform.localRotation = pSource.transform.localRotation;
			copy.transform.localScale = pSource.transform.localScale;
			pMap[pSource] = copy;
			pMap[pSource.transform] = copy.transform;
			foreach (Component component in pSource._components)
			{
				if (!(component is Transform))
				{
					Component clone = (Component)Activator.CreateInstance(component.GetType());
					clone._gameObject = copy;
					copy._components.Add(clone);
					pMap[component] = clone;
				}
			}
			foreach (Transform child in pSource.transform._children)
			{
				CloneObject(child.gameObject, copy.transform, pMap);
			}
			return copy;
		}

		private static void CopyFields(Object pSource, Object pCopy, Dictionary<Object, Object> pMap)
		{
			for (Type type = pSource.GetType(); type != typeof(Component); type = type.BaseType)
			{
				bool native = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!native && (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false) || field.IsInitOnly))
					{
						continue;
					}
					object value = field.GetValue(pSource);
					Object reference = value as Object;
					if (reference != null && pMap.ContainsKey(reference))
					{
						field.SetValue(pCopy, pMap[reference]);
					}
					else if (value == null || reference != null || value is string || field.FieldType.IsValueType || !native)
					{
						field.SetValue(pCopy, value);
					}
				}
			}
		}
	}
}
