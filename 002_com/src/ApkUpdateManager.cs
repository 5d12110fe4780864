/*
 * Handles in-app APK updating. SetServerVersion and SetLocalVersion load versions and package
 * details, then CheckUpdate compares them and does one of three things: deletes a stale package,
 * installs one that is already complete, or calls the caller's callback to start a download.
 * DownloadFromHttp is a coroutine that polls a DownloadHelp, whose own thread writes the package
 * to persistent storage and resumes a partial file with an HTTP range request. Progress and
 * failure prompts appear through UpdateView. All state is static, so the setters must run before
 * CheckUpdate, which sets the file path DownloadFromHttp uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using com.game;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.manager;

public class ApkUpdateManager
{

    /// <summary>
    /// Stages reported through CheckUpdating; numbering starts at 1, so INSTALLING is 2 and
    /// COMPLETE is 3.
    /// </summary>
    public enum UPDATE_PROGRESS_TYPE
    {
        DOWNLOADING = 1,
        INSTALLING,
        COMPLETE
    }

    /// <summary>
    /// UpdatePkgSize is in bytes and is compared directly with the downloaded file's length; both
    /// values may be replaced by SetServerVersion or CheckChannelApk.
    /// </summary>
    public static string UpdatePkgUrl = "update.zip";
    public static int UpdatePkgSize = 0;

    /// <summary>
    /// Both versions go through Convert.ToUInt32 in CheckUpdate, so they must be unsigned integer
    /// strings; with these defaults, 0 &lt;= 10000 and no update starts.
    /// </summary>
    public static string ServerApkVersion = "0";
    public static string LocalApkVersion = "10000";
    public static string SubChannelId = string.Empty;

    private static UISlider slider;
    private static GameObject tipObj;

    /// <summary>
    /// Set by CheckUpdate from ServerApkVersion; a server version of 10203 gives
    /// persistentDataPath/dzapk_10203.apk.
    /// </summary>
    private static string LocalApkFilePath;

    /// <summary>
    /// Callback used to start or retry the download; the network prompt button, the failure tip and
    /// the automatic retry in DownloadFromHttp all call it.
    /// </summary>
    static EventDelegate.Callback downloadFunc;
    static Button btnOne;
    static Button btnTwo;
    static UILabel labTip;

    /// <summary>
    /// Per-channel package overrides, rebuilt by SetServerVersion when the XML has apk nodes.
    /// </summary>
    private static List<ChannelApkInfo> channelApks = new List<ChannelApkInfo>();

    /// <summary>
    /// Starts as COMPLETE, so CheckUpdating reports false until CheckUpdate begins a download.
    /// </summary>
    private static UPDATE_PROGRESS_TYPE UpdateProgress = UPDATE_PROGRESS_TYPE.COMPLETE;

    public static void CheckUpdate(EventDelegate.Callback callback)
    {
        // Stored first so the button handlers set below and in ShowNetFailTip can call it later.
        downloadFunc = callback;
        //subchanelId覆盖升级检查
        SubChannelId = GetChannelId();
        // The path depends on ServerApkVersion, so SetServerVersion must already have run.
        LocalApkFilePath = Application.persistentDataPath + "/dzapk_" + ServerApkVersion + ".apk";

        // Non-numeric versions throw FormatException here. When the local version is equal or
        // newer, any package left for this server version is deleted and the method stops.
        if (System.Convert.ToUInt32(ServerApkVersion) <= System.Convert.ToUInt32(LocalApkVersion))
        {
            if (File.Exists(LocalApkFilePath))
            {
                File.Delete(LocalApkFilePath);
            }
            return;
        }
        DownloadHelp.SaveLogFile("CheckUpdate:" + ServerApkVersion + "," + LocalApkVersion + "\n");
        // Runs before the size check so that a matching channel's size is the one compared.
        CheckChannelApk();
        if (File.Exists(LocalApkFilePath))
        {
            FileInfo downloadedFI = new FileInfo(LocalApkFilePath);
            // A file of exactly UpdatePkgSize bytes is installed without downloading. A longer one
            // is deleted and fetched again. A shorter one is kept, so DownloadHelp resumes from
            // its end.
            if (downloadedFI.Length == UpdatePkgSize)
            {
                InstallApk(LocalApkFilePath);
                return;
            }
            else if (downloadedFI.Length > UpdatePkgSize)
            {
                File.Delete(LocalApkFilePath);
            }
        }

        UpdateProgress = UPDATE_PROGRESS_TYPE.DOWNLOADING;
        Debug.LogWarning(("updatepkg:" + UpdatePkgUrl + "," + LocalApkFilePath));
        // Away from the local-area network, the size is shown and the download waits for a button
        // press; the MB figure is truncated, so 5,000,000 bytes shows as 4.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            ShowInfo(string.Format(LanguageManager.GetWord("ApkUpdateManager_100"), (int)(UpdatePkgSize / 1024.0f / 1024), 0));
            UpdateView.Instance.button.gameObject.SetActive(true);
            UpdateView.Instance.button.GetComponent<Button>().onClick = (GameObject temp) => 
            {
                // The button is hidden before the callback so it is not pressed a second time.
                UpdateView.Instance.button.gameObject.SetActive(false); 
                if (downloadFunc != null)
                {
                    downloadFunc();
                }
            };
        }
        else
        {
            if (downloadFunc != null)
            {
                downloadFunc();
            }
        }
    }

    //对subchannel id列表进行查询,设置升级下载地址url
    static void CheckChannelApk()
    {
        // Acts only when GameConst.IsYingYongBao() is true; the first entry whose Id equals
        // SubChannelId replaces both URL and size, and with no match the server-wide values stay.
        if (!GameConst.IsYingYongBao())
        {
            return;
        }

        DownloadHelp.SaveLogFile("channelId:" + SubChannelId + "\n");
        for (int i = 0; i < channelApks.Count; ++i)
        {
            if (channelApks[i].Id == SubChannelId)
            {
                DownloadHelp.SaveLogFile("Find SubchannelId:" + channelApks[i].url);
                UpdatePkgUrl = channelApks[i].url;
                UpdatePkgSize = channelApks[i].size;
                break;
            }                
        }
    }

    public static bool CheckUpdating()
    {
        // True during DOWNLOADING or INSTALLING, since only COMPLETE counts as idle.
        return UpdateProgress != UPDATE_PROGRESS_TYPE.COMPLETE;
    }

    public static void SetServerVersion(string text)
    {
        // Reads attributes of the first child of root; without apkVersion2 the method returns and
        // leaves every value unchanged.
        XMLNode xmlRoot = XMLParser.Parse(text);

        if (xmlRoot == null)
        {
            return;
        }

        var val = xmlRoot.GetNode("root>0")["@apkVersion2"];
        if (val == null)
        {
            return;
        }
        ServerApkVersion = val as String;

        // pkg_url and pkg_size are optional, but pkg_size must parse as an int or int.Parse
        // throws.
        val = xmlRoot.GetNode("root>0")["@pkg_url"];
        if (val != null)
        {
            UpdatePkgUrl = val as String;
        }
        val = xmlRoot.GetNode("root>0")["@pkg_size"];
        if (val != null)
        {
            UpdatePkgSize = int.Parse(val as String);
        }

        // When apk nodes exist, the channel list is rebuilt from them, and each needs id, url and
        // a numeric size; without them the previous list stays.
        XMLNodeList NodeList = xmlRoot.GetNodeList("root>0>apk");  //android下载信息
        if (NodeList == null)
        {
            return;
        }
        channelApks = new List<ChannelApkInfo>();
        for (int i = 0; i < NodeList.Count; ++i)
        {
            XMLNode subNode = NodeList[i] as XMLNode;
            ChannelApkInfo apkInfo = new ChannelApkInfo();
            apkInfo.Id = subNode["@id"] as String;
            apkInfo.url = subNode["@url"] as String;
            apkInfo.size = int.Parse(subNode["@size"] as String);
            channelApks.Add(apkInfo);
        }
    }

    // Local Version
    public static void SetLocalVersion(string text)
    {
        // The array always has two slots, and the first is null unless the text had exactly two
        // non-empty lines, so other input keeps the current LocalApkVersion.
        String[] version = getLocalVersionString(text);
        if (version.Length == 2 && version[0] != null)
        {
            LocalApkVersion = version[0];
        }
    }

    private static string[] getLocalVersionString(string str)
    {
        // Expects two key:value lines, so the lines ver:10203 and build:7 yield 10203 and 7. Only
        // the text between the first and second colon is kept, and a line with no colon throws
        // IndexOutOfRangeException.
        char[] separator = new char[] { '\r', '\n' };
        string[] parts = str.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
        string[] ret = new string[2];
        if (parts.Length == 2)
        {
            ret[0] = parts[0].Split(new char[] { ':' })[1];
            ret[1] = parts[1].Split(new char[] { ':' })[1];
        }
        return ret;
    }

    public static void UpdateDownloadProgress()
    {
        // Position and Leng are both in KB, and percent is cut to two decimals: 2441 of 4882 KB
        // gives 0.5, then 5000, then 50.00, and the slider gets 0.5.
        float percent = ((float)dl.Position) / dl.Leng;
        percent = ((int)(percent * 10000)) / 100.0f;

        ShowInfo(string.Format(LanguageManager.GetWord("ApkUpdateManager_200"), getBytesDes(dl.Leng), percent));
        ShowProgress(percent / 100);
    }

    public static void ShowInfo(String info)
    { 
        // Does nothing until UpdateView has its loading label.
        if (UpdateView.Instance.labelLoading != null)
        {
            UpdateView.Instance.SetInfo(info);
        }
    }

    public static void ShowProgress(float percent)
    {
        // Finds the child named silder once and caches it in the static field.
        if (slider == null && UpdateView.Instance.obj != null)
        {
            slider = UpdateView.Instance.obj.transform.Find("silder").gameObject.GetComponent<UISlider>();
        }

        if (slider != null)
        {
            slider.value = percent;
            slider.gameObject.SetActive(true);
        }
    }

    private static void ShowNetFailTip()
    {
        // The UI parts are looked up and button handlers attached only once, keyed on btnOne,
        // while the texts are reset on every call.
        if (tipObj == null)
        {
            tipObj = UpdateView.Instance.obj.transform.Find("tip").gameObject;
        }

        if (tipObj == null)
        {
            return;
        }

        if (btnOne == null)
        {
            btnOne = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
            btnTwo = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

            // Retry: hides the tip and calls the stored callback again.
            btnOne.onClick = (GameObject obj) =>
            {
                tipObj.SetActive(false);
                if (downloadFunc != null)
                {
                    downloadFunc();
                }
            };

            btnTwo.onClick = (GameObject obj) =>
            {
                Application.Quit();
            };

            labTip = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/tip").gameObject.GetComponent<UILabel>();
        }

        btnOne.label.text = LanguageManager.GetWord("ApkUpdateManager_300");
        btnTwo.label.text = LanguageManager.GetWord("ApkUpdateManager_400");
        labTip.text = LanguageManager.GetWord("ApkUpdateManager_500");

        tipObj.SetActive(true);
    }

    /// <summary>
    /// goDown is set once the current attempt receives bytes, so a later failure retries
    /// automatically instead of showing the tip; it is cleared only on that retry path.
    /// </summary>
    static DownloadHelp dl;
    static bool goDown = false;

    /// <summary>
    /// Takes kilobytes; from 1024 up it returns MB cut to two decimals, so 4882 becomes 4.767, then
    /// 476, then 4.76MB.
    /// </summary>
    static string getBytesDes(int Kbytes)
    {
        if (Kbytes < 1024)
        {
            return Kbytes + "KB";
        }

        float mbytes = ((float)Kbytes) / 1024;

        return ((int)(mbytes * 100)) / 100.0f + "MB";
    }

    /// <summary>
    /// Coroutine that yields one frame per loop while the worker thread runs.
    /// </summary>
    public static IEnumerator DownloadFromHttp()
    {

        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_600"));

        // The constructor starts the worker thread at once; Leng is set just after it because only
        // this coroutine reads Leng.
        dl = new DownloadHelp(UpdatePkgUrl, LocalApkFilePath);

        // Expected size in KB, truncated, so 5,000,000 bytes gives 4882.
        dl.Leng = (int)(UpdatePkgSize / 1024.0f);

        // Polls fields the worker thread sets until it finishes or records an error.
        while (!dl.IsDone && (dl.Err == null))
        {
            if (dl.Leng > 0)
            {
                UpdateDownloadProgress();
                if (dl.Download > 0)
                {
                    goDown = true;
                }
            }
            yield return 0;
        }

        // Success needs the KB position to equal Leng exactly, so a shorter file goes to the
        // failure branch.
        if (dl.IsDone && dl.Err == null && dl.Position == dl.Leng)
        {
            InstallApk(LocalApkFilePath);
        }
        else
        {
            Debug.Log(dl.Err);
            // If this attempt got any data, the callback restarts the download, which resumes from
            // the partial file; otherwise the tip offers retry or quit.
            if (goDown)
            {
                goDown = false;
                if (downloadFunc != null)
                {
                    downloadFunc();
                }
            }
            else
            {
                 ShowNetFailTip();
            }
        }
    }

    public static void InstallApk(string path)
    {

        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_700"));
        // Marks INSTALLING first, so CheckUpdating stays true.
        UpdateProgress = UPDATE_PROGRESS_TYPE.INSTALLING;
        // Only on Android, a VIEW intent with a file URI and the APK MIME type is started from
        // Unity's current activity, and the app quits right after; elsewhere only the text and
        // state change.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[] { "android.intent.action.VIEW" }))
            {
                using (AndroidJavaObject javaObject = new AndroidJavaObject("java.io.File", new object[] { path }))
                {
                    using (AndroidJavaClass javaClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject uri = javaClass.CallStatic<AndroidJavaObject>("fromFile", new object[] { javaObject }))
                        {
                            using (intent.Call<AndroidJavaObject>("setDataAndType", new object[] { uri, "application/vnd.android.package-archive" }))
                            {
                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                {
                                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                    {
                                        jo.Call("startActivity", new object[] { intent });
                                        Application.Quit();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        

    }

    public static string GetChannelId()
    {
        // Empty unless on Android with GameConst.IsYingYongBao() true; then the id comes from a
        // static Java call.
        if(Application.platform == RuntimePlatform.Android)
        {
            if(GameConst.IsYingYongBao())
            {
                using(AndroidJavaClass jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
                {
                    string subChannelId = jc.CallStatic<string>("WGGetChannelId");
                    return subChannelId;
                }
            }
        }
        return String.Empty;
    }

    public static string GetRegisterChannelId()
    {
        // Same conditions as GetChannelId, but reads the register channel id.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GameConst.IsYingYongBao())
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
                {
                    string registerChannelId = jc.CallStatic<string>("WGGetRegisterChannelId");
                    return registerChannelId;
                }
            }
        }
        return String.Empty;
    }

    void Close(GameObject obj, bool isOk)
    {
        // Ignores both arguments and quits.
        Application.Quit();
    }
}

/// <summary>
/// Downloads one URL into one file on its own thread and exposes progress through fields the main
/// thread polls.
/// </summary>
class DownloadHelp
{
    private string StrUrl;
    private string StrFileName;
    private bool isDone;
    private string err;
    private int leng;
    private int position;
    /// <summary>
    /// Bytes received in this run only, not counting a resumed file's earlier part.
    /// </summary>
    public long Download;
    /// <summary>
    /// Cleared by Close so the read loop stops after its current chunk.
    /// </summary>
    private bool isRun;

    public DownloadHelp(string strUrl, string strFileName)
    {
        this.StrUrl = strUrl;
        this.StrFileName = strFileName;
        this.isRun = true;
        this.Download = 0;
        // Fields are assigned before Start because run reads them on the new thread.
        thred = new Thread(run);
        thred.Start();
    }

    private Thread thred;

    public bool IsDone
    {
        get { return isDone; }
    }
    public string Err
    {
        get { return err; }
    }
    public int Leng
    {
        get { return leng; }
        set { leng = value; }
    }

    public int Position
    {
        get { return position; }
    }

    public void Close()
    {
        this.isRun = false;
    }

    /// <summary>
    /// Byte length of the file, or 0 when it does not exist.
    /// </summary>
    public static long GetFileLeng(string StrFileName)
    {
        if (System.IO.File.Exists(StrFileName))
        {
            FileStream fs = File.OpenRead(StrFileName);
            long filelen = fs.Length;
            fs.Close();
            return filelen;
        }
        return 0;
    }

    public void run()
    {
        long spos = 0;
        FileStream fs;
        try
        {
            // Resumes an existing file: OpenWrite starts at position 0, so seeking by its length
            // from Current moves to the end, and spos holds the bytes already on disk.
            if (System.IO.File.Exists(StrFileName))
            {
                fs = File.OpenWrite(StrFileName);
                spos = fs.Length;
                fs.Seek(spos, SeekOrigin.Current);
            }
            else
            {
                fs = new FileStream(StrFileName, FileMode.Create);
                spos = 0;
            }
        }
        catch (Exception e)
        {
            // If the file cannot be opened, the thread ends with err set and IsDone false.
            Debug.Log(e.ToString());
            err = e.ToString();
            return;
        }
        Stream stream = null;

        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(StrUrl);
            // Requests only the remaining bytes from spos onward.
            if (spos > 0)
                request.AddRange((int)spos);

            stream = request.GetResponse().GetResponseStream();
            // position is kept in truncated KB, the same unit DownloadFromHttp uses for Leng.
            position = (int)(spos / 1024f);
            byte[] buffer = new byte[512];
            int bytesRead = 0;

            bytesRead = stream.Read(buffer, 0, 512);
            // Reads 512-byte chunks until the stream ends or Close clears isRun; isDone is set
            // either way.
            while (bytesRead > 0 && isRun)
            {
                Download += bytesRead;
                fs.Write(buffer, 0, bytesRead);
                spos += bytesRead;
                position = (int)(spos / 1024f);

                bytesRead = stream.Read(buffer, 0, 512);
            }
            fs.Close();
            stream.Close();
            isDone = true;
        }
        catch (Exception e)
        {
            // Any network or write error closes the open streams and records the message in err,
            // which ends the polling loop.
            Debug.Log(e.ToString());
            fs.Close();
            if (stream != null)
            {
                stream.Close();
            }
            err = e.ToString();
        }
    }

    public static void SaveLogFile(string msg)
    {
        FileStream fs = null;
        // Appends UTF-8 text to log.txt in persistentDataPath: OpenWrite creates the file if
        // needed, and moving Position to Length appends. Errors are only written to the console.
        String logFileName = Application.persistentDataPath + "/log.txt";
        Encoding code = Encoding.UTF8;
        byte[] encodedBytes = code.GetBytes(msg);
        try
        {
            fs = File.OpenWrite(logFileName);
            fs.Position = fs.Length;
            fs.Write(encodedBytes, 0, encodedBytes.Length);
        }
        catch (Exception ex)
        {
            Console.WriteLine(LanguageManager.GetWord("ApkUpdateManager_900"), ex.ToString());
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
            }
        }
    }

    private byte[] GetSendHeaders(Uri uri, long lStartPos)
    {
        // Builds raw HTTP/1.1 request text whose placeholders {0} to {3} take the method, path and
        // query, Referer and host; since postData and postType are null, this gives GET with the
        // absolute URI as Referer.
        string postType = null;
        string postData = null;

        string headerStr = "{0} {1} HTTP/1.1\r\nAccept: text/html, application/xhtml+xml, */*\r\nReferer: {2}\r\nAccept-Language: zh-CN\r\nUser-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)\r\nAccept-Encoding: gzip, deflate\r\nHost: {3}\r\nConnection: Keep-Alive\r\nCache-Control: no-cache\r\n";

        if (lStartPos > 0)
        {
            // The Range line is formatted before the outer Format call, so it holds only digits
            // and no placeholders.
            headerStr += string.Format("Range:bytes={0}-\r\n", lStartPos);
        }

        headerStr = string.Format(headerStr,
                                  (string.IsNullOrEmpty(postData) ? "GET" : "POST"),
                                  uri.PathAndQuery, (string.IsNullOrEmpty(postType) ? uri.AbsoluteUri : postType),
                                  uri.Host);

        if (string.IsNullOrEmpty(postData))
        {
            // A blank line ends the header block.
            headerStr += "\r\n";
        }
        else
        {
            int clength;

            clength = System.Text.Encoding.UTF8.GetBytes(postData).Length;

            headerStr += string.Format("Content-Type: application/x-www-form-urlencoded\r\nContent-Length: {0}\r\n\r\n{1}\r\n",
                                       postData.Length, postData);
        }

        return Encoding.UTF8.GetBytes(headerStr);
    }
}

/// <summary>
/// One apk entry from the server XML: Id is matched against SubChannelId, and size is in bytes.
/// </summary>
class ChannelApkInfo
{
    public string Id;
    public string url;
    public int size;
}
