/*
 * Drives the login screen: it shows the last account and server, asks SelectServerMode for the
 * server list on open, and hands the account and chosen ServerInfo to LoginControl. Server choice
 * and the list fetch meet in ServerUpdated, which picks a server if none is set and retries a
 * login that was waiting for the list. LoginOnClick is reused for these retries with a null
 * GameObject. A null GameObject skips the SDK step, and when no server is known it shows a message
 * instead of fetching the list again.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.UpdateAnnounce;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// 登录界面：输入账号，显示/切换服务器，点击登录。
    /// </summary>
    public class LoginView : BaseView<LoginView>
    {
        /// <summary>
        /// Filled from the saved server or the default only while still null, so a value already
        /// set is kept when the list arrives again.
        /// </summary>
        public ServerInfo Info;
        private UIInput inpAccount;
        private UILabel labServerName;
        private UILabel labServerState;
        /// <summary>
        /// True while a click is waiting for the server list; ServerUpdated clears it and logs in
        /// once.
        /// </summary>
        private bool waitServerList;

        public override string url
        {
            get { return "UI/Login/LoginView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 上次登录的服务器
        /// </summary>
        public int ServerId
        {
            get { return PlayerPrefs.GetInt("LastServerId", 0); }
        }

        protected override void Init()
        {
            inpAccount = FindInChild<UIInput>("inp_account");
            inpAccount.value = PlayerPrefs.GetString("LastAccount", string.Empty);
            labServerName = FindInChild<UILabel>("btn_server/name");
            labServerState = FindInChild<UILabel>("btn_server/state");
            FindInChild<Button>("btn_server").onClick = delegate(GameObject go) { Singleton<SelectServerView>.Instance.OpenView(); };
            FindInChild<Button>("btn_login").onClick = LoginOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with the removal in CancelUpdateHandler; without it a closed view would still
            // get list updates.
            Singleton<SelectServerMode>.Instance.dataUpdated += ServerUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= ServerUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            SetCurrentServerInfo();
            Singleton<SelectServerMode>.Instance.RequestServerList();
            if (ClientUpdate.announceUrl != string.Empty)
            {
                Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
            }
        }

        private void ServerUpdated(object sender, int code)
        {
            if (code != Singleton<LoginMode>.Instance.UPDATE_SERVER)
            {
                return;
            }
            if (Info == null)
            {
                // Falls back to GetDefaultServer when the last-used id is not in the list, and
                // stays null if the list is empty or failed to load.
                Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(ServerId) ?? Singleton<SelectServerMode>.Instance.GetDefaultServer();
            }
            SetCurrentServerInfo();
            if (waitServerList)
            {
                waitServerList = false;
                // Passing null marks this as a retry, so a still-missing server ends in a message
                // rather than another fetch.
                LoginOnClick(null);
            }
        }

        public void SetCurrentServerInfo()
        {
            labServerName.text = Info == null ? LanguageManager.GetWord("LoginView_200") : Info.Name;
            labServerState.text = Info == null ? string.Empty : Info.ServerStateStr(string.Empty);
        }

        /// <summary>
        /// 账号为空时提示；服务器列表未到时先取列表，到后再登录。
        /// </summary>
        private void LoginOnClick(GameObject go)
        {
            // Only a real click on Android goes through the SDK; its callback fills the account
            // from loginUserId and re-enters with null to continue the normal path.
            if (Application.platform == RuntimePlatform.Android && go != null)
            {
                // 渠道SDK登录：账号取SDK返回的用户ID
                Main.MySDKManager.SDKLogin(new Assets.Plugins.SDKManager.SDKLoginData(), delegate(LitJson.JsonData result)
                {
                    EngLoginView.Instance.closeView();
                    inpAccount.value = result["loginUserId"].ToString();
                    LoginOnClick(null);
                });
                return;
            }
            string account = inpAccount.value.Trim();
            if (account == string.Empty)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginView_100"), MessageManager.ShowType.NORMAL);
            }
            else if (Info != null)
            {
                Singleton<LoginControl>.Instance.Login(account, Info);
            }
            else if (go == null)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginView_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                // Reached only on a real click with no server chosen; the login resumes in
                // ServerUpdated once the list arrives.
                waitServerList = true;
                Singleton<SelectServerMode>.Instance.RequestServerList();
            }
        }
    }
}
