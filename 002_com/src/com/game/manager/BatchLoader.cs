/*
 * Loads model prefabs and skin textures through AssetManager and reports completion only after
 * every requested asset has answered. Load counts callbacks for a batch of prefabs. LoadUnit
 * starts a model load and a texture load side by side, and each callback marks its own half as
 * done. Whichever callback finishes second calls ConnectModelAndMap, which copies the model unless
 * it came from the cache and then puts the texture on a skinned mesh through setModelTexture.
 * loadModelTexture reuses setModelTexture to reskin a model that already exists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.game.manager
{
    public class BatchLoader
    {
        public BatchLoader()
        {
        }

        /// <summary>
        /// The callback fires once, when the shared counter reaches urls.Count. An empty list never
        /// calls it, and any load that never answers holds it back.
        /// </summary>
        public static void Load(List<string> urls, BatchLoadCallback callback)
        {
            int loadedCount = 0;

            for (int i = 0; i < urls.Count; i++)
            {
                AssetManager.Instance.LoadAsset<GameObject>(urls[i], delegate (GameObject obj)
                {
                    loadedCount++;
                    if (loadedCount == urls.Count)
                    {
                        callback();
                    }
                });
            }
        }
        /// <summary>
        /// 加载模型和贴图.如果没有传入modelUrl或者mapUrl,可以将其置为null.
        /// </summary>
        public static void LoadUnit(string modelUrl, string mapUrl, LoadAssetFinish<GameObject> callback)
        {
            // A null URL counts as already loaded, so only the other asset is awaited. When both
            // URLs are null, no load starts and callback is never called.
            bool modelUrlLoaded = modelUrl == null;
            bool mapUrlLoaded = mapUrl == null;
            bool needInstantiate = true;
            GameObject model = null;
            Texture map = null;
            if (modelUrl != null)
            {
                // On a cache hit, the cached object itself is textured and returned without
                // Instantiate. The callback can fire right here if no texture was requested.
                GameObject mod = AssetManager.Instance.TryGetCache(modelUrl);
                if (mod != null)
                {
                    needInstantiate = false;
                    modelUrlLoaded = true;
                    model = mod;
                    if (mapUrlLoaded)
                    {
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                    }
                }
                else
                {
                    AssetManager.Instance.LoadAsset<GameObject>(modelUrl, delegate (GameObject obj)
                    {
                        modelUrlLoaded = true;
                        model = obj;
                        if (mapUrlLoaded)
                        {
                            callback(ConnectModelAndMap(model, map, needInstantiate));
                        }
                    });
                }
                
            }
            if (mapUrl != null)
            {
                AssetManager.Instance.LoadAsset<Object>(mapUrl, delegate (Object obj)
                {
                    mapUrlLoaded = true;
                    map = obj as Texture;
                    if (modelUrlLoaded)
                    {
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                    }
                });
            }
        }



        static GameObject ConnectModelAndMap(GameObject model, Texture map, bool needInstantiate = true)
        {
            if (model == null)
            {
                return null;
            }
            if (needInstantiate)
            {
                GameObject instance = Object.Instantiate(model) as GameObject;
                return setModelTexture(instance, map);
            }
            return setModelTexture(model, map);
        }

        static GameObject setModelTexture(GameObject modelInstance, Texture map)
        {
            // The model needs at least two children. The renderer is looked for on child 1 first,
            // then on child 0. With a null map or fewer children, the model is returned untouched.
            if (map != null && modelInstance.transform.childCount >= 2)
            {
                GameObject gb = modelInstance.transform.GetChild(1).gameObject; ;
                SkinnedMeshRenderer mr = gb.GetComponent<SkinnedMeshRenderer>();
                if (mr == null)
                {
                    mr = modelInstance.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
                }
                if (mr != null)
                {
                    mr.materials[0].SetTexture("_MainTex", map);
                }
            }
            return modelInstance;
        }


        /// <summary>
        /// 为模型加载皮肤贴图
        /// </summary>
        public static void loadModelTexture(GameObject model, string texUrl, LoadAssetFinish<Object> callback = null)
        {
            Texture map;
            // The callback receives the loaded object cast to Texture, which is null if the asset
            // is not a Texture; setModelTexture then leaves the model as it was.
            AssetManager.Instance.LoadAsset<Object>(texUrl, delegate (Object obj)
             {
                 map = obj as Texture;
                 setModelTexture(model, map);
                 if (callback != null)
                     callback(map);
             }
            );
        }

    }
}
