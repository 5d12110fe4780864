/*
 * Runs the startup resource update as a Unity coroutine. ClientStart reads the downloaded and
 * packaged version files and loads the font, common atlas, language and update-view bundles. It
 * then fetches the server's update XML to learn whether a new package or newer asset files exist.
 * Local files are resolved by GetLocalAssetBundlePath, which prefers the persistent data folder
 * over streaming assets, so downloaded files shadow packaged ones. New files are collected from
 * the XML version nodes into downLoadList and currentAssetFiles, downloaded, checked for size and
 * MD5, written with CreateFile, and the new version is saved to LocalVersion.txt. OnButtonClick
 * shares netWorkState with the coroutine, while updateFinish and the call callback signal
 * completion.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using com.game.manager;
using com.game.start;
using com.game.module;

public class ClientUpdate
{
    /// <summary>
    /// Drives both the coroutine's waits and the button handler. Net_Disabled loops until a network
    /// is reachable, CanDown holds downloads until the user confirms, Down_OK lets them run, and
    /// Client_Update makes the button open the package URL.
    /// </summary>
    private enum NetWorkState
    {
        Client_Update = 0,//需要更新客户端
        Net_Disabled,       //网络未连接
        CanDown,            //可以下载
        Down_OK,            //下载完成
    }

	/// <summary>
	/// Captured when the class is first used; every downloaded file, LocalVersion.txt and the
	/// folder wipe in ClientStart work under this path.
	/// </summary>
	internal static string persistentDataPath = Application.persistentDataPath;
	
	/// <summary>
	/// Base URL for downloaded files. It is replaced by the second non-empty line of info.txt when
	/// that file loads, and UpdateURL returns it outside test mode.
	/// </summary>
	public static string domain = "http://cdn.example/android";
	
	public static readonly string fontAssetFileName = "UI/Font/SimHei.assetbundle";
    public static readonly string commonAssetFileName = "UI/Common/common.assetbundle";
	public static readonly string language = "Xml/zh.assetbundle";
	public static readonly string fileExtension = ".assetbundle";
	/// <summary>
	/// Keyed by file name and holding the same entries as downLoadList, so a file listed by several
	/// version nodes is queued once, with the md5 and size of the latest node that lists it.
	/// </summary>
	private static Dictionary<string,AssetFileDes> currentAssetFiles = new Dictionary<string, AssetFileDes>();

	//所有需下载文件的描述集合
	public static List<AssetFileDes> downLoadList = new List<AssetFileDes>();
	
	//是否完成初始化
	public static bool updateInit = false;
	//是否更新完毕
	public static bool updateFinish = false;
    //网络状态
    private static NetWorkState netWorkState = NetWorkState.Net_Disabled;

     public static string localVersionStr = string.Empty; //本地资源的版本号字符串
     public static string announceUrl = string.Empty; //公告页面
	 
	#region public properties
	
	/// <summary>
	/// Used directly as a WWW URL prefix for files shipped inside the package.
	/// </summary>
	public static string dataPathURL
    {
        get
        {
            return Application.streamingAssetsPath + "/";
        }
    }
	
    private static string FilePersistentDataPath
    {
        get
        {
            return "file://" + persistentDataPath + "/";
        }
    }

	public static int totalSize
	{
		get;
		private set;
	}
	
	public static int downedSize
	{
		get;
		private set;
	}

    public static string urlSubDir
    {
        get;
        private set;
    }

	#endregion

    public static IEnumerator ClientStart(GameObject gameObject,UpdateFinish call,bool init = false)
    {
        // Defers all work by one frame after the coroutine is started.
        yield return 0;
        AppStart.StepLog(null, 8002);
        // Both collections are cleared so a repeated call rebuilds the download list from scratch.
        currentAssetFiles.Clear();
        downLoadList.Clear();

	    Debug.Log("currentSavePath:" + persistentDataPath);
    	Debug.Log("currentStreamPath:" + Application.streamingAssetsPath);
    
        Application.runInBackground = true;
        // With init false, the host object survives scene loads and receives the UIRoot prefab.
        // With init true, the UI root must already be under gameObject, because the Find below
        // needs it.
        if (init == false)
        {
            GameObject.DontDestroyOnLoad(gameObject);

            //UI root init
            addChild(gameObject, Resources.Load<GameObject>("zh_CN/prefab/ui/UIRoot"), -30);
	    }
        ViewTree.go = gameObject.transform.Find("uiroot(Clone)/viewtree").gameObject;
        updateInit = true;

        //获取服务器的地址
        string infoPath = GetLocalAssetBundlePath("info.txt", false);
        if (!string.IsNullOrEmpty(infoPath))
        {
            WWW infoAsset = new WWW(infoPath);
            yield return infoAsset;
            if (infoAsset.error != null)
            {
                Debug.LogError("获取本地版本文件失败");
                infoAsset.Dispose();
            }
            else
            {
                // Only the second non-empty line is used. For example, the lines "x" and " host "
                // set domain to "host".
                string[] all = infoAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (all.Length >= 2)
                {
                    domain = all[1].Trim();
                }
                infoAsset.Dispose();
            }
        }

        string localAssetVersion = string.Empty;
        string localApkVersion = string.Empty;

    #region//读取本地（包体或者更新后）版本号文件。
        // With forceLocal true, LocalVersion.txt counts only if a finished update wrote it to the
        // persistent folder. Otherwise Version.txt is tried, from the persistent folder if
        // present, else from streaming assets.
        string saveVersionPath = GetLocalAssetBundlePath("LocalVersion.txt",true);
		if(saveVersionPath != string.Empty)
		{
			WWW versionAsset = new WWW(saveVersionPath);
			yield return versionAsset;
			if(versionAsset.error != null)
			{
				Debug.LogError("获取本地版本文件失败");
                versionAsset.Dispose();
			}
			else
			{
				string[] vers = getLocalVersionString(versionAsset.text);
				if(vers.Length == 2)
				{
                    localApkVersion = vers[0].Trim();
					localAssetVersion = vers[1].Trim();
				}
                versionAsset.Dispose();
			}
		}
        else
        {
            string localVersionPath = GetLocalAssetBundlePath("Version.txt", false);
            if (localVersionPath != string.Empty)
            {
                WWW versionAsset = new WWW(localVersionPath);
                yield return versionAsset;
                if (versionAsset.error != null)
                {
                    Debug.LogError("获取本地版本文件失败");
                    Debug.LogError("error : " + versionAsset.error);
                    versionAsset.Dispose();
                }
                else
                {
                    string[] vers = getLocalVersionString(versionAsset.text);
                    if (vers.Length == 2)
                    {
                        localApkVersion = vers[0].Trim();
                        localAssetVersion = vers[1].Trim();
                    }
                    versionAsset.Dispose();
                }
            }
        }
    #endregion
        //获取资源目录StreamingAsset下的版本号。
		string streamingVersionPath = dataPathURL + "Version.txt";
        string streamingApkVersion = string.Empty;
        string streamingAssetVersion = string.Empty;
        {
            // The packaged Version.txt is always read from streaming assets. Its apk version
            // replaces the local one, and its asset version fills in when no local asset version
            // was found.
            WWW request = new WWW(streamingVersionPath);
            yield return request;
            if (request.error != null)
            {
                Debug.LogError("获取APK的版本文件失败");
                Debug.LogError("error : " + request.error);
            }
            else
            {
                string[] vers = getLocalVersionString(request.text);
                if (vers.Length == 2)
                {
                    streamingApkVersion = vers[0];
                    streamingAssetVersion = vers[1];
                    Debug.LogWarning("apk Versiontxt: " + streamingApkVersion + "," + streamingAssetVersion);
                    if (localAssetVersion == string.Empty)
                    {
                        localAssetVersion = streamingAssetVersion;
                    }
                    localApkVersion = streamingApkVersion.Trim();
                }
                // A higher packaged asset version means a newer package was installed. Every
                // downloaded file and folder, LocalVersion.txt included, is deleted so the
                // packaged files are used again. For example, packaged 30 against local 25 wipes
                // the folder and makes local 30, while packaged 25 against local 28 keeps the
                // downloads.
                if (Convert.ToUInt32(streamingAssetVersion) > Convert.ToUInt32(localAssetVersion))
                {
                    //删除更新目录的资源。
                    DirectoryInfo storeDir = new DirectoryInfo(ClientUpdate.persistentDataPath + "/");
                    if (storeDir.Exists)
                    {
                        float time1 = Time.time;
                        foreach (DirectoryInfo dir in storeDir.GetDirectories())
                        {
                            dir.Delete(true);
                        }
                        foreach (FileInfo file in storeDir.GetFiles())
                        {
                            file.Delete();
                        }
                        Debug.Log("delete file Time:" + (Time.time - time1));
                    }

                    localAssetVersion = streamingAssetVersion;
                }

            }
        }

        //获取本地版本字体文件
        string fontPath = ClientUpdate.GetLocalAssetBundlePath(ClientUpdate.fontAssetFileName, false);
        // The font, common atlas and language bundles are required; a load error for any of them
        // ends the coroutine without invoking call.
        WWW fontAsset = new WWW(fontPath);
        Debug.Log("获取本地字体文件");
        yield return fontAsset;
        if (fontAsset.error != null)
        {
            Debug.LogError("获取本地字体文件失败：" + fontAsset.error +"\n" + fontPath);
            fontAsset.Dispose();
            yield break;
        };
        // The font and common bundles stay loaded and are handed to the view below.
        AssetBundle fontAssetBundle = fontAsset.assetBundle;
        
        //获取本地common图集
        string commonPath = ClientUpdate.GetLocalAssetBundlePath(commonAssetFileName, false);
        WWW commonAsset = new WWW(commonPath);
        yield return commonAsset;
		if(commonAsset.error != null)
		{
			Debug.LogError("获取本地common图集失败:" + commonAsset.error + "\n" + commonPath);
			commonAsset.Dispose();
			yield break;
		};

        AssetBundle commonAssetBundle = commonAsset.assetBundle;

        //装载国际化文件
        string languagePath = ClientUpdate.GetLocalAssetBundlePath(ClientUpdate.language, false);
        WWW languageAsset = new WWW(languagePath);
        yield return languageAsset;
        if (languageAsset.error != null)
        {
            Debug.LogError("获取语言文件失败:" + languageAsset.error + "\n" + languagePath);
            languageAsset.Dispose();
            yield break;
        };
        // The language bundle is only needed for its text, so it is fully unloaded once
        // LanguageManager has it.
        TextAsset words = languageAsset.assetBundle.mainAsset as TextAsset;
        LanguageManager.SetUp(words.text);
        words = null;
        languageAsset.assetBundle.Unload(true);
        languageAsset.Dispose();

        UpdateView view = UpdateView.Instance;
        //构建新的loadView
        string updateViewPath = ClientUpdate.GetLocalAssetBundlePath(view.url, false);
        WWW updateView = new WWW(updateViewPath);
        yield return updateView;
        // The placeholder logo is destroyed before the error check, so it is gone even when the
        // update view fails to load.
        GameObject logo = gameObject.transform.Find("uiroot(Clone)/viewtree/Logo").gameObject;
        GameObject.DestroyImmediate(logo);

        if(updateView.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            updateView.Dispose();
            yield break;
        };

        view.openView(updateView.assetBundle.mainAsset as GameObject);
        //将UpdateView加载到UIRoot上
        view.obj.transform.parent = ViewTree.go.transform;
        view.obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        view.obj.transform.localRotation = Quaternion.identity;
        view.obj.transform.localScale = Vector3.one;
        
        // Unload(false) releases the bundle's file data while the instantiated view keeps the
        // objects already loaded from it.
        updateView.assetBundle.Unload(false);
        //获取当前版本号
        view.setCurrentVersion("v" + localApkVersion + "." + localAssetVersion);
        view.setResource(fontAssetBundle, commonAssetBundle);
        yield return 0;
        fontAsset.Dispose();
        view.button.GetComponent<Button>().onClick += OnButtonClick;

        // Polls reachability and shows the network-failure text until some network is available;
        // each pass yields before checking again.
        while (netWorkState == NetWorkState.Net_Disabled)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                view.SetInfo(LanguageManager.GetWord("UpdateView.NetFail"));
                yield return 5;
            }
            else
            {
                netWorkState = NetWorkState.CanDown;
            }
        }
        //如果是移动数据网络那么提示是否继续下载。
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            netWorkState = NetWorkState.CanDown;
            view.SetInfo(LanguageManager.GetWord("UpdateView.NetTip"));
        }
        else
        {
            netWorkState = NetWorkState.Down_OK;
        }
        
        
        AppStart.StepLog(null, 8003);

        //获取服务器端的版本号 通过url获取的一定是最新的
        string serverVersionPath = UpdateURL + "/update_" + AppStart.SDKType + ".xml?random=" + UnityEngine.Random.Range(1, int.MaxValue);
        Debug.Log("serverVersionPath:" + serverVersionPath);
        WWW serverversionAsset = new WWW(serverVersionPath);
        string serverApkVersion = string.Empty;
        string serverAssetVersion = string.Empty;
        float currentTime = Time.time;
        //重试次数
        int tryIndex = 0;
        int tryMax = 3;
        bool isSuccess = true;
        // The request is restarted after each 5 seconds of Time.time without completion, and the
        // third timeout gives up. So the request starts at most three times and fails after about
        // 15 seconds.
        while(true)
        {
            if (Time.time - currentTime > 5)
            {
                tryIndex++;
                if (tryIndex >= tryMax)
                {
                    isSuccess = false;
                    break;
                }
                serverversionAsset.Dispose();
                serverversionAsset = new WWW(serverVersionPath);
                currentTime = Time.time;
            }
            if (serverversionAsset.isDone)
            {
                break;
            }
            else
            {
                yield return 0;
            }
        }
        // When the server is unreachable or returns an error, the flow still finishes:
        // updateFinish is set and call is invoked, so the game continues with local resources.
        if (!isSuccess || serverversionAsset.error != null)
        {
            Debug.LogError("服务器访问失败 " + serverVersionPath);
            serverversionAsset.Dispose();
            view.setLatestVersion(String.Empty);
            view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
            updateFinish = true;
            if (call != null)
            {
                call();
            }
	        yield break;
        };

        AppStart.StepLog(null, 8004);

        XMLNode root;
        {
            // A missing XML or a missing or short assetVersion ends the coroutine here, with
            // neither updateFinish set nor call invoked.
            string[] vers = getVersionString(serverversionAsset.text, out root);
            if (vers != null && vers.Length == 2)
            {
                serverApkVersion = vers[0];
                serverAssetVersion = vers[1];
            }
            else
            {
                view.setLatestVersion(String.Empty);
                view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
                serverversionAsset.Dispose();
                yield break;
            }
        }
        
        Debug.Log("构建版本: " + serverApkVersion + "." + serverAssetVersion);
        view.setLatestVersion("构建版本: " + serverApkVersion + "." + serverAssetVersion);
        
        serverversionAsset.Dispose();
        // The logged CompareTo result compares strings; the decision below converts both versions
        // to numbers.
        Debug.Log("streamingApkVersion: " + streamingApkVersion + ", compare value = " + (serverApkVersion.CompareTo(streamingApkVersion) > 0));

        #region 自身安装的APK版本号比较（Apk从GooglePlay下载的除外）
        // In load mode 2, a higher server apk version stops the asset update. pkg_url becomes the
        // button's target, and state Client_Update makes OnButtonClick open it; call is not
        // invoked.
        if (Convert.ToUInt32(serverApkVersion) > Convert.ToUInt32(streamingApkVersion) && AppStart.ResourceLoadMode == 2)
        {    
            //弹出APK版本不匹配提示(强制下载更新)
            Debug.Log("Enter update process..");
            object temp;
            temp = root.GetNode("root>0")["@assetVersion"];
            temp = root.GetNode("root>0")["@pkg_url"];

            view.SetNewApkVersion();

            temp = root.GetNode("root>0")["@pkg_url"];
            _openUrl = temp.ToString();
           netWorkState = NetWorkState.Client_Update;
           view.button.SetActive(true);

           serverversionAsset.Dispose();
           yield break;
        }

        #endregion

        //解出当前资源版本对应的值
        int intServerAssetVersion = int.Parse(serverAssetVersion);
        //解出本地资源版本对应的值
        int intLocalAssetVersion = int.Parse(localAssetVersion);

        // When UpdateDataManager exists, it receives the local apk version, and the coroutine
        // yields until CheckUpdating reports false before asset versions are compared.
        UpdateDataManager updateManager = UpdateDataManager.Instance;
        if (updateManager != null)
        {
            updateManager.LocalApkVersion = localApkVersion;
            updateManager.CheckUpdate();
            Debug.LogWarning("apk updateManager result1:" + updateManager.LocalApkVersion);
            while (updateManager.CheckUpdating())
            {
                yield return 0;
            }
            Debug.LogWarning("apk updateManager result2:");
        }

        #region 比较服务器端的版本和本地版本，如果需要资源更新
        // Files are downloaded only when the server asset version is numerically higher and load
        // mode is 2; otherwise the flow skips to completion.
        int versionCompare = intServerAssetVersion.CompareTo(intLocalAssetVersion);
        if (versionCompare > 0 && AppStart.ResourceLoadMode == 2)
        {
            //2 获取窗口来显示下载进度
            //3准备开始文件的下载
            //4 文件下载完毕，写入版本号文件

            object temp;
            // The dir attribute names the server subfolder the files come from, defaulting to "a".
            temp = root.GetNode("root>0")["@dir"];
            if (temp == null)
            {
                urlSubDir = "a";
            }
            else
            {
                urlSubDir = temp as string;
            }

            XMLNodeList nodes = root.GetNodeList("root>0>version");

            // Nodes at or below updateIndex are skipped, and the int.MaxValue start means nothing
            // is collected until a node matches. For example, with local version 25 and node ids
            // v1.24, v1.25, v1.26, index 1 returns 1 and only the v1.26 items are collected. With
            // ids v1.24, v1.27, v1.28, index 1 returns 2, updateIndex becomes 0, and both newer
            // nodes are collected.
            int updateIndex = int.MaxValue;
            bool updateIndexChecked = false;

            // The value is -1 when nothing is stored, which turns off the branch comparison in
            // CheckUpdateVersion.
            int localBranchVer = PlayerPrefs.GetInt("LocalBranchVersion", -1);

            for (int i = 0; i < nodes.Count; ++i)
            {
                XMLNode node = nodes[i] as XMLNode;
                if (!updateIndexChecked)
                {
                    // Only the first matching node sets updateIndex. The call may raise
                    // localBranchVer, which is saved only after a complete download.
                    int res = CheckUpdateVersion(node["@id"].ToString(), localAssetVersion,ref localBranchVer);
                    if (res == 1)
                    {
                        //当前版本与更新列表中版本相同，需要更新后续文件。
                        updateIndex = i;
                        updateIndexChecked = true;
                    }
                    else if (res == 2)
                    {
                        //当前版本小于更新列表中版本，需要更改更新文件引索，更新前列表的文件。
                        updateIndex = i - 1;
                        updateIndexChecked = true;
                    }
                }
                if (i <= updateIndex)
                {
                    continue;
                }
                XMLNodeList items = node.GetNodeList("item");

                if (items != null)
                {
                    for (int j = 0; j < items.Count; ++j)
                    {
                        XMLNode item = items[j] as XMLNode;
                        // A new name with a non-empty md5 and a non-zero size is added to both
                        // collections, and its size is added to totalSize.
                        AssetFileDes fileDes = new AssetFileDes(item["@name"] as string, item["@md5"] as string, int.Parse(item["@size"] as string));
                        //只有大小大于0才添加到当前任务列表
                        //没有下载过
                        if (!currentAssetFiles.ContainsKey(fileDes.fileName) && fileDes.md5 != string.Empty && fileDes.length != 0)
                        {
                            //增加下载列表
                            downLoadList.Add(fileDes);
                            //记录总文件大小
                            totalSize += fileDes.length;
                            //将添加进行下载的文件压入任务队列
                            currentAssetFiles.Add(fileDes.fileName, fileDes);
                        }
                        else
                        {
                            //如果文件MD5为空，或者大小为0，那么就删除
                            if (fileDes.md5 == string.Empty || fileDes.length == 0)
                            {
                                // An empty md5 or zero size in a later node removes an earlier
                                // entry for that name. For example, a 100-byte file listed before
                                // lowers totalSize by 100 and is not downloaded.
                                if (currentAssetFiles.ContainsKey(fileDes.fileName))
                                {
                                    AssetFileDes temp2 = currentAssetFiles[fileDes.fileName];
                                    totalSize -= temp2.length;
                                    currentAssetFiles.Remove(fileDes.fileName);
                                    downLoadList.Remove(temp2);
                                }
                                continue;
                            }
                            //重复压入文件描述
                            if (currentAssetFiles.ContainsKey(fileDes.fileName))
                            {
                                // For a repeated name, the entry held in currentAssetFiles takes
                                // the later md5 and size, and totalSize changes by the difference;
                                // 100 then 120 leaves it 20 higher.
                                AssetFileDes temp2 = currentAssetFiles[fileDes.fileName];
                                totalSize -= temp2.length;
                                temp2.length = fileDes.length;
                                temp2.md5 = fileDes.md5;
                                totalSize += temp2.length;
                                continue;
                            }
                        }//else
                        
                    }//for j

                }//if
            }//for i

            //当前数量大于0
            if (downLoadList.Count > 0)
            {
                // When files are pending on mobile data, the button is shown and downloading waits
                // until the user confirms.
                view.setSize(totalSize);
                if (netWorkState == NetWorkState.CanDown)
                {
                    view.button.SetActive(true);
                }
                while (netWorkState == NetWorkState.CanDown)
                {
                    yield return 5;
                }
            }

            //开始下载文件
            foreach (AssetFileDes file in downLoadList)
            {
                // Files come from domain even when UpdateURL points at the test host.
                WWW download = new WWW(domain + "/" + urlSubDir + "/" + file.fileName);
                
                view.SetDownLoading(download, file.length);

                yield return download;

                if (download.error != null)
                {
                    Debug.LogError(string.Concat("文件访问失败:", download.url));
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                // Each file must match both the listed size and the lowercase hex MD5. Any
                // mismatch or write failure ends the coroutine before LocalVersion.txt is written,
                // so the next start compares against the same local version and lists these files
                // again.
                if (download.size != file.length)
                {
                    Debug.LogError(string.Concat("文件更新大小失败:", download.url));
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                if (GetFileMD5(download.bytes) != file.md5)
                {
                    Debug.LogError(string.Concat("文件MD5校验失败:", download.url));
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }

                //存储下载的文件
                if (!CreateFile(persistentDataPath, file.fileName, download.bytes))
                {
                    Debug.LogError("存储下载的资源文件失败，请检查客户端空间:" + file.fileName);
                    view.SetDownLoading(null, 0);
                    download.assetBundle.Unload(true);
                    download.Dispose();
                    yield break;
                }
                Debug.Log("已下载" + download.url + " length:" + file.length);
                view.SetDownLoading(null, 0);
                download.Dispose();
            }

            //更新本地的版本文件为最新版本
            if (!SaveVersionInfo(serverAssetVersion, localApkVersion, persistentDataPath, "LocalVersion.txt"))
            {
                Debug.LogError("存储当前版本失败:Version.txt");
                yield break;
            }
            // The branch version is stored only when it rose during the version scan.
            if (localBranchVer > PlayerPrefs.GetInt("LocalBranchVersion", -1))
            {
                PlayerPrefs.SetInt("LocalBranchVersion", localBranchVer);
            }

            Debug.Log("共更新文件数:" + downLoadList.Count);
        }

        #endregion

        // Clears the shared lists and signals completion for the paths that reach the end.
        serverversionAsset.Dispose();
        currentAssetFiles.Clear();
        downLoadList.Clear();
        updateFinish = true;

        if (call != null)
        {
            call();
        }
    }
	
	/// <summary>
	/// 获取assetsbundle的本地存储的连接
	/// </summary>
	/// <param name="assetsName"></param>
	/// <returns></returns>
	public static string GetLocalAssetBundlePath(string assetsName, bool forceLocal = false)
	{
		string path = string.Empty;
		string filePath = Path.Combine(persistentDataPath, assetsName);
		if(File.Exists(filePath))
		{
			path = FilePersistentDataPath + assetsName;
		}
		else
		{
            if (!forceLocal)
            {
                path = dataPathURL + assetsName;
            }
		}

		return path;
	}
	
	/// <summary>
	/// Splits on CR and LF and drops empty entries, so CRLF and LF text give the same lines.
	/// </summary>
	private static string[] getLineString(string str)
	{
	    char[] charSeparators = new char[] { '\r', '\n' };
	    string[] str_Arr = str.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
	    return str_Arr;
	}

    //用于 Version.txt 或者 LocalVersion.txt
    private static string[] getLocalVersionString(string str)
    {
        // Always returns a two-element array whose entries stay null unless the text has exactly
        // two non-empty lines. Each entry is the text after the first colon, up to any further
        // colon; "apk-version:1" and "assetVersion:25" give 1 and 25.
        char[] charSeparators = new char[] { '\r', '\n' };
        string[] str_Arr = str.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
        string[] versionArr = new string[2];
        if (str_Arr.Length == 2)
        {
            versionArr[0] = str_Arr[0].Split(new char[] { ':' })[1];
            versionArr[1] = str_Arr[1].Split(new char[] { ':' })[1];
        }
        return versionArr;
    }

    /// <summary>
    /// 用于 Update.xml 更新服务器
    /// </summary>
    /// <param name="str"></param>
    /// <param name="localAssetVersion"></param>
    /// <returns>版本相同返回 1，str 中的版本比 localAssetVersion 新返回 2，否则返回 0。</returns>
    private static int CheckUpdateVersion(string str, string localAssetVersion,ref int localBranchVer)
    {
        string[] strintAssetVersion = str.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        if(localBranchVer >= 0 && strintAssetVersion.Length >= 4)
        {
            int tempBranch = int.Parse(strintAssetVersion[2]) * 10 + int.Parse(strintAssetVersion[3]);
            if(tempBranch>localBranchVer)
            {
                Debug.LogWarning("large branch:" + localBranchVer + "," +  tempBranch);
                localBranchVer = tempBranch;
                return 2;
            }
        }
        // An exact string match with the local asset version returns 1; a numerically higher id
        // version returns 2.
        if (strintAssetVersion.Length >= 2 && localAssetVersion == strintAssetVersion[1])
        {
            return 1;
        }
        else if (strintAssetVersion.Length >= 2 && int.Parse(localAssetVersion) < int.Parse(strintAssetVersion[1]))
        {
            return 2;
        }

        return 0;
    }

    /// <summary>
    /// 用于 Update.xml 更新配置文件。
    /// </summary>
    /// <param name="str"></param>
    /// <param name="result">绑定Update.xml内容，key是属性名或者none和节点名，value是string或者XMLNode</param>
    /// <returns></returns>
    private static string[] getVersionString(string str, out XMLNode result)
    {
        // result is set before the null check, so the caller receives the parsed node or null
        // either way.
        XMLNode xml = XMLParser.Parse(str);
        result = xml;

        if (xml == null)
        {
            return null;
        }
        object temp;
        temp = xml.GetNode("root>0")["@announce"];
        if (temp != null)
        {
            announceUrl = temp as string;
        }

        if (UpdateDataManager.Instance != null)
        {
            UpdateDataManager.Instance.SetPkgConfig(xml);
        }

        

        temp = xml.GetNode("root>0")["@assetVersion"];
        if (temp == null)
        {
            return null;
        }
        string inTemp = temp as string;
        // localVersionStr receives the server's full assetVersion text. The split then drops the
        // first character of the first part, so "v2.31.5" returns 2 and 31, and fewer than two
        // parts returns null.
        localVersionStr = inTemp;

        char[] charSeparators = new char[] { '.' };
        string[] str_Arr = inTemp.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
        if (str_Arr.Length >= 2)
        {
            return new string[] { str_Arr[0].Substring(1), str_Arr[1] };
        }
        else
        {
            return null;
        }
    }
	
	private static List<AssetFileDes> getAllFileDes(TextAsset txt)
	{
		// Reads lines in groups of three: name, md5 and size. A trailing incomplete group is
		// skipped, so 7 lines give 2 entries plus the warning.
		string[] fileds = getLineString(txt.text);

        List<AssetFileDes> fileList = new List<AssetFileDes>();

		if (fileds.Length % 3 != 0)
			Debug.LogWarning("文件列表解析格式错误");

		for (int i = 0; i < fileds.Length - 2; i += 3)
		{
			AssetFileDes fileDes = new AssetFileDes(fileds[i], fileds[i + 1], int.Parse(fileds[i + 2]));
			fileList.Add(fileDes);
		}

		return fileList;
	}

    private static bool SaveVersionInfo(string assetVersion, string apkVersion, string path, string fileName)
    {
        // Produces the two-line key:value text that getLocalVersionString reads back; ClientStart
        // writes it only after every file is stored.
        string content = "apk-version:" + apkVersion + "\r\nassetVersion:" + assetVersion;
        
        return CreateFile(path, fileName, UTF8Encoding.UTF8.GetBytes(content));
    }
	/// <param name="path">存储路径</param>
	/// <param name="fileName">文件名 包含相对路径</param>
	/// <param name="bytes">二进制流</param>
	private static bool CreateFile (string path, string fileName, byte[] bytes) 
	{
		// fileName may contain subfolders, so the folder up to the last "/" is created first.
		// FileMode.Create replaces an existing file. Returns true only after the write and flush;
		// an IOException is logged and gives false, while other exceptions reach the caller.
		Stream stream = null;
	    string filename = path + "/" + fileName;
	    string dirPath = filename.Substring(0,filename.LastIndexOf("/"));
	    bool result = false;
	    try
	    {
	        DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
	        if (!dirInfo.Exists)
	        {
	            Debug.Log("创建文件夹:" + dirPath);
	            dirInfo.Create();
	        }
	        Debug.Log("创建文件:" + filename);
	        FileInfo file = new FileInfo(filename);
	        
			stream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write);
			stream.Write(bytes, 0, bytes.Length );
	        stream.Flush();
	        result = true;
	    }
	    catch (IOException e)
	    {
	        Debug.LogError("写文件失败:" + e.Message);
	    }
	    finally
	    {
	        if (stream != null)
	        {
	            stream.Close();
	            stream.Dispose();
	        }
	    }
		return result;
	}


    /// <param name="parent">需要添加的容器GameObject</param>
    /// <param name="layer">相对容器的深度</param>
    public static GameObject addChild(GameObject parent, float layer = 0)
    {

        // Creates an empty object. With a parent, it is attached at local z = layer with identity
        // rotation, unit scale and the parent's layer.
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = new Vector3(0, 0, layer);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }

        return go;
    }

    #region //Button 事件响应
    public static void OnButtonClick(GameObject obj)
    {
        // One dialog serves both states. Confirming in Client_Update opens OpenURL, and confirming
        // in CanDown switches to Down_OK and hides the button, which releases the download wait in
        // ClientStart. The other choice quits the application.
        UpdateView.Instance.ShowTip(Application.platform == RuntimePlatform.Android ? LanguageManager.GetWord("UpdateView.GooglePlayTip") : LanguageManager.GetWord("UpdateView.AppstoreTip"),
            LanguageManager.GetWord("UpdateView.Jump"), LanguageManager.GetWord("UpdateView.Quit"),
            delegate() 
        {
            if (netWorkState == NetWorkState.Client_Update)
            {
                Application.OpenURL(OpenURL);
            }
            if (netWorkState == NetWorkState.CanDown)
            {
                netWorkState = NetWorkState.Down_OK;
                obj.SetActive(false);
            }
        },
        delegate() 
        {
            Application.Quit();
        });
    }
    #endregion

    #region //网络请求访问 

    private static string _openUrl = "https://http://portal.example/main.php";

    public static string OpenURL
    {
        get
        {
            return _openUrl;
        }
    }

    public static string UpdateURL
    {
        get
        {
            // A non-zero value stored under this per-SDK key selects the fixed test host instead
            // of domain.
            int updateMode = PlayerPrefs.GetInt("Is_Test_Update_Mode" + com.game.start.AppStart.SDKType, 0);
            if (updateMode == 0)
            {
                return domain;
            }
            return "http://test.example/android";
        }
    }

    #endregion

    #region//公用方法
    /// <summary>
    /// add a child object from prefab and return the gameobject.
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static GameObject addChild(GameObject parent, GameObject prefab, float layer = 0)
    {

        // Instantiates the prefab and, with a parent, places it the same way as the empty-object
        // overload.
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = new Vector3(0, 0, layer);
            go.layer = parent.layer;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }

        return go;
    }

    private static string GetFileMD5(byte[] data)
    {
        // Hex digits are lowercase, two per byte, giving 32 characters that are compared exactly
        // with the md5 from the XML.
        StringBuilder md5 = new StringBuilder();
        using (MD5 mdcode = MD5.Create())
        {
            Byte[] hashValue = mdcode.ComputeHash(data);
            foreach (Byte hash in hashValue)
            {
                md5.Append(hash.ToString("x2"));
            }
        }
        return md5.ToString();
    }
    #endregion
}
