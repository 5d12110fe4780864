/*
 * Boots the app: on start it fixes screen and frame settings, picks the SDK channel, then either
 * runs the client update coroutine or goes straight to APP_Start. APP_Start reports a load step
 * and runs LoadMain, which reads a code asset bundle, trims its text asset's bytes, loads them as
 * an assembly and attaches its com.game.Main type as a component. StepLog sends each progress step
 * code at most once per process to a stats endpoint chosen by SDK channel. It needs This, set in
 * Start, to run its request coroutine. Static helpers sort the numeric SDK type into ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Plugins.SDKManager;
using UnityEngine;

namespace com.game.start
{
    //应用程序启动脚本，加载版本更新模块和下载资源
    public class AppStart : MonoBehaviour
    {
        /// <summary>
        /// Start sets this to 0 in the Unity editor, which selects the no-SDK channel.
        /// </summary>
        public static int RunMode = 1;//1=run,0=test
        /// <summary>
        /// Mode 2 routes Start through the client update coroutine; mode 1 makes LoadMain prefer an
        /// already loaded com.game.Main.
        /// </summary>
        public static int ResourceLoadMode = 2;//1=assetbundle,2=res目录,3=StreamingAssets
        public static string versionName = "1";

        public static readonly string codeLibFileName = "Code/Assembly-CSharp.assetbundle";
        /// <summary>
        /// Load step codes reported through StepLog; this class itself sends 8001 from SetSDKType
        /// and 8005 from APP_Start.
        /// </summary>
        public const ushort START_STEP_SET_SDKTYPE = 8001;
        public const ushort START_STEP_ASSET_UPDATE_START = 8002;
        public const ushort START_STEP_ASSSET_UPDATE_SERVERGET_START = 8003;
        public const ushort START_STEP_ASSET_UPDATE_SERVERGET_OVER = 8004;
        public const ushort START_STEP_ASSET_UPDATED = 8005;
        /// <summary>
        /// Used as a set of step codes already sent, with key and value both the step.
        /// </summary>
        private static Dictionary<int, int> logCache = new Dictionary<int, int>();
        public static Assembly MainAssembly;
        public static SDKManager iosSdkManager;
        public static AppStart This;

        /// <summary>
        /// SDK类型
        /// </summary>
        public static string SDKType;

        // Use this for initialization
        private void Start()
        {
            This = this;
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                //如果直接单机，无SetSDKType，可以连接指定的服务器
                RunMode = 0;
            }
            Screen.sleepTimeout = 0;
            Debug.Log(Application.persistentDataPath);
            Application.targetFrameRate = 30;
            // Only the editor path sets SDKType here; on Android the type is requested from the
            // Java activity. Until SetSDKType runs, StepLog sends nothing and the Is* checks throw
            // on the null value.
            if (RunMode == 0)
            {
                SetSDKType(Assets.Plugins.SDKManager.SDKChannelConstants.SDK_NOSDK);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                //Android
                using (AndroidJavaClass jc = new AndroidJavaClass("com.syribex.game.GameActivity"))
                {
                    jc.CallStatic("getSDKType");
                }
            }
            // Mode 2 runs the update coroutine and hands it APP_Start; other modes skip the update
            // and load code at once.
            if (ResourceLoadMode == 2)
            {
                //加载AssetBundle
                StartCoroutine(ClientUpdate.ClientStart(gameObject, APP_Start, false));
            }
            else
            {
                APP_Start();
            }
        }

        private void Update()
        {
            // Refreshes the download size display every frame through the UpdateView singleton.
            UpdateView.Instance.UpdateDownLoadSize();
        }

        /// <summary>
        /// 启动APP
        /// </summary>
        public void APP_Start()
        {
            // Reported before LoadMain starts, so the step is logged whether or not the code load
            // later succeeds.
            StepLog(null, START_STEP_ASSET_UPDATED);
            StartCoroutine(LoadMain());
        }

        /// <summary>
        /// 检查是否是TSZN版本
        /// </summary>
        /// <returns></returns>
        public static bool IsTSZN()
        {
            // int.Parse throws if SDKType is null or not numeric; e.g. "10050" gives true. The
            // four Is* ranges do not overlap, so at most one is true.
            int sdktype = int.Parse(SDKType);
            return sdktype >= 10001 && sdktype <= 10100;
        }

        /// <summary>
        /// 检查是否是天尊版本
        /// </summary>
        /// <returns></returns>
        public static bool IsTianzun()
        {
            int sdktype = int.Parse(SDKType);
            return sdktype >= 10101 && sdktype <= 10200;
        }

        /// <summary>
        /// 检查是否是天剑版本
        /// </summary>
        /// <returns></returns>
        public static bool IsTianjian()
        {
            int sdktype = int.Parse(SDKType);
            return sdktype >= 10301 && sdktype <= 10400;
        }

        /// <summary>
        /// 是否是地皇版本
        /// </summary>
        /// <returns></returns>
        public static bool IsDiHuang()
        {
            int sdktype = int.Parse(SDKType);
            return sdktype >= 10201 && sdktype <= 10300;
        }

        public IEnumerator LoadMain()
        {
            string codeAssetPath = ClientUpdate.GetLocalAssetBundlePath(codeLibFileName, false);
            WWW www = new WWW(codeAssetPath);
            // Suspends the coroutine until the WWW request finishes.
            yield return www;
            // On a load error only the request is disposed; no component is added.
            if (www.error != null)
            {
                www.Dispose();
                Debug.LogError("脚本文件加载错误");
            }
            else
            {
                AssetBundle bundle = www.assetBundle;
                TextAsset txt = (bundle.mainAsset) as TextAsset;
                Debug.Log("txt size:" + txt.bytes.Length);
                try
                {
                    byte[] realBytes1 = GetBytes(txt);

                    Assembly assembly = Assembly.Load(realBytes1);
                    MainAssembly = assembly;
                    Debug.Log("load main: assembly == null " + (assembly == null));
                    // GetType returns null if the loaded assembly has no such type.
                    Type type = assembly.GetType("com.game.Main");
                    // Mode 1 checks the first loaded assembly named Assembly-CSharp and, if it has
                    // com.game.Main, uses that type instead of the one just loaded; the loop stops
                    // at that first match either way.
                    if (ResourceLoadMode == 1)
                    {
                        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                        foreach (Assembly temp in assemblies)
                        {
                            if (temp.FullName.StartsWith("Assembly-CSharp,"))
                            {
                                Type type1 = temp.GetType("com.game.Main");
                                if (type1 != null)
                                {
                                    type = type1;
                                    Debug.Log("Use current Main Assembly.....");
                                }
                                break;
                            }
                        }
                    }
                    Component com = gameObject.AddComponent(type);
                    Debug.Log("gameObject.AddComponent(type) main == null " + (com == null));
                }
                catch (Exception e)
                {
                    Debug.LogError("Exception" + e);
                }
                finally
                {
                    // Unload(false) frees the bundle but keeps objects already loaded from it;
                    // this runs whether or not the load threw.
                    bundle.Unload(false);
                    www.Dispose();
                }
            }
        }

        /// <summary>
        /// 设置SDK类型
        /// </summary>
        /// <param name="value"></param>
        public void SetSDKType(string value)
        {
            SDKType = value;
            StepLog(null, START_STEP_SET_SDKTYPE);
            // Only the listed channel codes get an UpdateDataManager component.
            if (SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_OFFICIAL_IOS_TW
                || SDKType == "001005"
                || SDKType == "000004"
                || SDKType == "000005"
                || SDKType == "000006"
                || SDKType == "002005"
                || SDKType == "003001"
                || SDKType == "003002"
                || SDKType == "002008"
                || SDKType == "292001")
                gameObject.AddComponent(typeof(UpdateDataManager));
        }

        /// <summary>
        /// Stores the version name and, only on first run, derives a branch number from its second
        /// and third dot-separated parts.
        /// </summary>
        public void SetApkInfo(string value)
        {
            versionName = value;
            //记录当前分包里客户端绝对版本号
            if (!PlayerPrefs.HasKey("LocalBranchVersion"))
            {
                string[] str = versionName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                // e.g. "1.2.3" gives 2*10+3 = 23; a name with fewer than three parts makes the
                // index throw.
                int localBranchVersion = int.Parse(str[1]) * 10 + int.Parse(str[2]);
                PlayerPrefs.SetInt("LocalBranchVersion", localBranchVersion);

                Debug.LogWarning("init LocalBranchVersion:" + localBranchVersion);
            }
        }

        #region 内存中加载Dll
        public byte[] GetBytes(TextAsset text)
        {
            // Keeps the bytes between a 24-byte head and an 8-byte tail: a 1000-byte asset yields
            // 968 bytes, indices 24 to 991. Assets shorter than 32 bytes make the array size
            // negative and throw.
            byte[] data = new byte[text.bytes.Length - 32];
            Array.Copy(text.bytes, 24, data, 0, data.Length);
            return data;
        }
        #endregion

        public static void StepLog(string url, int step)
        {
            // Nothing is sent from the editor or iOS, or before SDKType is set; those calls are
            // not cached, so the same step can still be sent later.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return;
            }
            if (SDKType == null) return;
            //记录所有的状态
            if (logCache.ContainsKey(step))
            {
                return;
            }
            logCache.Add(step, step);
            // With no URL given, a listed set of channels uses one stats endpoint and every other
            // channel uses another.
            if(url==null){
                if (SDKType == SDKChannelConstants.SDK_NOSDK_FANTI
                    || SDKType == "000601"
                    || SDKType == "000602"
                    || SDKType == "000603"
                    || SDKType == "290601")
                {
                    url = "http://stats-tw.example:8001/load_step";
                }
                else
                {
                    url = "http://stats.example:8001/load_step";
                }
            }
            // The query carries the step, device identifier, channel, OS, device model and screen
            // size, each escaped; os_version is a fixed constant.
            url += "?cmd=set";
            url += "&step=" + step;
            url += "&imei=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
            url += "&platform=" + WWW.EscapeURL(SDKType);
            url += "&os=" + WWW.EscapeURL(SystemInfo.operatingSystem);
            url += "&os_version=2.3.4";
            url += "&device=" + WWW.EscapeURL(SystemInfo.deviceModel);
            url += "&screen=" + WWW.EscapeURL(Screen.width + "*" + Screen.height);
            // Needs This from Start; before that it is null.
            This.StartCoroutine(realStepLog(url));
        }

        static IEnumerator realStepLog(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("step日志错误：" + www.error);
            }
        }
    }

}
