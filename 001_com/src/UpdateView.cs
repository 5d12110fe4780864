/*
 * Drives a loading and update screen as a lazily created singleton: openView instantiates a
 * prefab, finds its slider, labels, tip popup and buttons by child path, and the other methods
 * then update them. openView must run first, because it fills the fields the other methods use.
 * Download progress spans several files: setSize sets the total, each SetDownLoading call adds the
 * previous file's bytes and switches to a new WWW, and UpdateDownLoadSize adds the current
 * request's progress to that finished total. closeView destroys the view, unloads the bundles from
 * setResource when a font bundle is set, and clears the singleton.
 */
using UnityEngine;
using com.game.manager;

public class UpdateView
{
    /// <summary>
    /// Shared object returned by Instance; closeView sets it back to null.
    /// </summary>
    private static UpdateView instance;
    /// <summary>
    /// Byte size of the file loading through curWWW, moved into downloadedSize when SetDownLoading
    /// switches files.
    /// </summary>
    private int curBytes;
    private WWW curWWW;
    /// <summary>
    /// Bytes of files already finished, not counting the one in progress.
    /// </summary>
    private int downloadedSize;
    public UILabel labelLoading;
    public GameObject obj;
    private UILabel percentLabel;
    private UISlider slider;
    /// <summary>
    /// Total bytes of the update, set by setSize; it is the divisor for the progress percentage.
    /// </summary>
    private float totalSize;
    private UILabel _versionInfo;


    /// <summary>
    /// Size text built by setSize and put in front of every progress line.
    /// </summary>
    private string _info = string.Empty;
    //提示面板相关
    private GameObject _tipObj;
    private UILabel labTip;
    private Button btnOne;
    private Button btnTwo;
    /// <summary>
    /// Callbacks for the tip buttons; each is cleared after it runs, so it fires at most once for
    /// each ShowTip.
    /// </summary>
    private EventDelegate.Callback oneCallBack;
    private EventDelegate.Callback twoCallBack;
    private AssetBundle _font;
    private AssetBundle _common;

    private static string[] modeIds = new string[]
    {
        "100004",
        "100006",
        "100103",
        "100121"
    };

    public static int RandomFGIndex = 0;

    public string url
    {
        get { return "UI/Loading/LoadingView.assetbundle"; }
    }

    //随机取立绘
    public static string RandomModePath
    {
        get
        {
            // Random.Range with int arguments excludes the upper bound, so each entry of modeIds
            // has an equal chance.
            return "Model/Npc/" + modeIds[Random.Range(0, modeIds.Length)] + "_bust/Model/BIP.assetbundle";
        }
    }

    //跳过下载按钮GameObject
    public GameObject button { get; private set; }

