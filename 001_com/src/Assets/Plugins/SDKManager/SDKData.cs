/*
 * Plain data holders that carry init, login and pay parameters from the game into the SDK
 * managers. Each sets constructor defaults, so callers only overwrite what their channel needs.
 * AndroidSDKManager.SDKPay copies SDKPayData fields into its JSON request, and the init and login
 * data are passed into SDKInit and SDKLogin.
 */
namespace Assets.Plugins.SDKManager
{
	/// <summary>
	/// sdk初始化信息
	/// </summary>
	public class SDKInitData
	{
		//回调接受者名
		public string receiver;
		//回调函数名
		public string callbackMethod;
		public SDKInitData(string receiverName, string callbackMethodName)
		{
			receiver = receiverName;
			callbackMethod = callbackMethodName;
		}
	}
	/// <summary>
	/// 渠道方的初始化信息
	/// </summary>
	public class SDKJalrevikInitData : SDKInitData
	{
		public string appkey;
		public string channel;
		public string serverUrl;
		public string sdkServerUrl;
		public string sdkAppId;
		public string sdkAppKey;
		/// <summary>
		/// Fills fixed channel settings on top of the base names; they are public fields, so
		/// callers can overwrite them after construction.
		/// </summary>
		public SDKJalrevikInitData(string receiverName, string callbackMethodName) : base(receiverName, callbackMethodName)
		{
			appkey = "YOUR_APP_KEY";
			//渠道号，内部正式服务器
			channel = "0103";

			//内部服务器
			serverUrl = "http://anyapi.mobile.example";
			sdkServerUrl = "http://api.mobile.example";
			sdkAppId = "YOUR_APP_ID";
			sdkAppKey = "0103";

		}
	}
	/// <summary>
	/// Login data.
	/// </summary>
	public class SDKLoginData
	{
		public string loginWay;
		public string serverUrl;
		public string serverPort;
		public bool showServer;
		public string serverId;
		public string extInfo;
		public string extInfo2;
		public string extInfo3;
		
		/// <summary>
		/// Only loginWay and showServer get defaults; the other string fields start null.
		/// </summary>
		public SDKLoginData()
		{
			loginWay = "1";
			showServer = false;
		}

	}
	/// <summary>
	/// 支付数据
	/// </summary>
	public class SDKPayData
	{
		public string payWay;
		/// <summary>
		/// Whole units as an int; AndroidSDKManager sends it as a string and FantiAndroidSDKManager
		/// converts it to float.
		/// </summary>
		public int amount;
		public string rate;  // 用户账户当前金币与人民币的比例，例：1:100 表示，用户帐户为1的话，需要花费等于100的人名币
		// 商品编码，注意和商品同包名一起做唯一验证，这样一个包名的不同商品也是唯一的，
		// unique=非空，并且在同一包名下唯一
		// 取值范围[a-zA-Z0-9][a-zA-Z0-9_]*	必须以字母或数字开头，允许相同字母，数字，下划线的组合	
		public string productId;   
		public string productName;  // 计费点名称，中文描述的商品名称
		public string productNum;//数量
		public string notifyUrl; //回调地址 
		public string appName;  //游戏名称
		public string orderId;
		public string serverId;
		public string zoneId; // akgsdk的serverId
		public string serverName;
		public string coinName;    	    // 账户当前金币名称
		public string publicKey;		//服务器需要从客户端传入一个公钥，该公钥用于服务器下发订单查询时使用
		public string privateKey;		
		public string gameLevel;		//角色等级
		public string roleId;
		public string roleName;
		public string roleLevel;
		public string userId;			//用户标识
		public string userName;			//用户姓名
		public string balance;
		public string extInfo;			//透传参数 
		public string extInfo2;
		public string extInfo3;
		/// <summary>
		/// Defaults to 0; FantiAndroidSDKManager picks its payment route by whether this equals
		/// 1000 and appends it to its order info.
		/// </summary>
		public int    payMode;			//  支付方式，不同支付方式采用不同的处理
        public string sandboxMode; //是否沙箱支付
		public string channel;			//  渠道
        public string mouthCardLeftDay;
		
		public SDKPayData()
		{
			payWay = "1";
			amount = 10;
			rate = string.Empty;
			productId = "1001";
			productName = "测试商品名称";
			productNum = "1";
			notifyUrl = "http://www.baidu.com";
			appName = string.Empty;
			orderId = "123";
			serverId = string.Empty;
			serverName = string.Empty;
			coinName = string.Empty;
			publicKey = string.Empty;
			privateKey = string.Empty;
			gameLevel = string.Empty;
			roleId = string.Empty;
			roleName = string.Empty;
			roleLevel = string.Empty;
			userId = "627";
			userName = string.Empty;
			balance = string.Empty;
			// The ext defaults are non-null, so AndroidSDKManager.SDKPay includes all three ext
			// keys unless a caller sets them to null.
			extInfo = string.Empty;
			extInfo2 = "交易标题";
			extInfo3 = string.Empty;		
			sandboxMode = "0";
			channel = string.Empty;
            mouthCardLeftDay = "0";
		}

	}
}
