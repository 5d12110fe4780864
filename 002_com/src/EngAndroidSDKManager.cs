/*
 * Connects the game's SDK layer to Android Java classes and to an HTTP account service. Calls into
 * Java go through CallSdkApi, which invokes static methods by name; replies come back as strings
 * into AnySDKCallBack, whose first character selects init, login or pay handling. Own-account
 * actions (login, quick login, register, password change, binding) each sign a JSON body with an
 * MD5 key, post it in a coroutine, and on code 0 update the shared userid and IsFacebook fields
 * before reporting login through the stored callback. Server choice and role creation read userid
 * and IsFacebook, so a login must come first for them to carry a real id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Assets.Plugins.SDKManager;

public class EngAndroidSDKManager : SDKManager{
		
		/// <summary>
		/// Tags match the first character of the string the Java side sends to AnySDKCallBack; only
		/// INIT, LOGIN and PAY are dispatched there.
		/// </summary>
		private const int TAG_INIT = 1, TAG_LOGIN = 2, TAG_PAY = 3, TAG_FCM = 4, TAG_FBSHARE=5;
		
		/// <summary>
		/// Default Java class for CallSdkApi, also used when a null class name is passed.
		/// </summary>
		private string SDK_JAVA_CLASS = "com.syribex.game.sdks.GameSDKManager";

    private string UTILS_JAVA_CLASS = "com.syribex.game.Utils";
    private string SDK_IMP_JAVA_CLASS = "com.syribex.game.sdks.GameSDKEnOfficial";

    private string API_LOGIN_URL = "http://games.example/api.php?c=dizun&a=login";
    private string API_FAST_LOGIN_URL = "http://games.example/api.php?c=dizun&a=quickRegister";
    private string API_REGISTER_URL = "http://games.example/api.php?c=dizun&a=register";
    private string API_CHG_PSW_URL = "http://games.example/api.php?c=dizun&a=changePwd";
    private string API_CHOOSE_SERVER_URL = "http://games.example/api.php?c=dizun&a=chooseServer";
    private string API_CREATE_ROLE_URL = "http://games.example/api.php?c=dizun&a=createRole";
    private string API_BIND_USER_URL = "http://games.example/api.php?c=dizun&a=bindUser";
    /// <summary>
    /// Shared account id: "unknown" until a login succeeds, then set from the server's "id" or from
    /// the SDK login reply, and sent as "uid" by the password, bind, server and role requests.
    /// </summary>
    public string userid = "unknown";

		SDK_InitCallback _initCallback;
		SDK_LoginCallback _loginCallback;
		SDK_SwitchAccountCallback _switchAccountCallback;
		static public EventDelegate.Callback ShareCallback;
    /// <summary>
    /// True after an SDK login reply and false after any successful own-account login; it makes
    /// choose-server and create-role send uType "fb", and makes SDKUserCenter log out of the SDK
    /// first.
    /// </summary>
    public bool IsFacebook = false;
	
		/// <summary>
		/// Casts the shared base instance, so it requires SDKManager.instance to be this class; any
		/// other subclass makes the cast throw.
		/// </summary>
		public static new EngAndroidSDKManager GetInstance(){
			return (EngAndroidSDKManager)SDKManager.instance;
		}
	
		/// <summary>
		/// The callback is stored before the Java call because the result arrives later through
		/// AnySDKCallBack with TAG_INIT.
		/// </summary>
		public override void SDKInit (SDKInitData initData, SDK_InitCallback callback){
			_initCallback = callback;
			CallSdkApi("init", SDK_JAVA_CLASS);
		}
		
		/// <summary>
		/// Login here opens the in-game account view instead of calling Java; the stored callback
		/// fires later from an account API result or from an SDK login reply.
		/// </summary>
		public override void SDKLogin (SDKLoginData loginData, SDK_LoginCallback callback){
			_loginCallback = callback;
            OpenLoginView();
		}

    public void FacebookLogin()
    {
        CallSdkApi("login", SDK_JAVA_CLASS);
    }

    public void StartProgress(string msg)
    {
        CallSdkApi("startProgress", UTILS_JAVA_CLASS,msg);
    }

    public void DimssProgress()
    {
        CallSdkApi("dimssProgress", UTILS_JAVA_CLASS);
    }

    public void ShowTip(string tip)
    {
        CallSdkApi("showTip", UTILS_JAVA_CLASS, tip);
    }

    /// <summary>
    /// Turns a nonzero server result code into a tip. Codes 1 to 25 have messages; any other code
    /// leaves str empty, so nothing is shown. Code 0 never reaches here because callers treat it as
    /// success and return first.
    /// </summary>
    private void ShowCodeTip(int code)
    {
        string str = string.Empty;
        switch (code)
        {
            case 1:
                str = "receive data failed";
                break;
            case 2:
                str = "validation fields cannot be empty";
                break;
            case 3:
                str = "validation fields is not correct";
                break;
            case 4:
                str = "missing the unique ID of one-key-registered user";
                break;
            case 5:
                str = "the unique ID of one-key-registered user does not exist";
                break;
            case 6:
                str = "user name must be a combination of English letters, Numbers, and Underscores between 2 to 20 characters";
                break;
            case 7:
                str = "user password must be a combination of English letters, Numbers, and Special symbols between 5 to 20 characters";
                break;
            case 8:
                str = "user name has been registered, please re-enter the user name";
                break;
            case 9:
                str = "user name was not found, please re-enter the user name";
                break;
            case 10:
                str = "third-party user ID must be a combination of English letters, Numbers, and Underscores between 2 to 20 characters";
                break;
            case 11:
                str = "third-party user ID has been registered successfully, do not register constantly";
                break;
            case 12:
                str = "user account or password is wrong, please check them";
                break;
            case 13:
                str = "quick registered user ID does not exist, please check them";
                break;
            case 14:
                str = "Lack of server ID, please re-enter";
                break;
            case 15:
                str = "user ID does not exist, please check the user ID";
                break;
            case 16:
                str = "third party registered user ID does not exist, please check the user ID";
                break;
            case 17:
                str = "role name cannot be empty, please re-enter the role name again";
                break;
            case 18:
                str = "role name has already existed, please re-enter the role name again";
                break;
            case 19:
                str = "user old password is wrong, please contact customer service if necessary";
                break;
            case 20:
                str = "order ID cannot be empty";
                break;
            case 21:
                str = "recharge amount cannot be empty";
                break;
            case 22:
                str = "recharge channel cannot be empty";
                break;
            case 23:
                str = "recharge order information has been recorded, do not repeat it";
                break;
            case 24:
                str = "third-party registered user ID does not exist, please check the third party user registration ID";
                break;
            case 25:
                str = "user IMEI unavailable";
                break;
        }
        if (!string.IsNullOrEmpty(str))
        {
            ShowTip(str);
        }
    }

    /// <summary>
    /// Does nothing while the view object exists and is active, so repeated calls do not stack
    /// views; otherwise the old view is closed before a fresh load starts.
    /// </summary>
    public void OpenLoginView()
    {
        if (EngLoginView.Instance.obj != null && EngLoginView.Instance.obj.activeInHierarchy)
        {
            return;
        }
        EngLoginView.Instance.closeView();
        com.game.module.test.CoroutineManager.StartCoroutine(ShowLoginView(), true);
    }

    /// <summary>
    /// Loads the login view prefab from a local asset bundle and attaches it under the view tree
    /// root.
    /// </summary>
    public IEnumerator ShowLoginView()
    {
        EngLoginView view = EngLoginView.Instance;
        string loginViewPath = ClientUpdate.GetLocalAssetBundlePath(view.url, false);
        WWW loginView = new WWW(loginViewPath);
        yield return loginView;
        // On a load error the WWW is disposed and the coroutine ends, leaving no view open.
        if (loginView.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            loginView.Dispose();
            yield break;
        }
        view.openView(loginView.assetBundle.mainAsset as GameObject);
        // Parenting then resetting position, rotation and scale places the view exactly at the
        // parent's origin at unit size.
        view.obj.transform.parent = com.game.module.ViewTree.go.transform;
        view.obj.transform.localPosition = new Vector3(0, 0, 0);
        view.obj.transform.localRotation = Quaternion.identity;
        view.obj.transform.localScale = Vector3.one;
        // Unload(false) frees the bundle's data but keeps the asset already taken from it, so the
        // opened view stays intact.
        loginView.assetBundle.Unload(false);
        loginView.Dispose();
        yield return 0;
    }
	
		/// <summary>
		/// Packs the order into a JSON string for the Java "pay" method; the result returns through
		/// AnySDKCallBack with TAG_PAY.
		/// </summary>
		public override void SDKPay (SDKPayData payData){
      LitJson.JsonData data = new LitJson.JsonData();
      data["serverId"] = payData.serverId;
      data["serverName"] = payData.serverName;
      data["roleId"] = payData.roleId;
      data["roleName"] = payData.roleName;
      // Amount is sent as a string, while productId goes out under the key "goodsCode".
      data["amount"] = payData.amount.ToString();
      data["productNum"] = payData.productNum;
      data["productName"] = payData.productName;
      data["zoneId"] = payData.zoneId;
			
			data["goodsCode"] = payData.productId;
			
			data["channel"] = payData.channel;
      // The ext fields are added only when non-null, so the Java side may see them absent rather
      // than null.
      if (payData.extInfo != null)
      {
        data["extInfo"] = payData.extInfo;
      }
      if (payData.extInfo2 != null)
      {
        data["extInfo2"] = payData.extInfo2;
      }
			
			CallSdkApi("pay", SDK_JAVA_CLASS, LitJson.JsonMapper.ToJson(data));
		}
	
		/// <summary>
		/// A Facebook session is logged out in the SDK before the account view opens, so a
		/// different login can be chosen.
		/// </summary>
		public override void SDKUserCenter (){
      if (IsFacebook)
      {
          SDKLogout();
      }
      OpenLoginView();
    }
	
		public override void SDKLogout(){
      CallSdkApi("logout", SDK_JAVA_CLASS);
		}
	
		public override void SDKSetUId(string Uid){
			Debug.Log("setUId:"+Uid);
		}
		
		public override void SDKUploadScore(string topnid,string score){
			CallSdkApi("uploadScore",SDK_JAVA_CLASS,topnid,score);
		}
		
		public override void SDKOrderInfo(string orderId){
			CallSdkApi("getOrderInfo",SDK_JAVA_CLASS,orderId);
		}
		public override void SDKEnterScene(string data){
			CallSdkApi("enterScene",SDK_JAVA_CLASS,data);
		}
	public override void PayFeedback(string data){
			CallSdkApi("payFeedback",SDK_JAVA_CLASS,data);
	}
	public override void SetGoodsCode(string data){
			CallSdkApi("setGoodsCode",SDK_JAVA_CLASS,data);
	}
  public override void SDKRoleCreate(string data)
  {
    // Expects serverId as a JSON number and roleName as a string; other types make the casts
    // throw.
    LitJson.JsonData _data = LitJson.JsonMapper.ToObject(data);
    CallCreateRoleApi((int)_data["serverId"], (string)_data["roleName"]);
  }
  public override void SDKLoginStastic(string data)
  {
    // Unlike SDKRoleCreate, serverId here must be a JSON string of digits, e.g. "12" becomes 12.
    LitJson.JsonData _data = LitJson.JsonMapper.ToObject(data);
    if (_data != null)
    {
        CallChooseServerApi(int.Parse((string)_data["serverId"]));
    }

  }
  public override void SDKRoleUpgrade(string data)
  {
    CallSdkApi("roleUpgrade", SDK_JAVA_CLASS, data);
  }
	/// <summary>
	/// Calls a static Java method by name with the given arguments; the AndroidJavaClass handle is
	/// released by the using block after each call.
	/// </summary>
	void CallSdkApi(string apiName,string className, params object[] args){
		Debug.Log("call api:"+apiName);
		if(className == null) {
			className = SDK_JAVA_CLASS;
		}
		using(AndroidJavaClass Plugin = new AndroidJavaClass(className)){
			Plugin.CallStatic(apiName, args);
		}
	}

  /// <summary>
  /// Reports an own-account login with an empty auth token; only the SDK login path in
  /// AnySDKCallBack supplies a token.
  /// </summary>
  public void CallLoginCallback()
  {
      LitJson.JsonData _data = new LitJson.JsonData();
      Debug.LogWarning("englogincallback:"+userid);
      _data["loginUserId"] = userid;
      _data["loginAuthToken"] = string.Empty;

      if (_loginCallback != null)
      {
          _loginCallback(_data);
      }
  }

  /// <summary>
  /// Signs username plus timestamp plus a per-endpoint constant with MD5 and posts the JSON as the
  /// single "json" field.
  /// </summary>
  public void CallLoginApi(string username, string password)
  {
      StartProgress("processing");
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      string key = GetMd5Hash(username + timestamp + "API_SECRET_PLACEHOLDER_login");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uName"] = username;
      _paramData["uPwd"] = password;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_LOGIN_URL,
          headers,
          values,
          (string result) =>
          {
              // The progress dialog is closed first so it goes away on every outcome, including an
              // empty reply.
              DimssProgress();
              Debug.LogWarning("loginResult:" + result + "," + (_loginCallback != null));
              // An empty reply is treated as a failed request; a non-object JSON reply is ignored
              // without a tip.
              if (result == string.Empty)
              {
                  ShowTip("login fail");
                  return;
              }
              LitJson.JsonData callbackData = LitJson.JsonMapper.ToObject(result);

              if (callbackData.IsObject)
              {
                  int code = (int)callbackData["code"];
                  if (code == 0)
                  {
                      ShowTip("login success");
                      // The server id is read as a JSON int and kept as text, e.g. 1054 becomes
                      // "1054".
                      userid = ((int)callbackData["id"]).ToString();
                      IsFacebook = false;
                      SaveLastAccount(username, password);
                      CallLoginCallback();
                      return;
                  }
                  ShowCodeTip(code);
              }
          },20f), true);
  }
  public void CallFastLoginApi(string imei)
  {
      StartProgress("processing");
      Debug.LogWarning("imei:"+imei);
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      // The quick-register key signs only the timestamp and a constant; the device id travels
      // unsigned.
      string key = GetMd5Hash(timestamp + "API_SECRET_PLACEHOLDER_quickRegister");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["IMEI"] = imei;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_FAST_LOGIN_URL,
          headers,
          values,
          (string result) =>
          {
              DimssProgress();
              Debug.LogWarning("fastLoginResult:" + result + "," + (_loginCallback != null));
              if (result == string.Empty)
              {
                  ShowTip("fast login fail");
                  return;
              }
              LitJson.JsonData callbackData = LitJson.JsonMapper.ToObject(result);
              if (callbackData.IsObject)
              {
                  int code = (int)callbackData["code"];
                  if (code == 0)
                  {
                      // Unlike the other logins, success here does not call CallLoginCallback; it
                      // stores the id and asks the view to offer binding.
                      userid = ((int)callbackData["id"]).ToString();
                      IsFacebook = false;
                      EngLoginView.Instance.ShowBindTip();
                      return;
                  }
                  ShowCodeTip(code);
              }
          },20f), true);
  }

  /// <summary>
  /// Same signing and reply handling as CallLoginApi, posted to the register endpoint.
  /// </summary>
  public void CallRegisterApi(string username, string password)
  {
      StartProgress("processing");
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      string key = GetMd5Hash(username + timestamp + "API_SECRET_PLACEHOLDER_register");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uName"] = username;
      _paramData["uPwd"] = password;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_REGISTER_URL,
          headers,
          values,
          (string result) =>
          {
              Debug.LogWarning("registerResult:" + result);
              DimssProgress();
              if (result == string.Empty)
              {
                  ShowTip("register fail");
                  return;
              }
              LitJson.JsonData callbackData = LitJson.JsonMapper.ToObject(result);

              if (callbackData.IsObject)
              {
                  int code = (int)callbackData["code"];
                  if (code == 0)
                  {
                      ShowTip("register success");
                      userid = ((int)callbackData["id"]).ToString();
                      IsFacebook = false;
                      SaveLastAccount(username, password);
                      CallLoginCallback();

                      // After the login callback, the Java side is told that a registration
                      // completed.
                      CallSdkApi("completeRegistration", SDK_IMP_JAVA_CLASS);
                      return;
                  }
                  ShowCodeTip(code);
              }
          },20f), true);

  }
  public void CallChgPswApi(string oldPassword, string newPassword)
  {
      StartProgress("processing");
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      // Signs the timestamp only; the request is tied to the current userid.
      string key = GetMd5Hash(timestamp + "API_SECRET_PLACEHOLDER_changePwd");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uid"] = userid;
      _paramData["uOldPwd"] = oldPassword;
      _paramData["uNewPwd"] = newPassword;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_CHG_PSW_URL,
          headers,
          values,
          (string result) =>
          {
              Debug.LogWarning("chgpswResult:" + result);
              DimssProgress();
              if (result == string.Empty)
              {
                  ShowTip("change password fail");
                  return;
              }
              LitJson.JsonData callbackData = LitJson.JsonMapper.ToObject(result);

              if (callbackData.IsObject)
              {
                  int code = (int)callbackData["code"];
                  if (code == 0)
                  {
                      // An empty name leaves the stored user name as it was.
                      SaveLastAccount(string.Empty, newPassword);
                      ShowTip("change password success");
                      return;
                  }
                  ShowCodeTip(code);
              }
          },20f), true);
  }
  /// <summary>
  /// Sends the current userid, for example one from quick login, with a chosen name and password;
  /// on success the id returned by the server replaces userid.
  /// </summary>
  public void CallBindUserApi(string username, string password)
  {
      StartProgress("processing");
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      string key = GetMd5Hash(username + timestamp + "API_SECRET_PLACEHOLDER_bindUser");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uid"] = userid;
      _paramData["uName"] = username;
      _paramData["uPwd"] = password;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
         com.game.module.login.LoginControl.HttpRequestPost(
         API_BIND_USER_URL,
         headers,
         values,
         (string result) =>
         {
             DimssProgress();
             Debug.LogWarning("bindUserResult:" + result + "," + (_loginCallback != null));
             if (result == string.Empty)
             {
                 ShowTip("bind user fail");
                 return;
             }
             LitJson.JsonData callbackData = LitJson.JsonMapper.ToObject(result);

             if (callbackData.IsObject)
             {
                 int code = (int)callbackData["code"];
                 if (code == 0)
                 {
                     ShowTip("bind user success");
                     userid = ((int)callbackData["id"]).ToString();
                     IsFacebook = false;
                     SaveLastAccount(username, password);
                     CallLoginCallback();
                     return;
                 }
                 ShowCodeTip(code);
             }
         }, 20f), true);
  }
  /// <summary>
  /// Posts with a null callback and 0f, so no progress is shown and the reply is not read.
  /// </summary>
  public void CallChooseServerApi(int serverId)
  {
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      string key = GetMd5Hash(timestamp + "API_SECRET_PLACEHOLDER_chooseServer");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uid"] = userid;
      _paramData["uType"] = IsFacebook?"fb" : string.Empty;
      _paramData["serverID"] = serverId;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_CHOOSE_SERVER_URL,
          headers,
          values, null, 0f), true);
  }
  /// <summary>
  /// Fire-and-forget like CallChooseServerApi; uType tells the server whether userid came from
  /// Facebook.
  /// </summary>
  public void CallCreateRoleApi(int serverId, string roleName)
  {
      int timestamp = com.game.utils.TimeUtil.GetTimeStamp();
      string key = GetMd5Hash(timestamp + "API_SECRET_PLACEHOLDER_createRole");
      LitJson.JsonData _paramData = new LitJson.JsonData();
      _paramData["uid"] = userid;
      _paramData["uType"] = IsFacebook?"fb":string.Empty;
      _paramData["serverID"] = serverId;
      _paramData["roleName"] = roleName;
      _paramData["timeStamp"] = timestamp;
      _paramData["key"] = key;
      List<string> headers = new List<string>();
      List<string> values = new List<string>();
      headers.Add("json");
      values.Add(LitJson.JsonMapper.ToJson(_paramData));
      com.game.module.test.CoroutineManager.StartCoroutine(
          com.game.module.login.LoginControl.HttpRequestPost(
          API_CREATE_ROLE_URL,
          headers,
          values, null, 0f), true);
  }
  /// <summary>
  /// Returns the MD5 of the UTF-8 bytes as lowercase hex, two characters per byte, so 32
  /// characters; null input returns null.
  /// </summary>
  public string GetMd5Hash(string input)
  {
      if (input == null)
      {
          return null;
      }
      System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();

      // Convert the input string to a byte array and compute the hash.
      byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

      // Create a new Stringbuilder to collect the bytes
      // and create a string.
      System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

      // Loop through each byte of the hashed data 
      // and format each one as a hexadecimal string.
      for (int i = 0; i < data.Length; i++)
      {
          sBuilder.Append(data[i].ToString("x2"));
      }

      // Return the hexadecimal string.
      return sBuilder.ToString();
  }
  /// <summary>
  /// Empty or null values leave the stored entries untouched.
  /// </summary>
  void SaveLastAccount(string name, string password)
  {
      if (!string.IsNullOrEmpty(name))
      {
          PlayerPrefs.SetString("EngUserName", name);
      }
      if (!string.IsNullOrEmpty(password))
      {
          // The password is not kept on the phone: an empty one also clears any an older build kept.
          PlayerPrefs.SetString("EngPassword", string.Empty);
      }
      PlayerPrefs.Save();
  }
  /// <summary>
  /// Returns empty strings when nothing was stored.
  /// </summary>
  public void GetLastAccount(out string username, out string password)
  {
      username = PlayerPrefs.GetString("EngUserName", string.Empty);
      password = PlayerPrefs.GetString("EngPassword", string.Empty);
  }
  public void CompleteTutorial()
  {
      CallSdkApi("completeTutorial", SDK_IMP_JAVA_CLASS);
  }

  public void QueryInventory()
  {
      CallSdkApi("queryInventory", SDK_IMP_JAVA_CLASS);
  }
  /// <summary>
  /// A stored flag limits the Java "firstLogout" call to the first time on this install while
  /// player prefs persist.
  /// </summary>
  public void FirstLogout()
  {
      int hasLogout = PlayerPrefs.GetInt("Google_Play_Has_Logout", 0);
      if (hasLogout == 0)
      {
          CallSdkApi("firstLogout", SDK_IMP_JAVA_CLASS);
          PlayerPrefs.SetInt("Google_Play_Has_Logout",1);
      }
  }
		//处理SDK的回调
		public override void AnySDKCallBack(string sResponse){
			Debug.Log("Android回调Unity:"+ sResponse);
			// The reply format is one tag digit, one separator character, then the payload; e.g.
			// "2_123_ab" gives tag 2 and payload "123_ab".
			int tag = int.Parse(sResponse.Substring(0, 1));
			sResponse = sResponse.Substring(2);
			if(tag == TAG_INIT){//初始化回调
				// For these SDK types the init payload is an integer result code stored in
				// initResult.
				if(SDKType == SDKChannelConstants.SDK_JALREVIK || SDKType == SDKChannelConstants.SDK_JALREVIK_TEST){
					int resultCode = int.Parse(sResponse);
					initResult = resultCode;
				}
				if(_initCallback != null){
          Debug.Log("initOk");
					_initCallback();
				}
			}else if(tag == TAG_LOGIN){//登录回调
				JsonData loginData = new JsonData();
        // The payload is split on '_': the first part is the user id and the rest, rejoined, is
        // the token; e.g. "123_ab_cd" gives id "123" and token "ab_cd".
        string[] _userInfo = sResponse.Split('_');
        string _userid=_userInfo[0];
        string _loginAuthToken = MergeArray(_userInfo);
        Debug.Log("user_id:" + _userid + ",token:" + _loginAuthToken);
        userid = _userid;
        IsFacebook = true;
				loginData["loginUserId"] = _userid;
				loginData["loginAuthToken"] = _loginAuthToken;
				if(_loginCallback != null){
					_loginCallback(loginData);
				}
			}else if(tag == TAG_PAY){
        // The pay payload must be JSON; when parsing gives null only a warning is logged and
        // payCallback is skipped.
        JsonData _data = LitJson.JsonMapper.ToObject(sResponse);
        if (_data != null)
        {
            if (payCallback != null)
            {
                payCallback(_data);
            }
        }
        else {
            Debug.LogWarning("sdk payback error:" + sResponse);
        }
			}
		}
    /// <summary>
    /// Rejoins all parts after the first with '_', undoing the split in the login branch; needs at
    /// least two parts. E.g. ["1","a","b"] gives "a_b".
    /// </summary>
    string MergeArray(string[] arrays)
    {
        int arraysLength = arrays.Length;
        if(arraysLength == 2)
        {
            return arrays[1];
        }
        int index = 0;
        string mergeString = arrays[1];
        index = 2;
        for (; index < arraysLength; index++)
        {
            mergeString = mergeString + "_" + arrays[index];
        }
        return mergeString;
    }
		
    public override void FacebookShare(string title, string url, string content)
    {
        // Expects url as two parts joined by '|' and passes them swapped; e.g. "x|y" sends "y" and
        // then "x".
        string[] _url = url.Split('|');
        CallSdkApi("FacebookShare", SDK_IMP_JAVA_CLASS, title, _url[1], _url[0], content);
    }
}
