/*
 * Loads one asset bundle by its url (a path below the streaming assets, such as
 * "UI/Main/MainView.assetbundle"): from the persistent data folder when the update put a copy
 * there, else from the streaming assets, as ClientUpdate.GetLocalAssetBundlePath finds it. The
 * loading screens read progress; finish is called once the bundle or the error is there.
 */
using System.Collections;
using UnityEngine;

namespace com.game.manager
{
    public class AssetBundleLoader
    {
        public readonly string url;
        public AssetBundle assetBundle;
        public string error;
        public LoadAssetBundleFinish finish;
        private WWW www;

        public AssetBundleLoader(string url)
        {
            this.url = url;
        }

        public float progress
        {
            get { return www != null ? www.progress : 0f; }
        }

        /// <summary>Starts the loading; a synchronous load ends here when the file is at hand.</summary>
        public void Load(bool isAsync)
        {
            www = new WWW(ClientUpdate.GetLocalAssetBundlePath(url, false));
            if (!isAsync && www.isDone)
            {
                Done();
            }
            else
            {
                com.game.module.test.CoroutineManager.StartCoroutine(Wait(), true);
            }
        }

        private IEnumerator Wait()
        {
            yield return www;
            Done();
        }

        private void Done()
        {
            error = www.error;
            if (error == null)
            {
                assetBundle = www.assetBundle;
            }
            else
            {
                Debug.LogError("load " + url + ": " + error);
            }
            if (finish != null)
            {
                finish(this);
            }
        }
    }
}
