/*
 * Keeps a stack of inactive prefab copies in an asset so that components of type T can be reused.
 * CreatePool must run first, because it builds the stack that Fetch and ReturnToPool use, and it
 * fills that stack with size copies. exists tells whether CreatePool has run.
 */
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

namespace RenvaTra.ObjectPooling
{
	public abstract class ObjectPool<T> : PRScriptableObject where T : Component
	{
		public T prefab;
		public int size = 4;

		private Transform _parent;
		private Stack<T> _items;

		public bool exists
		{
			get { return _items != null; }
		}

		public void CreatePool(Transform pParent = null)
		{
			_parent = pParent;
			_items = new Stack<T>();

			for (int i = 0; i < size; i++)
			{
				ReturnToPool((T)Object.Instantiate(prefab));
			}
		}

		public T Fetch()
		{
			// An empty pool grows by one new instance rather than failing.
			T item = _items.Count > 0 ? _items.Pop() : (T)Object.Instantiate(prefab);
			item.gameObject.SetActive(true);

			return item;
		}

		public void ReturnToPool(T pItem)
		{
			pItem.gameObject.SetActive(false);
			pItem.transform.parent = _parent;

			if (_parent == null)
			{
				Object.DontDestroyOnLoad(pItem.gameObject);
			}

			_items.Push(pItem);
		}

		public override void OnGenerate(OperationResultHandler pHandler)
		{
		}
	}
}
