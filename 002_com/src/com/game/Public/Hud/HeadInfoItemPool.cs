/*
 * Reuses the objects of the floating head texts: a text that has run its time goes back to the
 * pool, hidden, and is taken again before a new one is made.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.Hud
{
    public class HeadInfoItemPool
    {
        public static HeadInfoItemPool Instance = new HeadInfoItemPool();

        private readonly Stack<Transform> _free = new Stack<Transform>();
        private GameObject _root;

        public Transform SpawnHeadInfoItem()
        {
            if (_root == null)
                _root = new GameObject("HeadInfoItems");
            Transform item = _free.Count > 0 ? _free.Pop() : NGUITools.AddChild(_root).transform;
            item.gameObject.SetActive(true);
            return item;
        }

        public void Despawn(Transform item)
        {
            item.gameObject.SetActive(false);
            _free.Push(item);
        }
    }
}
