/*
 * Drives the in-game settings panel. Init looks up every widget once, wires the NGUI toggles and
 * buttons, and decides which account, bind and support buttons the current platform and
 * distribution channel get. It then loads saved settings into the shared SystemSettingMode
 * singleton. Each toggle handler writes its state straight into that singleton,
 * HandleAfterOpenView copies the singleton back into the toggles every time the panel opens, and
 * HandleBeforeCloseView saves it locally, so the singleton holds all shared state. The line-switch
 * popup is built lazily from the mode's instance list, and the public UpdateMyInstance and
 * UpdateInstanceOk let outside code refresh the current line label or report a finished switch.
 */
using com.game.consts;
using static com.game.Main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Com.Game.Utils;
using com.game;
using com.game.Public.Message;
using com.game.module.LoginAward;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Confirm;
using Assets.Plugins.SDKManager;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// A BaseView of itself; the overrides below give its asset bundle path, layer and destroy
    /// flag, and HandleAfterOpenView relies on the widget fields that Init assigns.
    /// </summary>
    public class SystemSettingView : BaseView<SystemSettingView>
    {
        #region 控件
        private UIToggle togMusic;//背景音乐
        private UIToggle togAudio;//背景声音
        private UIToggle togPlayer;//隐藏其他玩家
        private UIToggle togChat;//隐藏主界面聊天框
        private UIToggle togVWorld;//世界频道语音开关
        private UIToggle togVGuild;//联盟频道语音开关
        private UIToggle togVTeam;//队伍频道语音开关
        private UIToggle togVPrivate;//私聊频道语音开关

        /// <summary>
        /// The two quality toggles act as a pair: Init and HandleAfterOpenView set exactly one of
        /// them true, and each handler writes only when its own toggle turns on.
        /// </summary>
        private UIToggle togQuality0;//画质滤镜
        private UIToggle togQuality1;//高品质

        private UILabel labAccid;//账户Id
        private UILabel labVersion;//版本信息

        private Button btnChangeAccount;//切换账户
        private Button btnChangeRole;//切换角色
        private Button btnCDKey;//礼品码
        private Button btnFenXian;//分线

        /// <summary>
        /// fenXianView is the line-switch popup; fenXianItem is a template row cloned once per line
        /// into fenXianParent, whose UIGrid lays out the clones.
        /// </summary>
        private GameObject fenXianView;
        private GameObject fenXianItem;
        private GameObject fenXianParent;
        private UILabel lblFenXian;
        private UIGrid fenxiangrid;

        /// <summary>
        /// The password panel starts hidden in Init; ConfirmChgPswOnClick reads the three inputs
        /// below.
        /// </summary>
        private GameObject passwordObj;//输入框
        private UIInput inpOldPsw;
        private UIInput inpNewPsw;
        private UIInput inpNewPsw1;

        private Button btnTwBind;
        private Button btnCustomer;

        private UISprite diban;
        #endregion

        #region 初始化
        /// <summary>
        /// Set once the line rows are cloned, so updateFenXianView builds them only on its first
        /// call and later calls just re-layout.
        /// </summary>
        private bool IsinitItem= false;
 
        public override string url
        {
            get
            {
                return "UI/SystemSetting/SystemSettingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            Button btnClose = FindInChild<Button>("window/btn_close");
            btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };
            Button btnPswClose = FindInChild<Button>("password/bg/btn_close");
            btnPswClose.onClick = delegate(GameObject go)
            {
                passwordObj.SetActive(false);
            };
            labAccid = FindInChild<UILabel>("window/txt_userId");
            labVersion = FindInChild<UILabel>("window/txt_version");
            passwordObj = FindChild("password");
            passwordObj.SetActive(false);
            inpOldPsw = FindInChild<UIInput>("password/inp_oldpsw");
            inpNewPsw = FindInChild<UIInput>("password/inp_psw");
            inpNewPsw1 = FindInChild<UIInput>("password/inp_psw_confirm");
            togMusic = FindInChild<UIToggle>("window/chkMusic");
            togAudio = FindInChild<UIToggle>("window/chkAudio");
            togPlayer = FindInChild<UIToggle>("window/chkPlayer");
            togChat = FindInChild<UIToggle>("window/ckbOpenChat");
            togVWorld = FindInChild<UIToggle>("window/ckbWorldVoice");
            togVGuild = FindInChild<UIToggle>("window/ckbGuildVoice");
            togVTeam = FindInChild<UIToggle>("window/ckbTeamVoice");
            togVPrivate = FindInChild<UIToggle>("window/ckbPrivateVoice");
            togQuality0 = FindInChild<UIToggle>("window/ckbQuality_0");
            togQuality1 = FindInChild<UIToggle>("window/ckbQuality_1");
            btnChangeAccount = FindInChild<Button>("window/BtnChangeAccount");
            btnChangeRole = FindInChild<Button>("window/BtnChangeRole");
            btnTwBind = FindInChild<Button>("window/BtnTwBind");
            btnCustomer = FindInChild<Button>("window/btn_customer");
            btnChangeAccount.onClick = ChangeAccountOnClick;
            btnChangeRole.onClick = ChangeRoleOnClick;
            btnTwBind.onClick = TwBindOnClick;
            btnCustomer.onClick = CustomerOnClick;
            diban = FindInChild<UISprite>("window/diban");
            // Handlers added to onChange run whenever a toggle's state changes, including
            // assignments made in code such as those in HandleAfterOpenView.
            togMusic.onChange.Add(new EventDelegate(MusicOnClick));
            togAudio.onChange.Add(new EventDelegate(AudioOnClick));
            togPlayer.onChange.Add(new EventDelegate(PlayerOnClick));
            togChat.onChange.Add(new EventDelegate(OpenChatOnClick));
            togVWorld.onChange.Add(new EventDelegate(WorldVoiceOnClick));
            togVGuild.onChange.Add(new EventDelegate(GuildVoiceOnClick));
            togVTeam.onChange.Add(new EventDelegate(TeamVoiceOnClick));
            togVPrivate.onChange.Add(new EventDelegate(PrivateVoiceOnClick));
            fenXianView = FindChild("fenxian");
            fenXianView.SetActive(false);
            btnFenXian = FindInChild<Button>("window/fenxianButton");
            btnFenXian.onClick = delegate(GameObject go)
            {
                // Line switching opens only from level 40; below that a message is shown and the
                // popup stays closed. The list is built before the popup is toggled, so its first
                // showing already has rows.
                if (MeVo.instance.Level >= 40)
                {
                    updateFenXianView();
                    fenXianView.SetActive(!fenXianView.activeSelf);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SystemSettingView_200"));
                }
            };
            lblFenXian = FindInChild<UILabel>("window/fenxianButton/Label");
            lblFenXian.text = LanguageManager.GetWord("SystemSettingView_300");
            // Clicking the mask closes only the line popup, not the settings panel.
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go)
            {
                fenXianView.SetActive(false);
            };
            fenXianItem = FindChild("fenxian/scrollview/grid/item");
            fenXianParent = FindChild("fenxian/scrollview/grid");
            fenxiangrid = fenXianParent.GetComponent<UIGrid>();
            // The starting quality is set before the quality handlers are added below, so this
            // assignment does not write GameQuality back into the mode.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }
            togQuality0.onChange.Add(new EventDelegate(togQuality0Click));
            togQuality1.onChange.Add(new EventDelegate(togQuality1Click));
            InitLabel();
            // On iPhone the change-account button shows only for the listed channels. On Android
            // it shows for every channel not excluded here, provided IsEngMob is false. Every
            // other case hides it.
            if (Application.platform == RuntimePlatform.IPhonePlayer
                && (MySDKManager.SDKType == SDKChannelConstants.SDK_PP
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_KUAIYONG
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_IOS_JALREVIK
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_TONGBUTUI
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_OFFICIAL_IOS_TW
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_ITOOLS
                    || MySDKManager.SDKType == SDKChannelConstants.SDK_AISI
                    ))
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else if (Application.platform == RuntimePlatform.Android &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_360 && MySDKManager.SDKType != SDKChannelConstants.SDK_JALREVIK_TEST &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_BAIDU && MySDKManager.SDKType != SDKChannelConstants.SDK_DANGLE &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_CHACHAANDROID && MySDKManager.SDKType != SDKChannelConstants.SDK_HUAWEI &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_MUZHIWAN && MySDKManager.SDKType != SDKChannelConstants.SDK_OPPO &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_PPS && MySDKManager.SDKType != SDKChannelConstants.SDK_UCWEB &&
                    MySDKManager.SDKType != GameConst.SDK_TSZN_UC &&
                    !GameConst.IsEngMob() &&
                    MySDKManager.SDKType != SDKChannelConstants.SDK_XIAOMI &&
                    MySDKManager.SDKType != GameConst.SDK_DORSANO_TW &&
                    MySDKManager.SDKType != GameConst.SDK_DORSANO_TW2 &&
                    MySDKManager.SDKType != GameConst.SDK_DORSANO_TW3 &&
                    MySDKManager.SDKType != GameConst.SDK_DORSANO_TW4 &&
                    MySDKManager.SDKType != GameConst.SDK_DORSANO_TW5
                    )
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else
            {
                btnChangeAccount.SetActive(false);
                Debug.Log("User center off.");
            }

            // Runs after InitLabel has set the default change-account text, so these channels keep
            // their own wording.
            if (GameConst.IsYingYongBao() || GameConst.IsBrateZoTw())
            {
                btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView_1000");
            }

            // The background is 564 high when the change-account button is visible and 500
            // otherwise.
            if (btnChangeAccount.gameObject.activeSelf || GameConst.IsBrateZoTw())
            {
                diban.height = 564;
            }
            else
            {
                diban.height = 500;
            }

            // For the IsBrateZoTw channel, the bind button is enabled only while TwCheckNeedBind
            // reports binding is still needed; otherwise it is greyed out with another label. The
            // change-account, bind and support buttons are all forced visible, while other
            // channels hide bind and support.
            if (GameConst.IsBrateZoTw())
            {
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_1100");
                    btnTwBind.isEnabled = true;
                }
                else
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_1200");
                    btnTwBind.isEnabled = false;
                }
                btnChangeAccount.SetActive(true);
                btnTwBind.SetActive(true);
                btnCustomer.SetActive(true);
            }
            else
            {
                btnTwBind.SetActive(false);
                btnCustomer.SetActive(false);
            }

            // Any exception from reading saved settings is caught and dropped, so Init still
            // reaches its last step.
            try
            {
                Singleton<SystemSettingMode>.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception)
            {
            }
            btnChangeRole.SetActive(false); //暂时关闭
        }

        /// <summary>
        /// Sets default texts for three toggles and the change-account button. Init calls this
        /// before its channel checks so they can override the button text.
        /// </summary>
        void InitLabel()
        {
            togMusic.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Music");
            togAudio.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Audio");
            togPlayer.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.OtherPlayer");
            btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView.ChangeAccount");
        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // Requests the current line each time the panel opens, then copies the mode into the
            // toggles. Music and sound count as on for any non-zero volume, and the player and
            // chat toggles show the inverse of the hide flags. When an assignment changes a
            // toggle, its onChange handler runs and writes back, so a stored music volume of 30 on
            // a toggle that was off becomes 50.
            Singleton<SystemSettingMode>.Instance.RequestMy_instance();
            ShowText();
            togPlayer.value = !Singleton<SystemSettingMode>.Instance.HidePlayer;
            togAudio.value = !(Singleton<SystemSettingMode>.Instance.EffectVolumn == 0);
            togMusic.value = !(Singleton<SystemSettingMode>.Instance.SceneVolumn == 0);
            togChat.value = !Singleton<SystemSettingMode>.Instance.HideMainViewChat;
            togVWorld.value = Singleton<SystemSettingMode>.Instance.WorldVoice;
            togVGuild.value = Singleton<SystemSettingMode>.Instance.GuildVoice;
            togVTeam.value = Singleton<SystemSettingMode>.Instance.TeamVoice;
            togVPrivate.value = Singleton<SystemSettingMode>.Instance.PrivateVoice;
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Saving on close persists every change the handlers made while the panel was open.
            Singleton<SystemSettingMode>.Instance.SaveSystemSettingToLocal();
        }

        #region 点击事件
        private void ChangeAccountOnClick(GameObject go)
        {
            // The IsBrateZoTw channel first shows the login view with "other"; the SDK user center
            // is then called for every channel.
            if (GameConst.IsBrateZoTw())
            {
                AppNet.main.ShowTencentLoginView("other");
            }
            MySDKManager.SDKUserCenter();
        }

        private void ChangeRoleOnClick(GameObject go)
        {
        }

        private void TwBindOnClick(GameObject go)
        {
            //绑定角色
            if (GameConst.IsBrateZoTw())
            {
                // Binding goes through RoleMode with a localized text argument; the button is
                // visible and enabled only for this channel while binding is needed.
                Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
            }
        }

        private void CustomerOnClick(GameObject go)
        {
            // Passes the "CustomerService" command with an empty argument to the SDK extension
            // call.
            MySDKManager.extFunc("CustomerService", string.Empty);
        }

        private void ChangePasswordOnClick(GameObject go)
        {
            passwordObj.SetActive(true);
        }

        private void ConfirmChgPswOnClick(GameObject go)
        {
            // Checks run in order and stop at the first failure: empty old password, then either
            // new field empty, then the two new entries differing. Only when all pass are the old
            // and new passwords sent to the SDK.
            if (string.IsNullOrEmpty(inpOldPsw.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("old password is empty");
                return;
            }
            if (string.IsNullOrEmpty(inpNewPsw.value) || string.IsNullOrEmpty(inpNewPsw1.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
                return;
            }
            if (inpNewPsw.value != inpNewPsw1.value)
            {
                EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
                return;
            }
            EngAndroidSDKManager.GetInstance().CallChgPswApi(inpOldPsw.value, inpNewPsw.value);
        }

        private void CDKeyOnClick(GameObject go)
        {
            Singleton<CdKeyView>.Instance.OpenView();
        }

        /// <summary>
        /// On sets scene volume to 50 and off sets 0; HandleAfterOpenView treats any non-zero value
        /// as on.
        /// </summary>
        void MusicOnClick()
        {
            if (togMusic.value)
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 50;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 0;
            }
        }

        void WorldVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.WorldVoice = togVWorld.value;
        }

        void GuildVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.GuildVoice = togVGuild.value;
        }

        void TeamVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.TeamVoice = togVTeam.value;
        }

        void PrivateVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.PrivateVoice = togVPrivate.value;
        }
       
        /// <summary>
        /// Only the toggle turning on writes GameQuality; its partner turning off runs its own
        /// handler too, but that handler does nothing.
        /// </summary>
        void togQuality0Click()
        {
            if (togQuality0.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_FILTER;
            }
        }

        void togQuality1Click()
        {
            if (togQuality1.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_GOOD;
            }
        }

        /// <summary>
        /// Sound effects use 70 when on and 0 when off.
        /// </summary>
        void AudioOnClick()
        {
            if (togAudio.value)
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 70;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 0;
            }
        }

        /// <summary>
        /// The toggle means "show", so the stored flag is its inverse; the chat handler below works
        /// the same way.
        /// </summary>
        void PlayerOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HidePlayer = !togPlayer.value;
        }

        void OpenChatOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HideMainViewChat = !togChat.value;
        }

        void ShowText()
        {
            // Account id and client version are appended to localized prefixes.
            labAccid.text = LanguageManager.GetWord("SystemSettingView.AccountId") + MeVo.instance.Id;
            labVersion.text = LanguageManager.GetWord("SystemSettingView_100") + ClientUpdate.localVersionStr;
        }
        void updateFenXianView()
        {
            // The list reference read here is captured by every row's click handler on the first
            // build, so the rows keep using that list.
            List<uint> list_instance = Singleton<SystemSettingMode>.Instance.MyMap_instance;
            if (!IsinitItem)
            {
                for (int i = 0; i < list_instance.Count; i++)
                {
                    GameObject item = NGUITools.AddChild(fenXianParent, fenXianItem);
                    // Row names carry their index zero-padded to three digits, so index 7 becomes
                    // "007". The click handler parses the name back to 7 to pick the list entry.
                    // Labels are 1-based, so that row reads 8.
                    item.name = string.Format("{0:D3}", i);
                    NGUITools.FindInChild<UILabel>(item, "label").text = (i + 1).ToString() + LanguageManager.GetWord("SystemSettingView_500");
                    item.GetComponent<Button>().onClick = delegate(GameObject go)
                    {
                        // Picking the line the player is already on only shows a message; any
                        // other pick sends a switch request with that line's id.
                        if (list_instance[int.Parse(item.name)] == Singleton<SystemSettingMode>.Instance.My_instance)
                        {
                            MessageManager.Show(LanguageManager.GetWord("SystemSettingView_600"));
                            return;
                        }
                        //请求换分线
                        Singleton<SystemSettingMode>.Instance.RequestMyMap_instance(list_instance[int.Parse(item.name)]);
                    };
                }
                // The template is hidden only after all clones exist, so it stays out of the list
                // while the clones remain as created.
                fenXianItem.SetActive(false);
                IsinitItem = true;
            }
            // Reposition runs on every call, so the grid lays out the rows each time the button is
            // pressed.
            fenxiangrid.Reposition();
        }

        public void UpdateMyInstance()
        {
            // Turns the current line id into its 1-based position in the mode's list and shows it
            // on the line button.
            uint myInstance = Singleton<SystemSettingMode>.Instance.My_instance;
            int ListNum = getListNum(myInstance);
            lblFenXian.text = ListNum.ToString() + LanguageManager.GetWord("SystemSettingView_700");
        }

        public void UpdateInstanceOk(uint myInstance)
        {
            // Closes every open view, this panel included, then reports the new line's position.
            ViewManager.CloseAllView();
            int ListNum = getListNum(myInstance);
            MessageManager.Show(LanguageManager.GetWord("SystemSettingView_800") + ListNum.ToString() + LanguageManager.GetWord("SystemSettingView_900"));
        }
        /// <summary>
        /// Returns the 1-based index of the id in MyMap_instance, or 1 when the id is absent or the
        /// list is empty. With [101, 102, 103], id 103 gives 3 and id 999 gives 1.
        /// </summary>
        private int getListNum(uint myInstance)
        {
            List<uint> myMap_instance = Singleton<SystemSettingMode>.Instance.MyMap_instance;
            int num = 1;
            for (int i = 0; i < myMap_instance.Count; i++)
            {
                if (myMap_instance[i] == myInstance)
                {
                    num = i + 1;
                    break;
                }
            }
            return num;
        }
        #endregion
    }
}
