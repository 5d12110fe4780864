/*
 * The game's main script, which AppStart adds to its own GameObject once the code bundle is
 * loaded (the network part is in Main.Net.cs). Start picks the channel's SDK manager, loads the
 * action table and the config data, creates the modules' controls, closes the update screen and opens the login view.
 * Update hands the server's messages to their handlers, runs the open views and the map's transfer
 * points, uploads the captured errors and counts the frames per second.
 */
using System.Collections.Generic;
using Assets.Plugins.SDKManager;
using com.game.consts;
using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.core;
using com.game.start;
using UnityEngine;

namespace com.game
{
    public partial class Main : MonoBehaviour
    {
        private const string ERROR_LOG_URL = "http://stats.example:8001/error_log?cmd=set";
        private const string ACTIVITY_CLASS = "com.syribex.game.GameActivity";

        public static SDKManager MySDKManager;
        public static float FPS = 30f;
        /// <summary>Set when the config names packages to look for; the next frame looks.</summary>
        public static bool CheckProgressNextFrame;
        private int frameCount;
        private float fpsTime;

        /// <summary>The client's version, as the update check read it.</summary>
        public static string VersionStr
        {
            get { return ClientUpdate.localVersionStr; }
        }

        private void Awake()
        {
            AppNet.main = this;
        }

        private void Start()
        {
            MySDKManager = CreateSDKManager();
            MySDKManager.SDKInit(new SDKInitData(gameObject.name, "AnySDKCallBack"), delegate { });
            DZLog.Init();
            gameObject.AddComponent<com.game.Public.InitManager.InitManager>();
            AssetManager.Instance.LoadAsset<TextAsset>(ActionMgr.DATA_URL, delegate(TextAsset data) { ActionMgr.initActData(data.bytes); });
            AssetManager.Instance.LoadAsset<TextAsset>(BaseDataMgr.DATA_URL, delegate(TextAsset data)
            {
                BaseDataMgr.instance.Init(data.bytes);
                AppFacde.instance.Init();
                UpdateView.Instance.closeView();
                Singleton<LoginView>.Instance.OpenView();
            });
        }

        private void Update()
        {
            DispatchNet();
            ViewManager.Update();
            AppMap.Instance.Update();
            DZLog.UploadLog();
            if (CheckProgressNextFrame)
            {
                CheckProgressNextFrame = false;
                CheckPackages();
            }
            frameCount++;
            fpsTime += Time.deltaTime;
            if (fpsTime >= 1f)
            {
                FPS = frameCount / fpsTime;
                frameCount = 0;
                fpsTime = 0f;
            }
        }

        private SDKManager CreateSDKManager()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer && AppStart.iosSdkManager != null)
            {
                return AppStart.iosSdkManager;
            }
            if (Application.platform != RuntimePlatform.Android)
            {
                return SDKManager.InitSDKComponent(gameObject);
            }
            SDKManager manager;
            if (GameConst.IsEnglishVer())
            {
                manager = gameObject.AddComponent<EngAndroidSDKManager>();
            }
            else if (GameConst.IsFantiVer())
            {
                manager = gameObject.AddComponent<FantiAndroidSDKManager>();
            }
            else
            {
                manager = gameObject.AddComponent<AndroidSDKManager>();
            }
            SDKManager.instance = manager;
            manager.SetSDKType(AppStart.SDKType);
            return manager;
        }

        /// <summary>A package of the config's list found on the device is logged as an error, which DZLog uploads.</summary>
        private void CheckPackages()
        {
            List<string> installed = GetInstalledPackages();
            foreach (string name in GameConfig.CheckProgressStrings.Split(','))
            {
                if (installed.Contains(name.Trim()))
                {
                    Debug.LogError("forbidden package installed: " + name.Trim());
                }
            }
        }

        public List<string> GetInstalledPackages()
        {
            List<string> packages = new List<string>();
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass activity = new AndroidJavaClass(ACTIVITY_CLASS))
                {
                    string list = activity.CallStatic<string>("getInstalledPackages");
                    if (!string.IsNullOrEmpty(list))
                    {
                        packages.AddRange(list.Split(','));
                    }
                }
            }
            return packages;
        }

        /// <summary>The whole game's volume, 0 to 1; voice chat turns it down while recording.</summary>
        public void SetAudioVolume(float volume)
        {
            AudioListener.volume = volume;
        }

        /// <summary>Sends captured errors (a query string) to the log server.</summary>
        public void DoCommitErrorLog(string info)
        {
            new WWW(ERROR_LOG_URL + "&platform=" + WWW.EscapeURL(AppStart.SDKType) + info);
        }

        /// <summary>On the Tencent channel, hands the role's entry to the Tencent SDK.</summary>
        public void DoCommitTecentMidInfo()
        {
            if (GameConst.IsYingYongBao())
            {
                MySDKManager.extFunc("commitMidInfo");
            }
        }

        public void GoQQInvite(string url)
        {
            Application.OpenURL(url);
        }

        public void ShowTencentLoginView(string loginType)
        {
            MySDKManager.extFunc("showLoginView", loginType);
        }
    }
}
