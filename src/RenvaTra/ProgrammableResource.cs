/*
 * GetAll loads every asset of type T through Resources.LoadAll on each call, with no caching.
 * GetFirstAttribute walks that array in load order and returns the first asset the predicate
 * accepts, or the very first asset when no predicate is given, or null when nothing matches.
 */
using UnityEngine;
using RenvaTra.InCommon;

namespace RenvaTra.ProgrammableResource
{
	public abstract class PRScriptableObject : ScriptableObject
	{
		public abstract void OnGenerate(OperationResultHandler pHandler);
	}

	public static class PRDatabase
	{
		public static T GetFirstAttribute<T>() where T : PRScriptableObject
		{
			return GetFirstAttribute<T>(p => true);
		}

		public static T GetFirstAttribute<T>(System.Func<T, bool> pPredicate) where T : PRScriptableObject
		{
			foreach (T item in GetAll<T>())
			{
				if (pPredicate(item))
				{
					return item;
				}
			}

			return null;
		}

		public static T[] GetAll<T>() where T : PRScriptableObject
		{
			Object[] resources = Resources.LoadAll(string.Empty, typeof(T));
			T[] items = new T[resources.Length];

			for (int i = 0; i < resources.Length; i++)
			{
				items[i] = (T)resources[i];
			}

			return items;
		}
	}
}
