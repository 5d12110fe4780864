/*
 * Routes the game's channel requests to static methods of one Java class and turns the native
 * layer's string replies back into C# callbacks. Each request method keeps any callback it needs
 * in a field, then calls CallSdkApi, which looks up the Java class, invokes the named static
 * method and releases the handle. Replies arrive later in AnySDKCallBack as a one-digit tag, a
 * separator and a payload. The tag picks init, login or pay handling, and the stored callback or
 * the inherited payCallback receives the parsed result. Login and init parsing depend on SDKType,
 * so it must already hold the channel code when a reply arrives.
 */
using System;
using LitJson;
using Assets.Plugins.SDKManager;
using UnityEngine;


/// <summary>
/// android SDK
/// </summary>
public class AndroidSDKManager : SDKManager
{
	//回调事件Tag标签，从Java层回传的数据包含此标签信息，通过该标签在C#层处理不同事件的后续回调
	//标签要和相应的Java层标签对应
	private const int TAG_INIT = 1;		//初始化回调
	/// <summary>
	/// Tags must be single digits because AnySDKCallBack reads the tag from the first character
	/// only; a two-digit tag would be read as its first digit.
	/// </summary>
	private const int TAG_LOGIN = 2;	//登陆回调
	private const int TAG_PAY = 3;		//支付回调
	private const int TAG_FCM = 4;		//防沉迷回调
	
