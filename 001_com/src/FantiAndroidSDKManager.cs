/*
 * Serves the same manager contract as AndroidSDKManager for another market. It sends login, pay,
 * statistics and account calls through PlatformInterface rather than the generic Java class. Only
 * init, score upload and order lookup still go through CallSdkApi. The statistics methods each
 * parse a JSON string and pass selected fields on. Native replies use the same tag layout, but
 * only the init tag is handled.
 */
using System;
using LitJson;
using Assets.Plugins.SDKManager;
using UnityEngine;


/// <summary>
/// 繁体服android SDK
/// </summary>
public class FantiAndroidSDKManager : SDKManager
{
    //回调事件Tag标签，从Java层回传的数据包含此标签信息，通过该标签在C#层处理不同事件的后续回调
    //标签要和相应的Java层标签对应
    private const int TAG_INIT = 1;		//初始化回调
    private const int TAG_LOGIN = 2;	//登陆回调
    private const int TAG_PAY = 3;		//支付回调
    private const int TAG_FCM = 4;		//防沉迷回调

    //初始化回调
    SDK_InitCallback _initCallback;
    SDK_SwitchAccountCallback _switchAccountCallback;
    //Java入口类
    string SDK_JAVA_CLASS = "com.syribex.game.sdks.GameSDKManager";
    /// <summary>
    /// 渠道初始化
    /// </summary>
    /// <param name="initData">Init data.</param>
    /// <param name="callback">回调.</param>
    public override void SDKInit(SDKInitData initData, SDK_InitCallback callback)
    {
        _initCallback = callback;
        //安卓的初始化在java层的init方法中传入
        //如果该方法没有传入参数，可以直接用CallSdkApi，不用自己组装数据
        CallSdkApi("init", SDK_JAVA_CLASS);
    }
    /// <summary>
    /// 渠道登录
    /// </summary>
    /// <param name="loginData">Login data.</param>
    /// <param name="callback">回调.</param>
    public override void SDKLogin(SDKLoginData loginData, SDK_LoginCallback callback)
    {
        // The callback is handed to PlatformInterface, and AnySDKCallBack here has no login
        // branch, so login results do not pass through this class.
        PlatformInterface.LoginCallback = callback;
        PlatformInterface.Login();
    }

    /// <summary>
    /// 渠道支付
    /// </summary>
    /// <param name="payData">Pay data.</param>
    public override void SDKPay(SDKPayData payData)
    {
        //安卓SDK支付方法需要拼数据
        //游戏及区域_玩家角色名称_玩家账号ID_支付方式
        string orderinfo = payData.serverId + "_" + payData.roleId + "_" + PlatformInterface.accountName + "_" + payData.payMode;
        // The delegate is copied from the inherited payCallback at each call, so payCallback must
        // be set before SDKPay; reassigning payCallback afterwards does not change the copy
        // already handed over.
        PlatformInterface.PayCallback = payCallback;
        Debug.Log("SDKPay:" + payData.productId + "," + payData.productName + "," + 1 + "," + float.Parse(payData.amount.ToString()) + "," + orderinfo);
        // orderinfo joins serverId, roleId, accountName and payMode with '_', so "s1", "r9",
        // "acc", 1000 give "s1_r9_acc_1000". Quantity is fixed at 1, and the int amount becomes a
        // float (30 becomes 30f). A payMode of 1000 selects the first route string and any other
        // value selects the second.
        PlatformInterface.Pay(payData.productId, payData.productName, "cash", 1, float.Parse(payData.amount.ToString()), orderinfo, payData.payMode == 1000?"google":"joycell");

    }
    /// <summary>
    /// 渠道用户中心
    /// </summary>
    public override void SDKUserCenter()
    {
        // The user-center request is answered with GameToPlatformLogout.
        PlatformInterface.GameToPlatformLogout();
    }

