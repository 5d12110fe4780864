/*
 * Loads a bust prefab, instantiates it inactive and caches the copy under the caller's key. Later
 * calls with that key get the same object at once, and a failed load caches nothing.
 */
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.NPCBust
{
    /// <summary>
    /// 剧情对话用的半身像：按 key 缓存加载好的对象；加载失败时回调 null。
    /// </summary>
    public class NPCBustMgr
    {
        public delegate void BustCreatedCallback(GameObject bust);

        public static readonly NPCBustMgr Instance = new NPCBustMgr();
        private readonly Dictionary<string, GameObject> busts = new Dictionary<string, GameObject>();

        public void GetBust(string url, BustCreatedCallback callback, string key)
        {
            GameObject bust;
            // The key alone decides a hit, whatever url is passed. A cached object that Unity has
            // destroyed compares equal to null and is loaded again.
            if (busts.TryGetValue(key, out bust) && bust != null)
            {
                callback(bust);
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab) {
                bust = prefab == null ? null : Object.Instantiate(prefab) as GameObject;
                if (bust != null)
                {
                    bust.SetActive(false);
                    busts[key] = bust;
                }
                callback(bust);
            });
        }
    }
}
