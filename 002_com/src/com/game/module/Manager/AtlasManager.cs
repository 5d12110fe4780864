/*
 * Keeps the UI atlases by name. An atlas comes in a "hold" bundle: a prefab whose children carry
 * the UIAtlas components, each named as its atlas (CommonIconHold holds CommonIcon and
 * CommonIcon_Gray). GetAtlas loads the bundle of a known atlas the first time it is asked for.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    public class AtlasManager : Singleton<AtlasManager>
    {
        private readonly Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        private static readonly Dictionary<string, string> holdUrls = new Dictionary<string, string>
        {
            { AtlasUrl.CommonIconNormal, AtlasUrl.CommonIconHold },
            { AtlasUrl.CommonIconGray, AtlasUrl.CommonIconHold },
            { AtlasUrl.TitleIconNormal, AtlasUrl.TitleIconHold },
            { AtlasUrl.TitleIconGray, AtlasUrl.TitleIconHold },
            { AtlasUrl.MonsterHeadIcon, AtlasUrl.MonsterHeadIconURL },
            { AtlasUrl.Experience, AtlasUrl.ExperienceURl },
            { "common", ClientUpdate.commonAssetFileName }
        };

        /// <summary>The atlas of that name, or null while none is loaded under it.</summary>
        public UIAtlas GetAtlas(string name)
        {
            UIAtlas atlas;
            string url;
            if (!atlases.TryGetValue(name, out atlas) && holdUrls.TryGetValue(name, out url))
            {
                Load(url, name, null, true, false);
                atlases.TryGetValue(name, out atlas);
                atlases[name] = atlas;
            }
            return atlas;
        }

        /// <summary>Loads a hold bundle and calls back with its atlas atlasName; isHold keeps the bundle.</summary>
        public void LoadAtlasHold(string url, string atlasName, LoadCallBack callback, bool isHold)
        {
            Load(url, atlasName, callback, isHold, true);
        }

        private void Load(string url, string atlasName, LoadCallBack callback, bool isHold, bool isAsync)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject hold)
            {
                if (hold != null)
                {
                    foreach (UIAtlas atlas in hold.GetComponentsInChildren<UIAtlas>(true))
                    {
                        atlases[atlas.gameObject.name] = atlas;
                    }
                }
                if (callback != null)
                {
                    UIAtlas found;
                    atlases.TryGetValue(atlasName, out found);
                    callback(found);
                }
            }, null, isHold, isAsync);
        }
    }
}
