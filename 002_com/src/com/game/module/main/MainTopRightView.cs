/*
 * Builds and maintains the main screen's top-right button cluster: a grid of top buttons, a column
 * of right-hand buttons, a slide-out function menu and a share list, each wired to open another
 * view. Init looks up every widget, wires the click handlers and ends with InitButtonOpen, which
 * fills the master button lists and does the first layout. UpdateButtonOpenStatus is the only
 * caller of the positioning methods: it filters a master list into its opened list by first-pay
 * state, guide progress and check mode, then places the survivors. modifyButtonList, the model
 * event handlers and Update add or remove buttons from the master lists and relay out, while
 * Update also refreshes the red-dot sprites once per second. The menu, the share list and the
 * guide each assign their own method to the single UICamera.UIGlobalClickHandler slot, so only the
 * latest assignment receives outside clicks.
 */
using static com.game.Main;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Com.Game.Module.AutoShieldView;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Manager;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Role;
using com.game.module.StarMaze;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TopList;
using Com.Game.Module.Waiting;
using com.game.module.WildBoss;
using com.game.module.SystemData;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.Public.LocalVar;
using com.game.module.Task;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.GiftLuckyRoulette;
using com.game.module.TurnPlate;
using com.game.module.GuildBattle;
using com.game.module.Guide;
using com.game.module.InvestPlan;
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.LoginAward;
using com.game.module.Mail;
using com.game.module.Mall;
using com.game.module.marry;
using com.game.module.PVPLd;
using com.game.module.Quiz;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.Store;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.module.login;
using com.game.vo;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.main;
using com.game.module.Experience;
using com.u3d.bases.display;

namespace com.game.module.main
{
    public class MainTopRightView : BaseView<MainTopRightView>
    {
        private const int MaxGuideTaskId = 100020;

        /// <summary>
        /// Local x of the first column of the top grid; each later column sits 75 units further
        /// left, so the fifth column (index 4) lands at 171 - 300 = -129.
        /// </summary>
        public const float rightX = 171f;

        /// <summary>
        /// Number of top buttons per row; the opened index i goes to column i % 5 and row i / 5.
        /// </summary>
        public const byte topButtonOneLineMax = 5;

        /// <summary>
        /// Local y of the lowest right-hand button; each further opened button stacks 70 units
        /// higher.
        /// </summary>
        public const float bottomY = -101.5f;

        /// <summary>
        /// Last whole-second value of the online-gift timer pushed to the label; it starts at -1,
        /// so the first non-negative timer value differs and refreshes the label.
        /// </summary>
        private int lastSecond = -1;
        public bool isAutoRoad = false;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        private TaskModel _taskMode;
        public Button btn_cangbaoge;
        public Button btnCopy;
        public Button btnLoginReward;
        public Button btnRank;
        public Button btnArena;
        public Button btnLilian;
        public Button btnChongzhi;
        public Button btnMail;
        public Button btnFriend;
        public Button btnHongBao;
        public Button btnSign;
        public Button btnWing;
        public Button btnTitle;
        public Button btnSetting;
        public Button btnGongNeng;
        public Button btnShouChong;
        public Button btnTouZi;
        public Button btnKFHD;

        public Button btnQQInvite;
        public Button btnVQQInvite;
        public Button btnTlFb;
        GameObject tlFbObj;
        Button btnFbShare;
        Button btnFbInvite;

        public Button btn_wildBoss;
        public Button btn_maze;
        public Button btnFlower;
        public Button btn_roulette;
        public Button btn_act_5;
        public Button btn_act_9;
        public Button btn_act_10;
        public Button btn_act_74;
        public Button btn_act_122;
        public Button btn_act_guildBattle;
        public Button btn_act_daluandou;
        public Button btn_wedding;
        UILabel weddingTime;

        private UISprite hhhd_Sign;
        private UISprite hhhd_Mail;
        private UISprite hhhd_Friend;
        private UISprite hhhd_HongBao;
        private UISprite hhhd_Experience;
        private UISprite hhhd_InvestPlan;

        private UISprite hhd_cangbaoge;
        private UISprite hhd_LoginReward;
        private UISprite hhd_Pay;
        private UISprite hhd_gongneng;
        private UISprite hhd_Shouchong;
        private UISprite hhhd_WingGet;
        private UISprite hhhd_flower;
        private UISprite hhhd_roulette;

        /// <summary>
        /// Online-gift sub-button nested under btnLoginReward and its countdown label;
        /// CountDownOnline shows or hides the button every frame.
        /// </summary>
        private Button _btnZaixian;
        private UILabel _labZaixian;

        /// <summary>
        /// True while the function menu grid is slid in; outside Init only FunctionMenuSwitch
        /// changes it.
        /// </summary>
        private bool gnIsOpen;
        /// <summary>
        /// Mask shown while the function menu is open; its own click handler does nothing, so
        /// outside clicks are handled by globalHandler.
        /// </summary>
        private UIWidgetContainer mask;
        private GameObject gnObj;

        public GameObject petWakeup;

        /// <summary>
        /// Pending guide callback and the object the guide points at; set by SetGuildeGlobaHandler
        /// and consumed once by GuideGlobalHandler or HandleBeforeCloseView.
        /// </summary>
        private UIWidgetContainer.GuideDelegate guideDelegate;
        private GameObject guideObj;

        /// <summary>
        /// True from the moment the wakeup icon's fly-in is scheduled until its tween callback
        /// runs; public so other views can read it.
        /// </summary>
        public bool PetFlying = false;

        /// <summary>
        /// Local x of the menu grid when closed; 0 is the open position, and FunctionMenuSwitch
        /// tweens between the two.
        /// </summary>
        private int VFunctionPosition = 650;


        private float _chongZiTestTime = 0f;

        /// <summary>
        /// Master lists hold every button that may appear in each area, in layout order; the
        /// matching opened lists are cleared and rebuilt from them by CalculateOpenedButton on
        /// every layout pass.
        /// </summary>
        private List<Button> _allButtonsRight;
        private List<Button> _openedButtonsRight;

        private List<Button> _allButtonsTop;
        private List<Button> _openedButtonsTop;

        /// <summary>
        /// Maps a button to a SysGuideVo id; such a button opens only once the current main task
        /// has passed that guide's trigger task.
        /// </summary>
        private Dictionary<Button, int> _buttonGuideRelation;

        /// <summary>
        /// Whether the online gift is ready to claim; it feeds the login-reward red dot in Update.
        /// </summary>
        private bool _showOnlineHit;

        /// <summary>
        /// Time.time after which Update runs its throttled refresh again; each run sets it one
        /// second ahead.
        /// </summary>
        private float nextShowTipsTime = 0;

        /// <summary>
        /// Set once btn_act_74 is clicked while its boss icon is showing, which stops Update from
        /// adding the button back afterwards.
        /// </summary>
        private bool isClickBtn74;