	//初始化回调
	SDK_InitCallback _initCallback;
	/// <summary>
	/// Held between SDKLogin and the TAG_LOGIN reply; a later SDKLogin replaces it, so only the
	/// latest caller is told.
	/// </summary>
	SDK_LoginCallback _loginCallback;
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
		// Only the callback is kept; initData is not sent to Java, and the init reply later
		// invokes this callback.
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
		_loginCallback = callback;
		// loginData is not forwarded; the result comes back asynchronously through AnySDKCallBack
		// with TAG_LOGIN.
		CallSdkApi("login", SDK_JAVA_CLASS);
	}

	public override void SDKAuth(string plat)
	{
		// The platform name is wrapped as {"plat": plat} so the Java auth method receives one JSON
		// string.
		JsonData rq = new JsonData();
		rq ["plat"] = plat;
		CallSdkApi ("auth", SDK_JAVA_CLASS, JsonMapper.ToJson (rq));
	}

	/// <summary>
	/// 渠道支付
	/// </summary>
	/// <param name="payData">Pay data.</param>
	public override void SDKPay(SDKPayData payData)
	{
		//安卓SDK支付方法需要拼数据
		JsonData rq = new JsonData ();
		rq ["serverId"] = payData.serverId;
		rq ["serverName"] = payData.serverName;
		rq ["roleId"] = payData.roleId;
		rq ["roleLevel"] = payData.roleLevel;
		rq ["roleName"] = payData.roleName;        
		// amount is an int here and is sent as its decimal string, so 10 becomes "10"; the
		// neighbouring fields are copied as they are.
		rq ["amount"] = payData.amount.ToString();
		rq ["productNum"] = payData.productNum;
		rq ["productName"] = payData.productName;
		rq ["zoneId"] = payData.zoneId; 
		// productId goes out under the key goodsCode.
		rq ["goodsCode"] = payData.productId;
		rq ["channel"] = payData.channel;
		rq ["sandboxMode"] = payData.sandboxMode;
        rq ["mouthCardLeftDay"] = payData.mouthCardLeftDay;

		// The ext keys are left out only when null; SDKPayData's constructor gives all three
		// non-null values, so with default data all three keys are sent.
		if (payData.extInfo != null) {
			rq ["extInfo"] = payData.extInfo;
		}
		if (payData.extInfo2 != null) {
			rq ["extInfo2"] = payData.extInfo2;
		}
		if (payData.extInfo3 != null) {
			rq ["extInfo3"] = payData.extInfo3;
		}

		// The whole request travels as one JSON string argument to the Java pay method; the
		// outcome arrives later as a TAG_PAY reply.
		CallSdkApi("pay", SDK_JAVA_CLASS, JsonMapper.ToJson (rq));
	}
	/// <summary>
	/// 渠道注册
	/// </summary>
	public override void SDKRegister()
	{
		CallSdkApi("register", SDK_JAVA_CLASS);
	}
	/// <summary>
	/// 渠道用户中心
	/// </summary>
	public override void SDKUserCenter()
	{
		CallSdkApi("userCenter", SDK_JAVA_CLASS);
	
	}
	/// <summary>
	/// 渠道退出游戏
	/// </summary>
	public override void SDKExitGame()
	{
		CallSdkApi("quitGame", SDK_JAVA_CLASS);
	}
    
    public override void SDKSetUId(string Uid)
    {
        Debug.Log("setUId:" + Uid);
        // The uid is passed as the single plain argument, not wrapped in JSON.
        CallSdkApi("setUid", SDK_JAVA_CLASS, Uid);
    }
	
	/// <summary>
	/// 渠道登出
	/// </summary>
	public override void SDKLogout()
	{
		CallSdkApi("logout", SDK_JAVA_CLASS);
	}
	/// <summary>
	/// 获取用户信息
	/// </summary>
	public override void SDKGetUserInfo()
	{
	}
	/// <summary>
	/// 提交排名信息
	/// </summary>
	/// <param name="topnid">排名ID</param>
	/// <param name="score">分数</param>
	public override void SDKUploadScore(string topnid, string score)
	{
		// Two string arguments in this order, so the Java uploadScore must accept two strings.
		CallSdkApi("uploadScore", SDK_JAVA_CLASS, topnid, score);
	}
	/// <summary>
	/// 订单信息
	/// </summary>
	/// <param name="orderId">订单ID</param>
	public override void SDKOrderInfo(string orderId)
	{
		CallSdkApi("getOrderInfo", SDK_JAVA_CLASS, orderId);
	}
	public override void SDKSetContext()
	{
		CallSdkApi("setContext", SDK_JAVA_CLASS);
	}
	/// <summary>
	/// 切换账号
	/// </summary>
	/// <param name="callback">Callback.</param>
	public override void SDKSwitchAccount(SDK_SwitchAccountCallback callback)
	{
		_switchAccountCallback = callback;
		CallSdkApi("switchAccount", SDK_JAVA_CLASS);
	}
	/// <summary>
	/// 渠道释放事件
	/// </summary>
	public override void SDKRecycle()
	{
		CallSdkApi("anySdkRecycle", SDK_JAVA_CLASS);
	}
	/// <summary>
	/// 统计-进入场景
	/// </summary>
	/// <param name="data">Data.</param>
	public override void SDKEnterScene(string data)
	{
		CallSdkApi("enterScene", SDK_JAVA_CLASS, data);
	}
    public override void PayFeedback(string data) {
        CallSdkApi("payFeedback", SDK_JAVA_CLASS, data);
    }
    public override void SetGoodsCode(string data)
    {
        CallSdkApi("setGoodsCode", SDK_JAVA_CLASS, data);
    }
    /// <summary>
    /// 统计-角色创建
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SDKRoleCreate(string data)
	{
		CallSdkApi("createRole", SDK_JAVA_CLASS, data);
	}
	/// <summary>
	/// 统计-登录
	/// </summary>
	/// <param name="data">Data.</param>
	public override void SDKLoginStastic(string data)
	{
		CallSdkApi("loginStastic", SDK_JAVA_CLASS, data);
	}
	/// <summary>
	/// 统计-角色升级
	/// </summary>
	/// <param name="data">Data.</param>
	public override void SDKRoleUpgrade(string data)
	{
		CallSdkApi("roleUpgrade", SDK_JAVA_CLASS, data);
	}
	//分享需要适应各个平台的细节

	/// <summary>
	/// Facebooks the share.
	/// </summary>
	/// <param name="title">标题.</param>
	/// <param name="url">渠道id|游戏分享链接.</param>
	/// <param name="content">描述.</param>
	public override void FacebookShare(string title, string url, string content) {
		//安卓的facebook是通过前端jar包分享的
		string[] str = url.Split ('|');
		// url must contain '|': the part after it (the share link) is passed before the part in
		// front of it (the channel id), so "12|link" calls facebookShare(title, "link", "12",
		// content). Without '|', str[1] throws IndexOutOfRangeException.
		CallSdkApi ("facebookShare", SDK_JAVA_CLASS, title, str[1], str[0], content);

	}
	/// <summary>
	/// 扩展方法
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public override void extFunc(string type,string data = "") {
		// data defaults to an empty string, so the Java method always receives two strings.
		CallSdkApi ("extFunc", SDK_JAVA_CLASS, type, data);
	}

	/// <summary>
	/// 调用sdk的api,反射调用java类的静态方法
	/// </summary>
	/// <param name="apiName">Api name.</param>
	/// <param name="className">类名.</param>
	/// <param name="args">Arguments.</param>
	void CallSdkApi(string apiName, string className, params System.Object[] args)
	{
		Debug.LogError ("call api:" + apiName);
		// Every caller in this class passes SDK_JAVA_CLASS, so the null fallback matters only for
		// a new caller.
		if (className == null) {
			className = SDK_JAVA_CLASS;
		}
		// A new AndroidJavaClass is created per call and disposed by the using block, so no Java
		// reference is held between calls.
		using (AndroidJavaClass jc = new AndroidJavaClass(className))
		{
			// CallStatic picks the static method from apiName and the runtime types of args; a
			// name or argument list with no matching Java method fails at this call.
			jc.CallStatic(apiName, args);
		}
	}
	
	#region AnySDKCallBack, 处理SDK回调事件
	
	/// <summary>
	/// 原生回调C#信息
	/// 回调返回tag_result,如果成功，则返回回调id_xxx
	/// 其中tag表示回调类型，result里数据表示成功后参数
	/// 回调类型："_initCallback" "_loginCallback"
	/// </summary>
	/// <param name="sResponse">回调数据.</param>
	public override void AnySDKCallBack(string sResponse){
		Debug.Log ("Android回调Unity:" + sResponse);
		//转发原生回调信息
		int tag = int.Parse(sResponse.Substring(0,1));
		// Layout is tag digit, one separator character, then payload: "2_123_abc" gives tag 2 and
		// payload "123_abc". The response must be at least two characters and start with a digit,
		// or int.Parse or Substring throws.
		sResponse = sResponse.Substring (2, sResponse.Length-2);
		if(tag == TAG_INIT) {
			//初始化回调
			if(SDKType == SDKChannelConstants.SDK_JALREVIK||SDKType == SDKChannelConstants.SDK_JALREVIK_TEST){
				// For these two channels the init payload must be an integer; it is stored in the
				// inherited initResult before the callback runs.
				int result =  int.Parse(sResponse);
				initResult = result;
			}
			// For other channels the payload is not read, and the callback fires whenever one is
			// set.
			if(_initCallback != null) {
				Debug.Log ("initOk");
				_initCallback();
			}
		}else if(tag == TAG_LOGIN) {
			//登陆回调
			Debug.Log ("LoginOK");
			//构造登录返回数据结构
			JsonData result = new JsonData ();
			//根据渠道返回类型不同作出响应,与java层开发规范, 需要自动补全下划线
			if(SDKType == SDKChannelConstants.SDK_YINGYONGBAO || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_XMZJ || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_DZGL || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_STDZ || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_SY || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_XYQY || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_SMD || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_XDDZ || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_XTDZ || SDKType == SDKChannelConstants.SDK_YINGYONGBAO_JHYY || SDKType == "002002" || SDKType == "002004" || SDKType == "002005" || SDKType == SDKChannelConstants.SDK_GOOGLE_TW || SDKType == SDKChannelConstants.SDK_GASH_TW || SDKType == SDKChannelConstants.SDK_QOOAPP_TW || SDKType == SDKChannelConstants.SDK_FANTASY_IOS_TW || SDKType == "002006" || SDKType == "002007" || SDKType == "002008"){
				// Channels in this list send a JSON object, which becomes the login result
				// unchanged.
				JsonData temp = JsonMapper.ToObject(sResponse);
				if(temp != null){
					result = temp;
				}else{
					// A null parse ends handling here, and the login callback is not called.
					Debug.LogWarning("login callback error:" + sResponse);
					return;
				}
			}else if(SDKType == SDKChannelConstants.SDK_UCWEB || SDKType == "010002" || SDKType == SDKChannelConstants.SDK_360 || SDKType == SDKChannelConstants.SDK_MUZHIWAN || SDKType == SDKChannelConstants.SDK_HUAWEI || SDKType == SDKChannelConstants.SDK_KUPAI){
				// These channels send only a user id; the result has loginUserId and no
				// loginAuthToken.
				result["loginUserId"] = sResponse;
			}else{
				// Default layout is userId_token, where the token may itself contain underscores:
				// "123_ab_cd" gives loginUserId "123" and loginAuthToken "ab_cd".
				string[] re = sResponse.Split('_');
				string user_id = re[0];
				string token = MergeArray(re);
				Debug.Log ("user_id:" + user_id);
				result["loginUserId"] = user_id;
				result["loginAuthToken"] = token;
			}
			// Called with whichever result shape the channel branch produced.
			if(_loginCallback != null){
				_loginCallback(result);
			}
		}else if(tag == TAG_PAY) {
			//支付回调
			JsonData result = JsonMapper.ToObject(sResponse);
			// Pay replies are JSON for every channel and go to the inherited payCallback, which is
			// assigned on the manager rather than passed to SDKPay.
			if(result != null){
				if(payCallback != null) {
					payCallback(result);
				}
			}else{
				Debug.LogWarning("sdk payback error:" + sResponse);
			}
		}else if(tag == TAG_FCM) {
			//防沉迷回调,从java直接调用anysdk的防沉迷，该方法渠道不再回调。
		}
	}
	/// <summary>
	/// Rejoins every element after the first with '_' to restore a token split by AnySDKCallBack.
	/// Needs at least two elements; a reply with no underscore makes arrays[1] throw
	/// IndexOutOfRangeException.
	/// </summary>
	private string MergeArray(string[] arrays) {
		int len = arrays.Length;
		if(len == 2) {
			return arrays[1];
		}else{
			int i = 0;
			string result = arrays[1];
			// For {"123","ab","cd"} the loop starts at index 2 and appends "_cd" to "ab",
			// returning "ab_cd".
			for(i = 2; i < len; i ++) {
				result += "_" + arrays[i];
			}
			return result;
		}
	}
	#endregion
}