    public override void SDKSetUId(string Uid)
    {
        // Only logs; the uid is not passed on.
        Debug.Log("setUId:" + Uid);
    }
    public override void SDKUploadScore(string topnid, string score)
    {
        CallSdkApi("uploadScore", SDK_JAVA_CLASS, topnid, score);
    }
    public override void SDKOrderInfo(string orderId)
    {
        CallSdkApi("getOrderInfo", SDK_JAVA_CLASS, orderId);
    }
    /// <summary>
    /// 统计-进入场景
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SDKEnterScene(string data)
    {
        // data must be a JSON object whose roleName and guildName are JSON strings, as the
        // explicit string casts require, plus roleId and gold; gold must parse as an int.
        JsonData rq = JsonMapper.ToObject(data);
        PlatformInterface.SetRoleInfo((string)rq["roleName"],rq["roleId"].ToString());
        Debug.Log("SDKEnterScene:" + rq["roleId"].ToString());
        PlatformInterface.SetGameUnionName((string)rq["guildName"]);
        PlatformInterface.SetGameGoldBalance(int.Parse(rq["gold"].ToString()));
        // Role, guild and gold are all set before the two DealMessage calls.
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_TOTAL_ENTERGAME, string.Empty);
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_WEBTOTAL, string.Empty);
    }
    /// <summary>
    /// 统计-角色创建
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SDKRoleCreate(string data)
    {
        JsonData rq = JsonMapper.ToObject(data);
        // Expects a JSON object whose roleName is a string; only that name is passed on.
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_TOTAL_CREATEROLE, (string)rq["roleName"]);
    }
    /// <summary>
    /// 统计-登录
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SDKLoginStastic(string data)
    {
        JsonData rq = JsonMapper.ToObject(data);
        // serverId and serverName must be JSON strings for the casts to succeed, so a numeric
        // serverId fails here.
        PlatformInterface.SetAreaInfo((string)rq["serverId"], (string)rq["serverName"]);
    }
    /// <summary>
    /// 统计-角色升级
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SDKRoleUpgrade(string data)
    {
        JsonData rq = JsonMapper.ToObject(data);
        // level is read through ToString, so it may be a JSON number or a string.
        PlatformInterface.DealMessage ( PLATFORM_DEAL_TYPE.PDT_LEVEL_CHANGE, rq["level"].ToString());
    }
    //分享需要适应各个平台的细节
    /// <summary>
    /// Facebooks the share.
    /// </summary>
    /// <param name="title">标题.</param>
    /// <param name="url">渠道id|游戏分享链接.</param>
    /// <param name="content">描述.</param>
    public override void FacebookShare(string title, string url, string content)
    {
        Debug.Log("call FacebookShare:" + url);
        // The url is passed whole, unlike AndroidSDKManager, which splits it at '|'.
        CPFCShareSdk.FacebookShare(title, url, content);
    }

    /// <summary>
    /// 调用sdk的api,反射调用java类的静态方法
    /// </summary>
    /// <param name="apiName">Api name.</param>
    /// <param name="className">类名.</param>
    /// <param name="args">Arguments.</param>
    void CallSdkApi(string apiName, string className, params System.Object[] args)
    {
        Debug.Log("call api:" + apiName);
        if (className == null)
        {
            className = SDK_JAVA_CLASS;
        }
        // Same per-call lookup and disposal as AndroidSDKManager.CallSdkApi.
        using (AndroidJavaClass jc = new AndroidJavaClass(className))
        {
            jc.CallStatic(apiName, args);
        }
    }

    #region AnySDKCallBack, 处理SDK回调事件

    /// <summary>
    /// 原生回调C#信息
    /// 回调返回tag_result,如果成功，则返回回调id_xxx
    /// 其中tag表示回调类型，result里数据表示成功后参数
    /// 回调类型："_initCallback"
    /// </summary>
    /// <param name="sResponse">回调数据.</param>
    public override void AnySDKCallBack(string sResponse)
    {
        Debug.Log("Android回调Unity:" + sResponse);
        //转发原生回调信息
        int tag = int.Parse(sResponse.Substring(0, 1));
        // Same tag layout as AndroidSDKManager; tags other than TAG_INIT fall through with no
        // action.
        sResponse = sResponse.Substring(2, sResponse.Length - 2);
        if (tag == TAG_INIT)
        {
            //初始化回调
            if (SDKType == SDKChannelConstants.SDK_JALREVIK || SDKType == SDKChannelConstants.SDK_JALREVIK_TEST)
            {
                // For these channels the payload must be an integer and is kept in initResult.
                int result = int.Parse(sResponse);
                initResult = result;
            }
            if (_initCallback != null)
            {
                Debug.Log("initOk");
                _initCallback();
            }
        }
    }
    #endregion
}