        /// <summary>
        /// Activity type value to its button, filled by setExperienceActBtn, so
        /// UpdateExperienceActBtn can find the button for an event's type.
        /// </summary>
        private Dictionary<int,Button> experienceActBtnDic = new Dictionary<int, Button>();
        /// <summary>
        /// Buttons whose first-show effect has already been started; the layout only triggers the
        /// effect for buttons missing here, and removing a button lets the effect play again when
        /// it next opens.
        /// </summary>
        private Dictionary<Button,bool> dictEffect = new Dictionary<Button, bool>();
        /// <summary>
        /// Looks up every widget by path first, because InitButtonOpen at the end builds its lists
        /// from these fields and the layout methods use them.
        /// </summary>
        protected override void Init()
        {
            
            this.btnLoginReward = FindInChild<Button>("horizontal/btn_denglujiangli");
            this.btnArena = FindInChild<Button>("vertical/btn_fengyunbang");
            this.btnLilian = FindInChild<Button>("horizontal/btn_lilian");
            this.btnShouChong = FindInChild<Button>("horizontal/btn_shouchong");
            this.btnTouZi = FindInChild<Button>("horizontal/btn_czhd");
            this.btnKFHD = FindInChild<Button>("horizontal/btn_kfhd");
            this.btnSign = FindInChild<Button>("horizontal/btn_qiandao");
            this.btnWing= FindInChild<Button>("horizontal/btn_wing");
            this.btn_roulette = FindInChild<Button>("horizontal/btn_roulette");
            this.btn_act_5 = FindInChild<Button>("horizontal/btn_act_49");
            this.btn_act_74 = FindInChild<Button>("horizontal/btn_act_74");
            this.btn_act_9 = FindInChild<Button>("horizontal/btn_act_61");
            this.btn_act_10 = FindInChild<Button>("horizontal/btn_act_62");
            this.btn_act_122 = FindInChild<Button>("horizontal/btn_act_122");
            this.btn_act_guildBattle = FindInChild<Button>("horizontal/btn_act_guildBattle");
            this.btn_act_daluandou = FindInChild<Button>("horizontal/btn_act_daluandou");
            this.btn_wedding = FindInChild<Button>("horizontal/btn_wedding");
            weddingTime = FindInChild<UILabel>("horizontal/btn_wedding/time");
            this.btn_wildBoss = FindInChild<Button>("horizontal/btn_wildBoss");
            this.btn_maze = FindInChild<Button>("horizontal/btn_maze");

            // Each call hides the activity button and registers it under its type value; it stays
            // hidden until a model event or updateActBtnState adds it to the top list.
            setExperienceActBtn(btn_maze, 158);
            setExperienceActBtn(btn_wildBoss, 117);
            setExperienceActBtn(btn_act_5, 49);
            setExperienceActBtn(btn_act_74, 74);
            setExperienceActBtn(btn_act_9, 61);
            setExperienceActBtn(btn_act_10, 62);
            setExperienceActBtn(btn_act_122, 122);
            setExperienceActBtn(btn_act_guildBattle, 75);
            setExperienceActBtn(btn_act_daluandou, 99);
            setExperienceActBtn(btn_wedding, 115);
            this.btnChongzhi = FindInChild<Button>("horizontal/btn_chongzhi");
            this.btn_cangbaoge = FindInChild<Button>("vertical/btn_zhenbaoge");
            
            this.btnQQInvite = FindInChild<Button>("horizontal/btn_qqInvite");
            this.btnGongNeng = FindInChild<Button>("vertical/btn_gongneng");
            // The wakeup icon starts hidden; CheckShowTrumpWakeup decides later whether it shows
            // or flies in.
            this.petWakeup = FindChild("vertical/trumpwakeup");
            petWakeup.SetActive(false);
            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(petWakeup, "item"), 123, ItemType.Trump, null);
            NGUITools.FindInChild<UILabel>(petWakeup, "level").text = LanguageManager.GetWord("MainTopRightView_100");
            this.btnRank = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_paihang");
            this.btnMail = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_youjian");
            this.btnFriend = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_friend");
            this.btnHongBao = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_hongbao");
            this.btnTitle = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_title");
            this.btnSetting = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_setting");
            this.btnVQQInvite = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_QQInvite");
            // btnFriend starts hidden and belongs to neither master list, so nothing in this view
            // shows it again.
            btnFriend.SetActive(false);
            this.btnFlower = FindInChild<Button>("vertical/btn_gongneng/function/grid/btn_flower");
            btnTlFb = FindInChild<Button>("vertical/btn_tlfb");
            btnTlFb.SetActive(false);
            tlFbObj = FindChild("vertical/btn_tlfb/list");
            tlFbObj.SetActive(false);
            btnFbInvite = FindInChild<Button>("vertical/btn_tlfb/list/btn_fb_invite");
            btnFbShare = FindInChild<Button>("vertical/btn_tlfb/list/btn_fb_share");
            btnFbShare.onClick = FbShareOnClick;
            btnFbInvite.onClick = FbInviteOnClick;
            this.btnCopy = FindInChild<Button>("btn_fuben");
            gnObj = FindChild("vertical/btn_gongneng/function/grid");
            // Parks the menu grid at its closed x before first use, so the first toggle slides it
            // in from the side.
            Vector3 v = gnObj.transform.localPosition;
            v.x = VFunctionPosition;
            gnObj.transform.localPosition = v;
            gnIsOpen = false;

            // Red-dot sprites are found by the child name "hhhd" under each button; all start
            // hidden and Update turns them on from model flags.
            hhhd_Sign = NGUITools.FindInChild<UISprite>(btnSign.gameObject, "hhhd");
            hhhd_Mail = NGUITools.FindInChild<UISprite>(btnMail.gameObject, "hhhd");
            hhhd_Friend = NGUITools.FindInChild<UISprite>(btnFriend.gameObject, "hhhd");
            hhhd_HongBao = NGUITools.FindInChild<UISprite>(btnHongBao.gameObject, "hhhd");

            hhhd_Experience = NGUITools.FindInChild<UISprite>(btnLilian.gameObject, "hhhd");
            hhhd_InvestPlan = NGUITools.FindInChild<UISprite>(btnTouZi.gameObject, "hhhd");

            hhd_cangbaoge = NGUITools.FindInChild<UISprite>(btn_cangbaoge.gameObject, "hhhd");
            hhd_LoginReward = NGUITools.FindInChild<UISprite>(btnLoginReward.gameObject, "hhhd");
            hhd_Pay = NGUITools.FindInChild<UISprite>(btnChongzhi.gameObject, "hhhd");
            hhd_gongneng = NGUITools.FindInChild<UISprite>(btnGongNeng.gameObject, "hhhd");
            hhd_Shouchong = NGUITools.FindInChild<UISprite>(btnShouChong.gameObject, "hhhd");
            hhhd_WingGet = NGUITools.FindInChild<UISprite>(btnWing.gameObject, "hhhd");
            hhhd_roulette = NGUITools.FindInChild<UISprite>(btn_roulette.gameObject, "hhhd");
            hhhd_flower = NGUITools.FindInChild<UISprite>(btnFlower.gameObject, "hhhd");
            this._btnZaixian = FindInChild<Button>("horizontal/btn_denglujiangli/btn_zaixianjiangli");
            this._labZaixian = FindInChild<UILabel>("horizontal/btn_denglujiangli/btn_zaixianjiangli/value");
            this._btnZaixian.onClick = this.ZaiXianBtnClick;

            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = MaskOnClick;
            mask.SetActive(false);

