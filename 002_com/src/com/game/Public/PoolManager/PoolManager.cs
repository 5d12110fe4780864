/*
 * Holds the global pool dictionary and creates on demand one "PoolParent" object, kept across
 * scene loads, to parent pooled objects. The utils only wrap GameObject activation calls.
 */
using UnityEngine;

namespace com.game.Public.PoolManager
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
		
		static GameObject _poolParent;
		public static Transform PoolParent
		{
			get
			{
				// Unity's == also returns true for a destroyed object, so the parent is recreated
				// if it was destroyed.
				if (_poolParent == null)
				{
					_poolParent = new GameObject("PoolParent");
					GameObject.DontDestroyOnLoad(_poolParent);
				}
				return _poolParent.transform;
			}
		}
	}

	public static class PoolManagerUtils
	{
		static internal void SetActive(GameObject obj, bool state)
		{
			obj.SetActive(state);
		}
		
		static internal bool activeInHierarchy(GameObject obj)
		{
			return obj.activeInHierarchy;
		}
	}


}
