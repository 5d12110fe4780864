/*
 * Answers LoadAsset with the main asset of a bundle (or the asset named fileName in it). One
 * AssetBundleLoader reads each url, however many callers wait for it. A url loaded with isCache
 * keeps its asset, so later loads are answered at once, until realReaseUrl; retainUrl and
 * releaseUrl count the users of such an asset, the last release freeing it.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.manager
{
    public class AssetManager : Singleton<AssetManager>
    {
        private readonly Dictionary<string, AssetBundleLoader> loaders = new Dictionary<string, AssetBundleLoader>();
        private readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private readonly Dictionary<string, int> users = new Dictionary<string, int>();
        private readonly HashSet<string> cached = new HashSet<string>();

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        public void LoadAsset<T>(string url, LoadAssetFinish<T> callback, string fileName = null, bool isCache = false, bool isAsync = true) where T : Object
        {
            Object asset;
            if (fileName == null && cache.TryGetValue(url, out asset))
            {
                if (callback != null)
                {
                    callback(asset as T);
                }
                return;
            }
            if (isCache)
            {
                cached.Add(url);
            }
            AssetBundleLoader loader;
            bool start = !loaders.TryGetValue(url, out loader);
            if (start)
            {
                loader = new AssetBundleLoader(url);
                loaders[url] = loader;
                loader.finish = OnLoaded;
            }
            loader.finish += delegate(AssetBundleLoader done)
            {
                if (callback == null)
                {
                    return;
                }
                if (done.assetBundle == null)
                {
                    callback(null);
                }
                else
                {
                    callback((fileName == null ? done.assetBundle.mainAsset : done.assetBundle.Load(fileName, typeof(T))) as T);
                }
            };
            if (start)
            {
                loader.Load(isAsync);
            }
        }

        private void OnLoaded(AssetBundleLoader loader)
        {
            loaders.Remove(loader.url);
            if (loader.assetBundle != null && cached.Contains(loader.url))
            {
                cache[loader.url] = loader.assetBundle.mainAsset;
            }
        }

        public GameObject TryGetCache(string url)
        {
            Object asset;
            cache.TryGetValue(url, out asset);
            return asset as GameObject;
        }

        public void retainUrl(string url)
        {
            int count;
            users.TryGetValue(url, out count);
            users[url] = count + 1;
        }

        public void releaseUrl(string url)
        {
            int count;
            if (users.TryGetValue(url, out count) && count > 1)
            {
                users[url] = count - 1;
            }
            else
            {
                realReaseUrl(url);
            }
        }

        /// <summary>Frees the cached asset of url, whoever still uses it.</summary>
        public void realReaseUrl(string url)
        {
            if (url == null) return;
            users.Remove(url);
            cached.Remove(url);
            cache.Remove(url);
        }
    }
}