            NGUITools.SetActive(hhhd_Sign, false);
            NGUITools.SetActive(hhhd_Mail, false);
            NGUITools.SetActive(hhhd_Friend, false);
            NGUITools.SetActive(hhhd_HongBao, false);
            NGUITools.SetActive(hhhd_InvestPlan, false);

            NGUITools.SetActive(hhd_cangbaoge, false);
            NGUITools.SetActive(hhd_LoginReward, false);
            NGUITools.SetActive(hhd_Pay, false);
            NGUITools.SetActive(hhd_gongneng, false);
            NGUITools.SetActive(hhd_Shouchong, false);
            NGUITools.SetActive(hhhd_WingGet, false);
            NGUITools.SetActive(hhhd_flower, false);


            // Only one of btnShouChong and btnChongzhi is visible: the first while the first-pay
            // reward is not yet collected, the second after.
            btnShouChong.SetActive(!Singleton<MallMode>.Instance.firstPayStatus.Equals(MallMode.FirstPayStatus.HASGET));
            btnChongzhi.SetActive(!btnShouChong.gameObject.activeSelf);

            UpdateHuoDongList();
            btn_cangbaoge.onClick = CangbaogeOnClick;
            btnCopy.onClick = CopyOnClick;
            btnLoginReward.onClick = LoginRewardOnClick;
            btnRank.onClick = RankOnClick;
            btnArena.onClick = ArenaOnClick;
            btnLilian.onClick = LilianOnClick;

            
            btnChongzhi.onClick = ChongzhiOnClick;
            btnChongzhi.onPress = ChongzhiOnPress;

            btnMail.onClick = MailOnClick;
            btnFriend.onClick = FriendOnClick;
            btnHongBao.onClick = HongBaoOnClick;
            btnSign.onClick = SignOnClick;
            btnWing.onClick = WingOnClick;
            btnSetting.onClick = SettingOnClick;
            btnTitle.onClick = TitleOnClick;

            btnShouChong.onClick = ShouChongOnClick;
            btnTouZi.onClick = TouZiOnClick;
            btnKFHD.onClick = KaiFuHuoDongOnClick;
            btn_roulette.onClick = RouletteOnClick;
            btnFlower.onClick = FlowerOnClick;

            // Opening the share list also claims the global click handler, so a click anywhere
            // else closes it through globalHandler.
            btnTlFb.onClick = (go) =>
            {
                tlFbObj.SetActive(!tlFbObj.activeSelf);
                if (tlFbObj.activeSelf)
                {
                    UICamera.UIGlobalClickHandler = globalHandler;
                }
            };

            btnGongNeng.onClick = go => { ToggleMenuSwitch(); };
            // btnQQInvite is only wired when it was found; it starts hidden and both invite
            // buttons share one handler.
            if (null != btnQQInvite)
            {
                btnQQInvite.gameObject.SetActive(false);
                btnQQInvite.onClick = QQInviteOnClick;
                btnVQQInvite.onClick = QQInviteOnClick;
            }


            this.showTween = this.FindInChild<TweenPlay>(null);
            Singleton<LuckDrawMode>.Instance.StartTips();
            Singleton<MailMode>.Instance.StartTips();

            // Must run last in Init because it reads the button fields found above and performs
            // the first layout.
            InitButtonOpen();
        }