    public static UpdateView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpdateView();
            }
            return instance;
        }
    }


    public void openView(GameObject view)
    {
        obj = Object.Instantiate(view) as GameObject;

        // Stays inactive while its children are looked up and set, and is shown at the end.
        obj.SetActive(false);
        slider = obj.transform.Find("silder").gameObject.GetComponent<UISlider>();
        slider.value = 0f;

        _tipObj = obj.transform.Find("tip").gameObject;
        _tipObj.SetActive(false);

        labTip = obj.transform.Find("tip/tanchuang1/tip").gameObject.GetComponent<UILabel>();
        btnOne = obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTwo = obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

        btnOne.onClick = ButtonOneClick;
        btnTwo.onClick = ButtonTwoClick;


        labelLoading = obj.transform.Find("txtinxianshi/loadinglabel").gameObject.GetComponent<UILabel>();
        labelLoading.gameObject.SetActive(true);

        labelLoading.text = LanguageManager.GetWord("UpdateView.CheckUpdateInfo");
        percentLabel = obj.transform.Find("txtinxianshi/percent").gameObject.GetComponent<UILabel>();
        percentLabel.gameObject.SetActive(false);
        _versionInfo = obj.transform.Find("VersionInfo").gameObject.GetComponent<UILabel>();
        _versionInfo.gameObject.SetActive(false);
        button = obj.transform.FindChild("button").gameObject;
        setLatestVersion(string.Empty);
        obj.SetActive(true);
        Transform fgTrans = obj.transform.Find("bg/bg/fg");
        setRandomFg(fgTrans);
    }

    private void SafeSetActive(GameObject go, bool active)
    {
        if (go != null) go.SetActive(active);
    }

    //显示提示面板
    public void ShowTip(string msg, string text1, string text2, EventDelegate.Callback callback1 = null,
        EventDelegate.Callback callback2 = null)
    {
        labTip.text = msg;

        btnOne.label.text = text1;
        oneCallBack = callback1;

        btnTwo.label.text = text2;
        twoCallBack = callback2;

        _tipObj.SetActive(true);
    }

    private void ButtonOneClick(GameObject go)
    {
        _tipObj.SetActive(false);
        if (oneCallBack != null)
        {
            oneCallBack();
            oneCallBack = null;
        }
    }

    private void ButtonTwoClick(GameObject go)
    {
        _tipObj.SetActive(false);
        if (twoCallBack != null)
        {
            twoCallBack();
            twoCallBack = null;
        }
    }

    private void setRandomFg(Transform obj)
    {
        var randoms = obj.gameObject.GetComponents<UITexture>();
        // Round-robin through a static counter, so each opening enables a different texture: with
        // three textures and RandomFGIndex 4, index 1 stays enabled and the counter becomes 5.
        int validIndex = (RandomFGIndex++) % randoms.Length;
        for (int i = 0; i < randoms.Length; i++)
        {
            if (i == validIndex)
            {
                randoms[i].enabled = true;
            }
            else
            {
                randoms[i].enabled = false;
            }
        }
    }

    public void ShowModel(GameObject _obj)
    {
        // Replaces the Model child with an instance of the given object at the same local
        // position, on the TopUI layer, scaled by 100 on X and Y.
        var trans = obj.transform.Find("Model");
        var prefab = trans.gameObject;
        Vector3 pos = prefab.transform.localPosition;
        GameObject.Destroy(prefab);
        prefab = Object.Instantiate(_obj) as GameObject;
        prefab.transform.parent = obj.transform;
        NGUITools.SetLayer(prefab, LayerMask.NameToLayer("TopUI"));
        prefab.name = "Model";
        prefab.transform.localPosition = pos;
        prefab.transform.localScale = new Vector3(100f, 100f, 1f);
    }


    public void SetInfo(string info)
    {
        if (labelLoading != null)
            labelLoading.text = info;
    }

    public void closeView()
    {
        if (obj != null)
        {
            Object.Destroy(obj);
        }

        obj = null;
        labelLoading = null;
        slider = null;
        _versionInfo = null;
        // Once the singleton is cleared, the next Instance call builds a new UpdateView, which
        // needs openView again.
        instance = null;

        if (_font != null)
        {
            _font.Unload(true);
            _common.Unload(true);
            _font = null;
            _common = null;
        }
    }

    public void setCurrentVersion(string version)
    {
        Debug.Log("currentVersion:" + version);
        _versionInfo.text = version;
        _versionInfo.gameObject.SetActive(false);
    }

    public void setResource(AssetBundle font, AssetBundle common)
    {
        _font = font;
        _common = common;
    }

    public void setLatestVersion(string version)
    {
        _versionInfo.text = version;
        _versionInfo.gameObject.SetActive(false);
    }

    public void setSize(int bytes)
    {
        // Keeps the size text for later progress updates and starts the display at 0.00%.
        _info = LanguageManager.GetWord("UpdateView.DataSize") + getBytesDes(bytes);
        slider.value = 0f;
        labelLoading.gameObject.SetActive(true);
        slider.gameObject.SetActive(true);
        totalSize = bytes;
        labelLoading.text = _info + LanguageManager.GetWord("UpdateView.DownloadSize") + "0.00%";
    }
    public void SetDataInfo(string info, float percent)
    {
        slider.value = percent;
        labelLoading.gameObject.SetActive(true);
        slider.gameObject.SetActive(true);
        labelLoading.text = info;
    }

    public void UpdateDownLoadSize()
    {
        // Does nothing before openView or before the first SetDownLoading call.
        if (obj != null && curWWW != null)
        {
            int downloaded = downloadedSize;
            downloaded += (int) (curWWW.progress*curBytes);
            float percent = downloaded/totalSize;
            // Truncates to two decimals of a percent: 1000 of 2048 bytes gives 0.48828, times
            // 10000 is 4882.8, cast to 4882, then divided by 100 is 48.82, and the slider gets
            // 0.4882.
            percent = (int) (percent*10000f)/100f;
            slider.value = percent/100f;
            labelLoading.text = _info + LanguageManager.GetWord("UpdateView.DownloadSize") + percent + "%";
        }
    }

    public void SetNewApkVersion()
    {
        labelLoading.text = LanguageManager.GetWord("UpdateView.NewApkVersion");
    }

    public void SetDownLoading(WWW www, int bytes)
    {
        // The previous file is counted as fully done before switching; on the first call curBytes
        // is 0, so nothing is added.
        downloadedSize += curBytes;
        curWWW = www;
        curBytes = bytes;
        UpdateDownLoadSize();
    }

    private string getBytesDes(int bytes)
    {
        // KB uses integer division, so 5000 bytes shows as 4KB; MB truncates to two decimals, so
        // 3,500,000 bytes (about 3.338) shows as 3.33MB.
        if (bytes < 1024)
        {
            return bytes + "B";
        }
        else if ((bytes/1024) < 1024)
        {
            return (bytes/1024) + "KB";
        }
        else
        {
            float mb = (bytes/1024.0f)/1024.0f;
            return ((int) (mb*100))/100.0f + "MB";
        }
    }

    /// <summary>
    /// Sets the layer on the object and then, recursively and depth first, on every descendant.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }
}
