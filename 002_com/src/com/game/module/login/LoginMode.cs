/*
 * Holds the login state the login screens share: the account typed in, the chosen server, values
 * from the login reply, and URLs built under ClientUpdate.UpdateURL. LogInNum is stored in
 * PlayerPrefs under a key that includes the account, so AddLogInNum raises only the current
 * account's count. For that reason account must be set before either is used.
 */
using com.game.module.test;
using com.game.start;

namespace com.game.module.login
{
    /// <summary>
    /// 登录数据：账号、所选服务器、登录返回的开关。地址都在更新域名(info.txt 第二行)之下。
    /// </summary>
    public class LoginMode : BaseMode<LoginMode>
    {
        /// <summary>
        /// Event code that SelectServerMode raises after a server list fetch and that LoginView
        /// filters on.
        /// </summary>
        public readonly int UPDATE_SERVER = 1;

        public string account = string.Empty;
        public int serverId;
        public string serverName = string.Empty;
        public string commonAuthKey = string.Empty;
        public string sign = string.Empty;
        public bool PaymentOpened;
        public bool heartCheck;
        public string PayExtentInfo = string.Empty;

        public int LogInNum
        {
            get { return UnityEngine.PlayerPrefs.GetInt("LogInNum" + account, 0); }
        }

        public string ServerListUrl
        {
            get { return ClientUpdate.UpdateURL + "/serverlist_" + AppStart.SDKType + ".xml"; }
        }

        public string LoginUrl
        {
            get { return ClientUpdate.UpdateURL + "/api/login.php"; }
        }

        public string LoginedServerListUrl
        {
            get { return ClientUpdate.UpdateURL + "/api/logined_server.php"; }
        }

        public void AddLogInNum()
        {
            UnityEngine.PlayerPrefs.SetInt("LogInNum" + account, LogInNum + 1);
        }
    }
}
