/*
 * Keeps the models that several displays copy. The foot arrow (the hero's pointer to a monster off
 * screen or to the guide's target) is an inactive template that takes the arrow model as its child
 * once that model's bundle is loaded.
 */
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.manager
{
    public class CommonModelAssetManager : Singleton<CommonModelAssetManager>
    {
        private GameObject footArrow;

        public GameObject GetFootArrowGameObject()
        {
            if (footArrow == null)
            {
                footArrow = new GameObject("FootArrow");
                footArrow.SetActive(false);
                Object.DontDestroyOnLoad(footArrow);
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("FootArrow"), delegate(GameObject model)
                {
                    if (model != null && footArrow != null)
                        footArrow.AddChild(model);
                });
            }
            return footArrow;
        }
    }
}