        /// <summary>
        /// Builds the master lists in display order, applies check-mode visibility and guide
        /// gating, then lays out the top grid and the right column once.
        /// </summary>
        private void InitButtonOpen()
        {
            _openedButtonsRight = new List<Button>();
            _openedButtonsTop = new List<Button>();

            _allButtonsRight = new List<Button>
            {
                btnGongNeng,
                btnArena,
                btn_cangbaoge,
            };
            _allButtonsTop = new List<Button>
            {
                btnLilian,
                btnChongzhi,
                btnShouChong,
                btnLoginReward,
                btnSign,
                btnTouZi,
                btnKFHD,
                btn_roulette
            };
            // The wing button joins the top list only when a wing can be claimed; otherwise it is
            // hidden, and UpdateWingHandler can add it later.
            if (Singleton<WingMode>.Instance.getCanGetWingID() != -1)
                _allButtonsTop.Add(btnWing);
            else
                btnWing.SetActive(false);
            // In TW_CHECK mode the title and rank entries are hidden and the settings entry moves
            // to the left slot at (-238, 0).
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btnTitle.SetActive(false);
                btnRank.SetActive(false);
                btnSetting.transform.localPosition = new Vector3(-238f,0f);
            }
            // btnHongBao shows only outside TW_CHECK mode and when function 84 is open.
            btnHongBao.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && GameConfig.isFuncOpen(84));

            //任务关系
            _buttonGuideRelation = new Dictionary<Button, int>();

            // Values are SysGuideVo ids read by CalculateOpenedButton.
            _buttonGuideRelation.Add(btn_cangbaoge, 17);
            _buttonGuideRelation.Add(btnArena, 22);
            _buttonGuideRelation.Add(btnLilian, 30);

            // Top first, then right; the right pass also ends in CheckShowTrumpWakeup.
            UpdateButtonOpenStatus(true);
            UpdateButtonOpenStatus(false);
        }

        /// <summary>
        /// Adds or removes a button from a master list and immediately relays out that area. For
        /// the top list, removal hides the button only when it was listed and adding ignores a
        /// button already present; for the right list both happen without that check. A null
        /// button, or a call before InitButtonOpen has built the lists, does nothing.
        /// </summary>
        public void modifyButtonList(bool top,Button btn,bool isRemove)
        {
            if (null == btn)
                return;
            if(top)
            {
                if (null == _allButtonsTop)
                    return;
                if(isRemove)
                {
                    if(_allButtonsTop.IndexOf(btn) != -1)
                    {
                        btn.SetActive(false);
                        _allButtonsTop.Remove(btn);
                    }
                }
                else
                {
                    if(_allButtonsTop.IndexOf(btn) == -1)
                        _allButtonsTop.Add(btn);
                }
                UpdateButtonOpenStatus(true);
            }
            else
            {
                if (null == _allButtonsRight)
                    return;
                if(isRemove)
                {
                    btn.SetActive(false);
                    _allButtonsRight.Remove(btn);
                }
                else
                {
                    _allButtonsRight.Add(btn);
                }
                UpdateButtonOpenStatus(false);
            }
        }

        /// <summary>
        /// Recomputes which buttons are open and repositions that area. With flyBtn set, that
        /// button is hidden and snapped to its slot while the other moved buttons are queued in
        /// GuideView.moveButtons instead of being moved directly. Returns early when gameObject is
        /// null.
        /// </summary>
        public void UpdateButtonOpenStatus(bool top,Button flyBtn = null)
        {
            if (null == gameObject)
                return;
            CalculateOpenedButton(top);
            if (top)
                SetButtonPositionTop(flyBtn);
            else
                SetButtonPositionRight(flyBtn);
        }

        /// <summary>
        /// Builds the opened list from the master list in order, skipping whichever first-pay
        /// button is not in use and gating guide-linked buttons on main task progress.
        /// </summary>
        private void CalculateOpenedButton(bool top)
        {
            List<Button> openedBtnList = top ? _openedButtonsTop : _openedButtonsRight;
            List<Button> allButtonsList = top ? _allButtonsTop : _allButtonsRight;
            openedBtnList.Clear();
            //计算当前任务

            int taskType = 800000000;
            // Progress is encoded as TaskId * 10 + trigger type, so keys compare by task id first
            // and trigger type second, as long as trigger types stay below 10; with no current
            // main task the key keeps 800000000. Example: task 100015 with trigger 2 gives
            // 1000152, a guide whose condition starts with 100010 and has trigger 1 gives 1000101,
            // and 1000152 > 1000101 opens the button.
            TaskVo taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (null != taskVo)
                taskType = (int)taskVo.TaskId * 10 + TaskUtil.GetTaskTriggerType(taskVo);
            for (int i = 0; i < allButtonsList.Count; i++)
            {
                Button btn = allButtonsList[i];
                // Mirrors the rule from Init: after first pay is collected btnShouChong is
                // skipped, before that btnChongzhi is, so only one of them takes a slot.
                if (Singleton<MallMode>.Instance.firstPayStatus.Equals(MallMode.FirstPayStatus.HASGET))
                {
                    if (btn == btnShouChong)
                    {
                        continue;
                    }
                }else
                {
                    if (btn == btnChongzhi)
                    {
                        continue;
                    }
                }
                if (_buttonGuideRelation.ContainsKey(allButtonsList[i]))
                {
                    SysGuideVo vo = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[allButtonsList[i]]);
                    // Only the first number of the guide's condition string is used as its task
                    // id.
                    int[] conditionArray = StringUtils.GetArrayStringToInt(vo.condition);
                    int buttonTaskID = conditionArray[0];
                    int buttonTaskType = vo.trigger_type + buttonTaskID * 10;
                    // Strictly greater: a button stays closed while the player is still on the
                    // guide's own task and trigger.
                    if (taskType > buttonTaskType)
                    {
                        openButtonAdd(openedBtnList, allButtonsList[i]);
                    }
                }
                else
                {
                    openButtonAdd(openedBtnList, allButtonsList[i]);
                }
            }
        }

        /// <summary>
        /// Adds a button once only. In TW_CHECK mode the login reward, sign, cangbaoge, title and
        /// wing buttons are never added, so any of them in a master list gets no slot and is hidden
        /// by the layout.
        /// </summary>
        private void openButtonAdd(List<Button> btnList,Button btn)
        {
            if (null == btnList || null == btn || btnList.Contains(btn))
                return;
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (btn == btnLoginReward || btn == btnSign || btn == btn_cangbaoge || btn == btnTitle || btn == btnWing)
                {
                    return;
                }
            }
            btnList.Add(btn);
        }

        /// <summary>
        /// Places opened top buttons in rows of topButtonOneLineMax, filling right to left from
        /// rightX and then downward, and hides every listed button that is not opened. The slot
        /// index i counts only opened buttons, so closed ones leave no gaps.
        /// </summary>
        private void SetButtonPositionTop(Button flyBtn = null)
        {
            float x = 0, y = 0;

            int i = 0;

            float wid = 75f;
            float hig = 75f;

            foreach(Button btn in _allButtonsTop)
            {
                if(_openedButtonsTop.Contains(btn))
                {
                    Vector3 position = btn.transform.localPosition;

                    BoxCollider bCollider = btn.gameObject.GetComponent<BoxCollider>();

                    // Example: the seventh opened button has i = 6, column 6 % 5 = 1 and row 6 / 5
                    // = 1, giving x = -75 + 171 = 96 and y = -75.
                    x = -wid * (i % topButtonOneLineMax) + rightX;

                    y = -(i / topButtonOneLineMax) * hig;

                    if (null == flyBtn)
                    {
                        position.x = x;
                        position.y = y;
                        btn.SetActive(true);
                        btn.transform.localPosition = position;
                        // Activity buttons get the first-show effect once per entry in dictEffect,
                        // and only on a plain layout pass, not during a guide fly-in.
                        if (btn == btn_act_10 || btn == btn_act_9 || btn == btn_act_74 || btn == btn_act_5 || btn == btn_act_122
                            || btn == btn_maze || btn == btn_act_guildBattle || btn == btn_act_daluandou || btn == btn_wedding || btn == btn_wildBoss)
                        {
                            if (!dictEffect.ContainsKey(btn))
                            {
                                dictEffect.Add(btn, true);
                                ShowFirstActEffect(btn, true);
                            }
                        }
                    }
                    else
                    {
                        // During a fly-in the arriving button stays hidden while the others stay
                        // visible; only buttons whose slot changed are moved or queued.
                        btn.SetActive(!(flyBtn == btn));
                        if (position.x != x || position.y != y)
                        {
                            position.x = x;
                            position.y = y;
                            if (flyBtn == btn)
                                btn.transform.localPosition = position;
                            else
                                Singleton<GuideView>.Instance.moveButtons.Add(btn.gameObject, position);
                        }
                    }

                    i++;
                }
                else
                {
                    btn.SetActive(false);
                }

                // Every red dot in the area is hidden after relayout; Update's next
                // once-per-second pass shows those whose flags are still set.
                UISprite temp = NGUITools.FindInChild<UISprite>(btn.gameObject, "hhhd");
                if (null != temp)
                    NGUITools.SetActive(temp, false);
            }
        }

        /// <summary>
        /// Shows the wakeup icon only below level 9. The first time that happens, tracked by the
        /// local flag Pet_Wakeup_Fly_Flag, the icon is hidden, the flag is saved so this runs once,
        /// and the fly-in starts 0.3 seconds later with PetFlying set until it ends.
        /// </summary>
        private void CheckShowTrumpWakeup()
        {
            petWakeup.SetActive(MeVo.instance.Level < 9);
            if (petWakeup.gameObject.activeSelf && !LocalVarManager.GetBool("Pet_Wakeup_Fly_Flag"))
            {
                petWakeup.SetActive(false);
                LocalVarManager.SetBool("Pet_Wakeup_Fly_Flag", true);
                PetFlying = true;
                vp_Timer.In(0.3f, FlyTrumpWakeup);
            }
            else
                PetFlying = false;
        }

        /// <summary>
        /// Moves the icon to world origin, doubles its scale over 0.5 s, shrinks it back after a
        /// further 0.5 s delay, then returns it to its saved local position over 0.6 s before the
        /// callback runs. Scale and local position are captured before the jump to origin so the
        /// tweens can return to them.
        /// </summary>
        private void FlyTrumpWakeup()
        {
            petWakeup.SetActive(true);
            Vector3 temp = petWakeup.transform.localScale;
            Vector3 tempLocal = petWakeup.transform.localPosition;
            petWakeup.transform.position = Vector3.zero;
            Holoville.HOTween.Sequence go = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().Loops(1, Holoville.HOTween.LoopType.Yoyo));
            go.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(temp.x * 2, temp.y * 2, temp.z * 2))));
            go.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", temp).Delay(0.5f)));
            go.Append(Holoville.HOTween.HOTween.To(petWakeup.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", tempLocal).OnComplete(FlyTrumpWakeupCallBack)));
            go.Play();
        }

        /// <summary>
        /// Rechecks the level at the end of the tween, then lets MainLeftView show its task guide
        /// only after the fly-in has finished.
        /// </summary>
        private void FlyTrumpWakeupCallBack()
        {
            petWakeup.SetActive(MeVo.instance.Level < 9);
            PetFlying = false;
            Singleton<MainLeftView>.Instance.ShowTaskGuide();
        }

        /// <summary>
        /// Stacks opened right buttons upward from bottomY in 70-unit steps and hides the rest,
        /// leaving x untouched; three opened buttons sit at y = -101.5, -31.5 and 38.5. It also
        /// runs the wakeup check, so any right-side layout can start the fly-in.
        /// </summary>
        private void SetButtonPositionRight(Button flyBtn = null)
        {
            float y = bottomY;

            foreach (Button btn in _allButtonsRight)
            {
                if (_openedButtonsRight.Contains(btn))
                {
                    Vector3 postion = btn.transform.localPosition;
                    if (null == flyBtn)
                    {
                        btn.SetActive(true);
                        postion.y = y;
                        btn.transform.localPosition = postion;
                    }
                    else
                    {
                        btn.SetActive(!(flyBtn == btn));
                        if (postion.y != y)
                        {
                            postion.y = y;
                            if (flyBtn == btn)
                                btn.transform.localPosition = postion;
                            else
                                Singleton<GuideView>.Instance.moveButtons.Add(btn.gameObject, postion);
                        }
                    }
                    y += 70f;
                }
                else
                {
                    btn.SetActive(false);
                }

                UISprite temp = NGUITools.FindInChild<UISprite>(btn.gameObject, "hhhd");
                if (null != temp)
                    NGUITools.SetActive(temp, false);
            }
            
            CheckShowTrumpWakeup();
        }
        /// <summary>
        /// Only toggles active state without touching the top list, so the next top layout pass can
        /// override what it sets for btnKFHD.
        /// </summary>
        void UpdateHuoDongList()
        {
            btnTouZi.SetActive(true);
            btnKFHD.SetActive(Singleton<RankMode>.Instance.IsShow);
        }

        private void ToggleMenuSwitch()
        {
            FunctionMenuSwitch(!gnIsOpen);
        }

        private void MaskOnClick(GameObject go)
        {
        }

        /// <summary>
        /// Tweens the grid to x 0 when opening or back to VFunctionPosition when closing over 0.2
        /// s, and shows the mask only while open. Opening assigns globalHandler to
        /// UICamera.UIGlobalClickHandler.
        /// </summary>
        void FunctionMenuSwitch(bool open)
        {
            Vector3 temp = gnObj.transform.localPosition;
            if (open)
            {
                temp.x = 0;
            }
            else
            {
                temp.x = VFunctionPosition;
            }
            TweenPosition.Begin(gnObj, 0.2f, temp);
            gnIsOpen = open;
            mask.SetActive(gnIsOpen);

            if (gnIsOpen)
            {
                UICamera.UIGlobalClickHandler = globalHandler;
            }
        }

        /// <summary>
        /// Handles clicks made after the menu or share list opened. Any click not on btnGongNeng
        /// closes an open menu, since btnGongNeng's own handler already toggles it; any click
        /// outside the three share buttons closes an open share list and hides the mask.
        /// </summary>
        void globalHandler(GameObject target)
        {
            if(gnIsOpen && target != btnGongNeng.gameObject)
                ToggleMenuSwitch();
            if(tlFbObj.activeSelf && target != btnTlFb.gameObject && target != btnFbShare.gameObject && target != btnFbInvite.gameObject)
            {
                tlFbObj.SetActive(false);
                mask.SetActive(false);
            }
        }

        /// <summary>
        /// ClickFirstPay is set on MallMode before MallMainView opens on its first-pay page.
        /// </summary>
        void ShouChongOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<MallMode>.Instance.ClickFirstPay = true;
            MallMainView.Instance.OpenView(MallMainView.OpenType.FirstPay);
        }

        void TouZiOnClick(GameObject go)
        {
            mask.SetActive(false);
            ViewManager.CloseAllView(false);
            InvestPlanMainView.Instance.OpenView(InvestPlanMainView.OpenType.Investplan);
        }

        void KaiFuHuoDongOnClick(GameObject go)
        {
            mask.SetActive(false);
            ViewManager.CloseAllView(false);
            TopListActivitiesView.Instance.OpenView();
        }

        void QQInviteOnClick(GameObject go)
        {
            QQInviteFriendView.Instance.bShowProgress = true;
            Singleton<ActivityMode>.Instance.ApplyQQInviteInfo();
            Singleton<WaitingView>.Instance.OpenView();
        }

        void RouletteOnClick(GameObject go)
        {
            mask.SetActive(false);
            ViewManager.CloseAllView(false);
            GiftLuckyRouletteView.Instance.OpenView();
        }
        /// <summary>
        /// Sign, settings and title views open only when OpenLevelLimitManager.CheckOpenState
        /// passes for their function id; otherwise nothing is closed or opened.
        /// </summary>
        void SignOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(16, true))
            {
                ViewManager.CloseAllView();
                LoginAwardView.Instance.OpenView();
            }
        }

        void WingOnClick(GameObject go)
        {
            WingGetView.Instance.OpenView();
        }

        void SettingOnClick(GameObject go)
        {
           if (OpenLevelLimitManager.CheckOpenState(9, true))
            {
                ViewManager.CloseAllView();
                SystemSettingView.Instance.OpenView();
            }
        }

        /// <summary>
        /// Both share-list entries close the list before acting.
        /// </summary>
        void FbShareOnClick(GameObject go)
        {
            tlFbObj.SetActive(false);
            FbInviteView.Instance.FacebookShare();
        }

        void FbInviteOnClick(GameObject go)
        {
            tlFbObj.SetActive(false);
            FbInviteView.Instance.OpenView();
        }

        void TitleOnClick(GameObject go)
        {
            if(OpenLevelLimitManager.CheckOpenState(66, true))
            {
                ViewManager.CloseAllView();
                Singleton<com.game.Module.Title.TitleView>.Instance.OpenView();
            }
        }

        void ZaiXianBtnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.ONLINE);
        }

        void MailOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MailView>.Instance.OpenView();
        }

        void FriendOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<FriendControl>.Instance.OpenView(FriendViewType.MyFriend);
        }

        void HongBaoOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            RedPacketView.Instance.OpenView();
        }

        void ChongzhiOnPress(GameObject go, bool state)
        {
            if(state)
            {
                _chongZiTestTime = Time.time;
            }
        }

        void ChongzhiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();

            MallMainView.Instance.OpenView(MallMainView.OpenType.Pay);
            //长期按超过10秒 直接成功返回
            if(Time.time - _chongZiTestTime >= 10.0f)
            {
                PayView.Instance.TestPay();
            }

            _chongZiTestTime = Time.time;
        }

        void LilianOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ExperienceView.Instance.OpenView();
        }

        void ArenaOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ArenaView.Instance.OpenArenaMainView();
        }

        void RankOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            TopListView.Instance.OpenView();
        }

        void LoginRewardOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ActivityView.Instance.OpenView();
        }

        void CangbaogeOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            LuckDrawView.Instance.OpenView();
        }

        void FlowerOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerLogView>.Instance.OpenView();
        }

        void StoreOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            StoreShopView.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_GERNAL);
        }

        void CopyOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            CopyControl.Instance.RunAndOpenCopy(CopyType.RoadCopy);
        }

        void FuliduoOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(23, true))
            {
                ViewManager.CloseAllView();
                MainActivityListView.Instance.openBenefitView();
            }
        }

        public void ActivityOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(25, true))
            {
                ViewManager.CloseAllView();
                MainActivityListView.Instance.openActivityView();
            }
        }

        /// <summary>
        /// Runs the online countdown each frame, and the rest at most once per second, gated by
        /// nextShowTipsTime.
        /// </summary>
        public override void Update()
        {
            CountDownOnline(RealTime.deltaTime);
            if (Time.time > nextShowTipsTime)
            {
                // When the first-pay state flips, btnChongzhi takes the previous visibility of
                // btnShouChong and the top grid is relaid, so the two swap slots.
                bool temp = btnShouChong.gameObject.activeSelf;
                btnShouChong.SetActive(!Singleton<MallMode>.Instance.firstPayStatus.Equals(MallMode.FirstPayStatus.HASGET));
                if(temp != btnShouChong.gameObject.activeSelf)
                {
                    btnChongzhi.SetActive(temp);
                    UpdateButtonOpenStatus(true);
                }

                btnTouZi.SetActive(true);

                // The roulette button is listed while ActivityNum is positive and removed once it
                // drops to zero; the active-state checks keep this from relaying every second.
                if (null != btn_roulette)
                {
                    if (Singleton<GiftLuckyRouletteMode>.Instance.ActivityNum > 0)
                    {
                        if (!btn_roulette.gameObject.activeSelf)
                        {
                            modifyButtonList(true, btn_roulette, false);
                        }
                    }
                    else
                    {
                        if (btn_roulette.gameObject.activeSelf)
                        {
                            modifyButtonList(true, btn_roulette, true);
                        }
                    }
                }
                // Brings btn_act_74 back whenever the boss icon should show and the button is
                // hidden, unless it has been clicked; nothing in this view clears isClickBtn74.
                if(null !=btn_act_74 && !isClickBtn74 && Singleton<BossRandomMode>.Instance.isShowBossIcon() && !btn_act_74.gameObject.activeSelf)
                {
                    modifyButtonList(true,btn_act_74,false);
                }
                if (GameConfig.FuncMode == FUNCTION_MODE.NORMAL)
                {
                    UpdateHuoDongList();
                }
                nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(hhhd_Mail, Singleton<MailMode>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_HongBao, Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                NGUITools.SetActive(hhhd_flower, Singleton<FlowerMode>.Instance.isShowLogRed);
                NGUITools.SetActive(hhhd_Experience, Singleton<ExperienceMode>.Instance.IsShowTips);
                // The menu button's dot combines the mail, red packet and flower dots of the
                // entries inside its grid, so it signals anything pending behind the closed menu.
                NGUITools.SetActive(hhd_gongneng, Singleton<MailMode>.Instance.ShowTips
                                                        || Singleton<RedPacketMode>.Instance.ShowMainViewTips
                                                        || Singleton<FlowerMode>.Instance.isShowLogRed);
                NGUITools.SetActive(hhd_Pay, Singleton<MallMode>.Instance.ShowTips);//充值

                NGUITools.SetActive(hhhd_InvestPlan, Singleton<InvestPlanMode>.Instance.ShowTips
                    || Singleton<InvestPlanMode>.Instance.isFirstOpen);

                NGUITools.SetActive(hhd_Shouchong, Singleton<MallMode>.Instance.ShowTips);
                // Below level 10 the sign and login-reward dots are not updated, and below 15 the
                // cangbaoge dot is not, so they keep their last state, which is hidden from Init
                // or relayout.
                if (MeVo.instance.Level >= 10)
                {
                    NGUITools.SetActive(hhhd_Sign, Singleton<LoginAwardMode>.Instance.ShowTips);//签到
                    NGUITools.SetActive(hhd_LoginReward, Singleton<ActivityMode>.Instance.LoginTips
                                                            || Singleton<ActivityMode>.Instance.LevelTips
                                                            || this._showOnlineHit
                                                            || Singleton<ActivityMode>.Instance.ZhanliTips);
                }
                if (MeVo.instance.Level >= 15)//仓宝阁
                {
                    NGUITools.SetActive(hhd_cangbaoge, Singleton<LuckDrawMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(11, false));
                }
                // The wing dot needs the wing button to exist and be visible as well as the model
                // flag.
                NGUITools.SetActive(hhhd_WingGet, btnWing!=null && btnWing.gameObject.activeSelf && Singleton<WingMode>.Instance.GetWingSendRed());//翅膀接取
                ShowFirstPayEffect();
                ShowWeddingTime();
            }
        }

        /// <summary>
        /// While the wedding button is enabled, states 2 and 3 show a fixed text; any other state
        /// counts down to countdown measured against Time.realtimeSinceStartup, clamped at 0.
        /// Example: countdown 500 at a realtimeSinceStartup of 380 gives 120 seconds, shown in
        /// minutes and seconds.
        /// </summary>
        private void ShowWeddingTime()
        {
            if (Singleton<MarryMode>.Instance.ShowWeddingBtn)
            {
                if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3)
                {
                     weddingTime.text = LanguageManager.GetWord("MainTopRightView_300");
                }else
                {
                    int countDown = (int)((float)Singleton<MarryMode>.Instance.MarryWeddingStateMsg.countdown - Time.realtimeSinceStartup);
                    if (countDown <= 0)
                    {
                        countDown = 0;
                    }
                    weddingTime.text = TimeUtil.GetTimeMmss(countDown);
                }
            }
        }

        /// <summary>
        /// Prevents a second asset load from starting while one is pending, since Update calls
        /// ShowFirstPayEffect every second.
        /// </summary>
        bool bLoadingEffect = false;
        /// <summary>
        /// Keeps one child named "effect" on btnShouChong in step with MallMode.ShowEffect: it
        /// destroys the child when the flag is off, leaves an existing child alone, and otherwise
        /// loads and attaches a new one.
        /// </summary>
        public void ShowFirstPayEffect()
        {
            if (bLoadingEffect)
            {
                return;
            }

            GameObject effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");

            if (!Singleton<MallMode>.Instance.ShowEffect)
            {
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                    effect = null;
                }
                return;
            }
            else
            {
                if (effect != null)
                {
                    return;
                }
            }
            string url = UrlUtils.GetUIEffectUrl("30060");
            bLoadingEffect = true;

            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                // The flag is cleared before the null check, so a failed load is tried again on
                // the next Update pass.
                bLoadingEffect = false;
                if (obj1 != null)
                {
                    // Looks up the child again after the asynchronous load and destroys any found,
                    // so only the new instance remains.
                    effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");

                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }

                    GameObject go = Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(go, url);
                    // The effect goes to the Viewport layer when this view is on the NGUI layer,
                    // and to TopUI otherwise.
                    switch (LayerMask.LayerToName(gameObject.layer))
                    {
                        case "NGUI":
                            {
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                                break;
                            }
                        default:
                            {
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                                break;
                            }
                    }
                    // The instance stays inactive while it is renamed and reparented; its own
                    // local scale is saved before parenting and restored after, and it sits at (2,
                    // 5, 0) with no rotation.
                    go.SetActive(false);
                    go.name = "effect";
                    Vector3 temp = go.transform.localScale;
                    go.transform.parent = btnShouChong.transform;
                    go.transform.localPosition = new Vector3(2, 5, 0);
                    go.transform.localScale = temp;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            });
        }


        /// <summary>
        /// 默认打开
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Refreshes the online label and dot flag at once instead of waiting for the timer
            // value to change.
            UpdateOnlineInfo(-1);
            // 请求伏魔boss信息
            if (MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(Singleton<BossRandomView>.Instance.panelID))
                Singleton<BossRandomMode>.Instance.RequestOpenView();

            // With payment off, btnChongzhi is hidden directly while it stays in the top list.
            if(!Singleton<LoginMode>.Instance.PaymentOpened)
            {
                btnChongzhi.gameObject.SetActive(false);
            }
            // The whole cluster is hidden on maps of type 7 and on marry maps.
            if (AppMap.Instance.mapParser.MapVo.type == 7)
            {
                this.gameObject.SetActive(false);
            }
            // 结婚地图
            if (AppMap.Instance.mapParser.IsMarryMap)
            {
                this.gameObject.SetActive(false);
            }

            // Syncs the activity buttons with their models on each open, then sets up the share
            // button.
            this.updateActBtnState();
            SetFacebookShare();
        }

        /// <summary>
        /// Each button is removed when its model's flag is false and added when true; every
        /// modifyButtonList call relays the top grid.
        /// </summary>
        private void updateActBtnState()
        {
            modifyButtonList(true, btn_act_5, !Singleton<QuizMode>.Instance.ShowTips);
            modifyButtonList(true, btnKFHD, !Singleton<RankMode>.Instance.IsShow);
            modifyButtonList(true, btn_act_74, !Singleton<BossRandomMode>.Instance.ShowTips);
            modifyButtonList(true, btn_act_9, !Singleton<PVPDuelMode>.Instance.ShowTips);
            modifyButtonList(true, btn_act_10, !Singleton<TeamCopyMode>.Instance.ShowTips);
            modifyButtonList(true, btn_act_122, !Singleton<KingWarMode>.Instance.ShowTips);
            modifyButtonList(true, btn_maze, !Singleton<StarMazeMode>.Instance.ShowTips);
            modifyButtonList(true, btn_act_guildBattle, !Singleton<GuildBattleMode>.Instance.ShowTips);
            modifyButtonList(true, btn_wedding, !Singleton<MarryMode>.Instance.ShowWeddingBtn);
            modifyButtonList(true,btn_wildBoss,!Singleton<WildBossMode>.Instance.isShowIcon);
            bool temp = GameConfig.QQInviteFriend;
            int qLocalValue = GetQQInviteLocalValue();
            // The top invite button is removed when the config flag is off or when today's local
            // value is 1, as stored by SetQQInviteLocalValue.
            modifyButtonList(true,btnQQInvite,!temp || qLocalValue == 1);
            // With invites disabled, the menu's invite entry is hidden and btnHongBao takes its
            // world position.
            if(!temp && btnVQQInvite.gameObject.activeSelf)
            {
                btnVQQInvite.gameObject.SetActive(false);
                btnHongBao.gameObject.transform.position = btnVQQInvite.gameObject.transform.position;
            }
            modifyButtonList(true, btn_act_daluandou, !Singleton<PVPLuanDouMode>.Instance.ShowTips);
        }

        /// <summary>
        /// Reads a per-account, per-day int whose key is accountName followed by Year*372 +
        /// Month*31 + Day of the server time, defaulting to 0. A new day gives a new key, so the
        /// value starts over each day.
        /// </summary>
        private int GetQQInviteLocalValue()
        {
            System.DateTime temp = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int localKey = temp.Year*12*31 + temp.Month*31 + temp.Day;
            int value = LocalVarManager.GetInt(com.game.vo.MeVo.instance.accountName + localKey.ToString(), 0, true);
            return value;
        }

        /// <summary>
        /// Stores 1 under today's key and removes the invite button, so updateActBtnState keeps it
        /// removed for the rest of that server day.
        /// </summary>
        public void SetQQInviteLocalValue()
        {
            System.DateTime temp = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int localKey = temp.Year * 12 * 31 + temp.Month * 31 + temp.Day;
            LocalVarManager.SetInt(com.game.vo.MeVo.instance.accountName + localKey.ToString(), 1, true);
            modifyButtonList(true, btnQQInvite, true);
        }

        /// <summary>
        /// 设置经验活动按钮界面
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="typeValue"></param>
        private void setExperienceActBtn(Button btn,int typeValue)
        {
            // The click handler first removes any first-show effect; then, for btn_act_74 while
            // its boss icon shows, it removes the button and sets isClickBtn74; finally it opens
            // the experience item for typeValue. The button starts hidden and is stored under
            // typeValue, replacing any earlier button with that type.
            btn.onClick = (go) => {
                GameObject effect = NGUITools.FindChild(go, "effect");
                if (effect != null)
                {
                    ShowFirstActEffect(go.GetComponent<Button>(), false);
                }
                if(btn == btn_act_74)
                {
                    if(Singleton<BossRandomMode>.Instance.isShowBossIcon() && btn_act_74.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_act_74, true);
                        isClickBtn74 = true;
                    }
                }
                Singleton<ExperienceMode>.Instance.OpenExperieItem(typeValue);
            };
            btn.SetActive(false);
            experienceActBtnDic[typeValue] = btn;  
            UISprite temp = btn.FindInChild<UISprite>("name");
            // A name sprite without an atlas gets ExperienceAtlas, is made pixel-perfect and has
            // its scale reset to one.
            if (temp != null && temp.atlas == null)
            {
                UIAtlas tempAtlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
                temp.atlas = tempAtlas;
                temp.MakePixelPerfect();
                temp.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 关闭界面的时候
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // A guide callback still pending when the view closes is run once and cleared.
            if (null != guideDelegate)
            {
                guideDelegate();
                guideDelegate = null;
            }
        }
        
        void AddLingshiBtnClick(GameObject go)
        {

        }

        /// <summary>
        /// 注册数据监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes exactly these five handlers, so the two lists must be
            // changed together.
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateActivityInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated += UpdateRankHandler;
            Singleton<WingMode>.Instance.dataUpdated += UpdateWingHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
        }

        /// <summary>
        /// 取消数据监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateActivityInfoHandler;
            Singleton<RankMode>.Instance.dataUpdated -= UpdateRankHandler;
            Singleton<WingMode>.Instance.dataUpdated -= UpdateWingHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam -= UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
        }

        private void UpdateRoleDataHandler(object sender, int code)
        {
            // A player level-up makes ActivityMode recheck its level tips, which feed the
            // login-reward dot.
            if (Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO == code)
            {
                Singleton<ActivityMode>.Instance.checkLevelTips();
            }
        }

        /// <summary>
        /// Maps an event's type to its registered button; state true adds it to the top grid, false
        /// removes it and forgets its first-show effect so the effect plays again when it returns.
        /// Types with no registered button are ignored.
        /// </summary>
        private void UpdateExperienceActBtn(object sender, int code,object param)
        {
            ExperienceActBtnUpdateEvent temp = param as ExperienceActBtnUpdateEvent;
            Button btn = null;
            if (experienceActBtnDic.ContainsKey(temp.type))
            {
                btn = (Button)experienceActBtnDic[temp.type];
            }

            if (btn != null)
            {
                modifyButtonList(true, btn,!temp.state);
                if (!temp.state)
                {
                    dictEffect.Remove(btn);
                }
            }
            
        }

        private void UpdateWingHandler(object sender, int code)
        {
            // On UPDATE_CODE_7 the wing button is listed while a wing can be claimed and removed
            // when getCanGetWingID returns -1.
            if(code == Singleton<WingMode>.Instance.UPDATE_CODE_7)
            {
                modifyButtonList(true,btnWing,Singleton<WingMode>.Instance.getCanGetWingID() == -1);
            }
        }

        private void UpdateRankHandler(object sender, int code)
        {
            // Only code 110 refreshes btnKFHD; other rank codes are ignored.
            if(code == 110)
            {
                UpdateHuoDongList();
            }
        }

        private void UpdateActivityInfoHandler(object sender, int code)
        {
            // Only code 10 changes this view, by rebuilding the share button.
            if (code == 3 || code == 4)
            {
            }
            else if (code == 10)
            {
                SetFacebookShare();
            }
        }

        /// <summary>
        /// btnTlFb is hidden, then shown only for the three SDK_TAI_GARBEREN SDK types; inside it
        /// the share entry shows only when ActivityMode.IsFbShareReward is set.
        /// </summary>
        private void SetFacebookShare()
        {
            btnTlFb.SetActive(false);
            if(MySDKManager.SDKType == GameConst.SDK_TAI_GARBEREN 
                || MySDKManager.SDKType == GameConst.SDK_TAI_GARBEREN_TOTAL
                || MySDKManager.SDKType == GameConst.SDK_TAI_GARBEREN_SPLIT)
            {
                btnTlFb.SetActive(true);
                btnFbShare.SetActive(Singleton<ActivityMode>.Instance.IsFbShareReward);
            }
        }

        /// <summary>
        /// Runs every frame. When the online button is hidden, it is shown again as soon as some
        /// reward is unclaimed; when shown and everything is claimed, it is hidden and the dot flag
        /// cleared; otherwise the label refreshes when the truncated OnlineGiftTime changes or is
        /// zero. Example: 12.7 and then 12.2 both truncate to 12, so the label updates once for
        /// that second.
        /// </summary>
        private void CountDownOnline(float value)
        {
            bool _isGetAll = Singleton<ActivityView>.Instance.CheckAllGet();
            if (!this._btnZaixian.gameObject.activeInHierarchy)
            {
                if (!_isGetAll)
                {
                    this._btnZaixian.SetActive(true);
                }

                return;

            }
            else if (this._btnZaixian.gameObject.activeInHierarchy && _isGetAll)
            {
                _showOnlineHit = false;
                this._btnZaixian.SetActive(false);
                return;
            }
            else
            {

                if (0 == Singleton<ActivityMode>.Instance.OnlineGiftTime || lastSecond != (int)Singleton<ActivityMode>.Instance.OnlineGiftTime)
                {

                    lastSecond = (int)Singleton<ActivityMode>.Instance.OnlineGiftTime;

                    UpdateOnlineInfo(Singleton<ActivityMode>.Instance.OnlineGiftTime);
                }

            }
        }

        /// <summary>
        /// When the gift is ready, the label shows a fixed word and _showOnlineHit is set;
        /// otherwise the time is rounded to the nearest whole second by Convert.ToInt32 and shown
        /// as hours, minutes and seconds.
        /// </summary>
        private void UpdateOnlineInfo(float time)
        {
            if (Singleton<ActivityMode>.Instance.ShowOnlineGiftTips)
            {
                _labZaixian.text = LanguageManager.GetWord("MainTopRightView_200");
                _showOnlineHit = true;
            }
            else
            {
                _showOnlineHit = false;
                _labZaixian.text = TimeUtil.GetTimeHhmmss(System.Convert.ToInt32(time));
            }
        }
        public void EndPlay()
        {

        }

        /// <summary>
        /// Ignores a display that is null or has no GoBase; otherwise opens AutoShieldView before
        /// starting the automatic move toward it.
        /// </summary>
        private void MoveTo(BaseDisplay display)
        {
            if (display == null)
            {
                return;
            }
            if (display.GoBase == null)
            {
                return;
            }
            Singleton<AutoShieldView>.Instance.OpenView();
            AutoRoad.intance.moveTo(display);
        }

        /// <summary>
        /// A click on anything other than guideObj runs the pending guide callback, while a click
        /// on guideObj skips it; either way the pending state is cleared, so the handler acts only
        /// once.
        /// </summary>
        void GuideGlobalHandler(GameObject target)
        {
            if (guideObj != target)
            {
                if (null != guideDelegate)
                    guideDelegate();
            }
            guideDelegate = null;
            guideObj = null;
        }

        /// <summary>
        /// Closes the function menu if it is open, then stores the callback and target and assigns
        /// GuideGlobalHandler to UICamera.UIGlobalClickHandler in place of any earlier handler.
        /// </summary>
        public void SetGuildeGlobaHandler(UIWidgetContainer.GuideDelegate handler, GameObject go)
        {

            if (gnIsOpen)
                ToggleMenuSwitch();
            guideDelegate = handler;
            guideObj = go;
            UICamera.UIGlobalClickHandler = GuideGlobalHandler;
        }

        /// <summary>
        /// Uses the same load-and-attach scheme as ShowFirstPayEffect for any button: false
        /// destroys the button's "effect" child, and true loads a new one only if none exists. The
        /// callback destroys any child it finds before attaching, so overlapping loads still leave
        /// one effect.
        /// </summary>
        public void ShowFirstActEffect(Button btn,bool isShowEffect)
        {
            GameObject effect = NGUITools.FindChild(btn.gameObject, "effect");
            if (!isShowEffect)
            {
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                    effect = null;
                }
                return;
            }
            else
            {
                if (effect != null)
                {
                    return;
                }
            }
            string url = UrlUtils.GetUIEffectUrl("30060");

            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                if (obj1 != null)
                {
                    effect = NGUITools.FindChild(btn.gameObject, "effect");

                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }

                    GameObject go = Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(go, url);
                    switch (LayerMask.LayerToName(gameObject.layer))
                    {
                        case "NGUI":
                            {
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                                break;
                            }
                        default:
                            {
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                                break;
                            }
                    }
                    go.SetActive(false);
                    go.name = "effect";
                    Vector3 temp = go.transform.localScale;
                    go.transform.parent = btn.transform;
                    go.transform.localPosition = new Vector3(2, 5, 0);
                    go.transform.localScale = temp;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            });
        }
    }
}
