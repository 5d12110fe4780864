/*
 * A tabbed activity screen: each left-hand tab (daily login, level, fight-point, online, bind, fb
 * invite, invitation code, cdkey, payback, wx, and one tab per announcement) shows its own
 * right-hand panel. Opening the view asks ActivityMode for every data set, hides the view and
 * shows the waiting screen. ActivityMode then raises dataUpdated with a numeric code, and
 * UpdateHandler applies that code's data to the matching ActivityRewardView. Code 3, the online
 * gift data, is what shows the view again and picks the starting tab. CheckBoxStateChange swaps
 * the visible panel and the description text whenever a tab is switched on. Update runs the online
 * gift countdown and closes the view if it was never shown again.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.module.test;
using Com.Game.Utils;
using UnityEngine;
using com.game.module.LoginAward;
using com.game.vo;
using Proto;
using PCustomDataType;
using Com.Game.Module.CommonNewItemsAlert;
using static com.game.Main;
using com.game.consts;
using LitJson;
using com.game.manager;
using com.game.utils;

namespace Com.Game.Module.Activity
{
    public class ActivityView : BaseView<ActivityView>
    {
        /// <summary>
        /// Only LOGIN, LEVEL and ONLINE are handled when code 3 picks the starting tab, and
        /// showGongGao sets GongGao when there are announcements; any other value leaves the tab
        /// selection unchanged.
        /// </summary>
        public enum ActivityType
        {
            LOGIN,
            LEVEL,
            ONLINE,
            TEST_PAYBACK,
            CDKEY,
            GongGao,
            ZhanLi,
            FbInvite,
        }
        private UIToggle tab_zx;
        private UIToggle tab_wx;
        private UIToggle tab_dj;
        private UIToggle tab_zl;
        private UIToggle tab_dl;
        private UIToggle tab_payback;
        private UIToggle tab_cdkey;
        private UIToggle tab_invite;
        private UIToggle tab_bind;
        private UIToggle tab_fbinvite;
        /// <summary>
        /// The toggle that last switched on, taken from UIToggle.current in CheckBoxStateChange and
        /// compared against each tab field to choose the panel.
        /// </summary>
        private UIToggle curTab;
        private UIToggle tab_yq;
		private UIScrollView tabScrollView;
		private UIGrid tabGrid;
		private GameObject paybackObj;
        private GameObject weixinObj;
        public UIDragScrollView scrollView;
        private GameObject fbInviteObj;
        private UILabel descLabel;
        /// <summary>
        /// Initpos and InitScrollPos hold the announcement panel's clip offset and world position
        /// from when showGongGao built the tabs, so each announcement tab can scroll back to the
        /// top.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;
        private Button btnClose;
        /// <summary>
        /// The tab to select when code 3 first shows the view; OpenView sets it and showGongGao
        /// changes it to GongGao.
        /// </summary>
        ActivityType defType = ActivityType.LOGIN;
        private int initNum;


        /// <summary>
        /// This panel is built from the right_yq child in Init and is hidden on close, when feature
        /// 20002 is off, or in TW_CHECK mode.
        /// </summary>
        private ActivityInvitationCodeView invitationCode= new ActivityInvitationCodeView();

        /// <summary>
        /// A one-shot callback run the next time daily login data (code 1) arrives; before it runs,
        /// guideButton is set to the first login claim button that can be pressed.
        /// </summary>
        public EventDelegate.Callback GuideAwardCallback;
        public Button guideButton;

        /// <summary>
        /// Maps a reward type id to its panel: 1000004 right_zx, 1000003 right_dj, 1000120
        /// right_dl, 1000005 right_zl, 1000006 right_bind, 1000010 right_fbinvite. UpdateHandler
        /// and CheckBoxStateChange index it directly, so all six keys must be added in Init.
        /// </summary>
        private Dictionary<int, ActivityRewardView> viewDic = new Dictionary<int, ActivityRewardView>();
		/// <summary>
		/// 在线礼包红点
		/// </summary>
		private UISprite hhhd_zx;
		/// <summary>
		/// 登录红点
		/// </summary>
		private UISprite hhhd_dl;
		/// <summary>
		/// 微信关注红点头像
		/// </summary>
		private UISprite hhhd_wx;
        /// <summary>
        /// 等级红点
        /// </summary>
        private UISprite hhhd_dj;
        /// <summary>
        /// /充值红点
        /// </summary>
        private UISprite hhhd_payback;
        /// <summary>
        /// /战力红点
        /// </summary>
        private UISprite hhhd_zl;
        
        /// <summary>
        /// /绑定账号红点
        /// </summary>
        private UISprite hhhd_bind;

        private UISprite hhhd_yq;

		private UIScrollView paybackScrollView;
        private UIToggle[] tabGongGao;
        private GameObject gongGaoObj;
        private GameObject tab_gonggao;
        private GameObject descObj;
        private UILabel lblGongGao;
        private UILabel lblTitle;
        private UIScrollView activityScrollview;
        private UIPanel scrollPanel;

		public ActivityView()
		{

		}

        public override string url
        {
            get
            {
                return "UI/Activity/ActivityView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// Returning true makes the view go through Destroy, so Init runs again and rebuilds every
        /// panel the next time the view opens.
        /// </summary>
        public override bool isDestroy {
            get {
                return true;
            }
        }

        /// <summary>
        /// Drops the references Init looked up and empties the panel map so the next Init starts
        /// fresh; it also clears the shared CdKeyView instance.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            btnClose = null;
            this.scrollView = null;
            this.descLabel = null;

			this.tab_zx = null;
			this.tab_dj = null;
			this.tab_dl = null;
            this.tab_cdkey = null;
            this.tab_payback = null;
            this.tab_zl = null;
            this.tab_fbinvite = null;
            this.hhhd_zx = null;
			this.hhhd_dj = null;
			this.hhhd_dl = null;
            this.hhhd_payback = null;
			this.paybackScrollView = null;
			this.tabScrollView = null;
			this.tabGrid = null;
			// Init fills this map with Add, which throws on a key that is already present, so the
			// map has to be empty before Init runs again.
			this.viewDic.Clear ();
			this.paybackObj = null;
            this.tabGongGao = null;
            CdKeyView.Instance.Clear();
        }

        protected override void Init()
        {
            this.btnClose = this.FindInChild<Button>("btn_close");
            // Both the close button and the hidden-view check in Update go through CloseView.
            this.btnClose.onClick = delegate(GameObject obj) {
                this.CloseView();
            };
            this.scrollView = this.FindInChild<UIDragScrollView>("bg/jinshukuang/diban");
            this.descLabel = this.FindInChild<UILabel>("desc/label");
            descObj = FindChild("desc");

            this.fbInviteObj = FindChild("invitehead");
            this.fbInviteObj.SetActive(false);
            // The share and invite buttons sit in the invitehead header, which is hidden here and
            // shown only while the fb invite tab is selected.
            this.FindInChild<Button>("invitehead/btn_fb_share").onClick = fbshareOnClick;
            this.FindInChild<Button>("invitehead/btn_fb_invite").onClick = inviteOnClick;
            // The line share button is hidden, but its click handler is still attached, so showing
            // the button again is enough to enable it.
            this.FindInChild<Button>("invitehead/btn_line_share").SetActive(false);
            this.FindInChild<Button>("invitehead/btn_line_share").onClick = lineShareOnClick;

            tab_yq = this.FindInChild<UIToggle>("left/grid/999_yq");
            tab_zx= this.FindInChild<UIToggle>("left/grid/904tab_zx");
			tab_dj = this.FindInChild<UIToggle>("left/grid/902tab_dj");
			tab_zl = this.FindInChild<UIToggle>("left/grid/902tab_zl");
			tab_dl = this.FindInChild<UIToggle>("left/grid/901tab_dl");
			tab_wx= this.FindInChild<UIToggle>("left/grid/903tab_wx");
			tab_cdkey= this.FindInChild<UIToggle>("left/grid/906tab_cdkey");
            tab_bind = this.FindInChild<UIToggle>("left/grid/907tab_bind");
			tab_payback = this.FindInChild<UIToggle>("left/grid/905tab_payback");
            tab_gonggao = FindChild("left/grid/tab000");
            tab_fbinvite = this.FindInChild<UIToggle>("left/grid/908tab_fbinvite");

            // Every tab carries a child sprite named hhhd that serves as its red dot; most of them
            // start hidden, and UpdateHandler switches them on as the data arrives.
            hhhd_yq = this.FindInChild<UISprite>(tab_yq.gameObject, "hhhd");
            hhhd_zx = this.FindInChild<UISprite>(tab_zx.gameObject, "hhhd");
			hhhd_wx = this.FindInChild<UISprite>(tab_wx.gameObject, "hhhd");
			hhhd_dj = this.FindInChild<UISprite>(tab_dj.gameObject, "hhhd");
			hhhd_dl = this.FindInChild<UISprite>(tab_dl.gameObject, "hhhd");
            hhhd_payback = this.FindInChild<UISprite>(tab_payback.gameObject, "hhhd");
            hhhd_zl = this.FindInChild<UISprite> (tab_zl.gameObject, "hhhd");
            hhhd_bind = this.FindInChild<UISprite> (tab_bind.gameObject, "hhhd");
            
			NGUITools.SetActive (this.hhhd_zx, false);
			NGUITools.SetActive (this.hhhd_dj, false);
			NGUITools.SetActive (this.hhhd_dl,false);
            NGUITools.SetActive(this.hhhd_zl, false);
			// The wx and payback red dots depend on flags that CheckBoxStateChange sets the first
			// time the tab is viewed, so once a tab has been viewed its dot stays off when the
			// view is rebuilt.
			NGUITools.SetActive (this.hhhd_wx, !Singleton<ActivityMode>.Instance.isWeiXinSee);
			NGUITools.SetActive (this.hhhd_bind, false);
            NGUITools.SetActive(this.hhhd_yq, false);
            NGUITools.SetActive (this.hhhd_payback,!Singleton<ActivityMode>.Instance.isTestModeSee);

            this.tabScrollView = this.FindInChild<UIScrollView>("left");
            this.tabGrid = this.FindInChild<UIGrid> ("left/grid");
            // Each time the grid lays out its tabs again (after a tab is shown or hidden), the tab
            // list scrolls back to its start.
            tabGrid.onReposition += this.tabScrollView.ResetPosition;
            // The payback tab exists only in test mode, and only in that mode is scrolling of the
            // tab list switched on.
            if(Singleton<ActivityMode>.Instance.isTestMode)
            {
                this.tab_payback.SetActive(true);
                this.tabScrollView.enabled = true;
            }
            else
            {
                this.tab_payback.SetActive(false);
            }

			this.tabGrid.Reposition ();
            // One handler serves all the fixed tabs. It receives both on and off changes and works
            // out from UIToggle.current which tab changed.
            this.tab_zx.onStateChange = this.tab_wx.onStateChange=this.tab_dj.onStateChange=this.tab_dl.onStateChange = this.tab_payback.onStateChange = this.tab_cdkey.onStateChange = this.tab_zl.onStateChange = this.tab_bind.onStateChange = this.tab_fbinvite.onStateChange = this.tab_yq.onStateChange = this.CheckBoxStateChange;

            // Each ActivityRewardView is given its type before buildView, and the panel is stored
            // under that type so it can be found by the same id later.
            ActivityRewardView rewardView = new ActivityRewardView();
            rewardView.type = 1000004;
            rewardView.buildView(FindChild("right_zx"));
            viewDic.Add(rewardView.type,rewardView);

            rewardView = new ActivityRewardView();
            rewardView.type = 1000003;
            rewardView.buildView(FindChild("right_dj"));
            viewDic.Add(rewardView.type, rewardView);

            rewardView = new ActivityRewardView();
            rewardView.type = 1000120;
            rewardView.buildView(FindChild("right_dl"));
            viewDic.Add(rewardView.type, rewardView);


            rewardView = new ActivityRewardView();
            rewardView.type = 1000005;
            rewardView.buildView(FindChild("right_zl"));
            viewDic.Add(rewardView.type, rewardView);

            rewardView = new ActivityRewardView();
            rewardView.type = 1000006;
            rewardView.buildView(FindChild("right_bind"));
            viewDic.Add(rewardView.type, rewardView);

            rewardView = new ActivityRewardView();
            rewardView.type = 1000010;
            rewardView.buildView(FindChild("right_fbinvite"));
            viewDic.Add(rewardView.type, rewardView);
            
            invitationCode.buildView(FindChild("right_yq"));
            
            paybackObj = FindChild("right_payback");
            this.paybackObj.SetActive(false);
            weixinObj = FindChild("right_wx");
            gongGaoObj = FindChild("right_gonggao");
            lblGongGao = this.FindInChild<UILabel>("right_gonggao/panel/gonggao");
            lblTitle = this.FindInChild<UILabel>("right_gonggao/desc/label");
            activityScrollview = this.FindInChild<UIScrollView>("right_gonggao/panel");
            scrollPanel = this.activityScrollview.GetComponent<UIPanel>();
            // The wx tab needs WeixinGift data to fill its text and items, so with no gift, or
            // when IsFantiVer is true, the tab and its panel are hidden.
            if (Singleton<ActivityMode>.Instance.WeixinGift == null || GameConst.IsFantiVer())
            {
                this.tab_wx.SetActive(false);
                weixinObj.SetActive(false);
            }
            else
            {
                this.tab_wx.FindInChild<UILabel>("name").text = Singleton<ActivityMode>.Instance.WeixinGift.title;
            }

            // When IsBrateZoTw is false, the fb invite and bind tabs are hidden along with their
            // panels. When it is true, the bind tab shows until its reward state is Get.
            if (!GameConst.IsBrateZoTw())
            {
                this.tab_fbinvite.SetActive(false);
                this.tab_bind.SetActive(false);
                viewDic[1000010].Hide();
                viewDic[1000006].Hide();
            }
            else
            {
                this.tab_fbinvite.SetActive(true);
                this.tab_bind.SetActive(Singleton<ActivityMode>.Instance.BindAccountRewardState != BindAcountAwardType.Get);
            }

            if (GameConfig.isFuncOpen(20002))
            {
                this.tab_yq.SetActive(true);
            }
            else
            {
                this.tab_yq.SetActive(false);
                this.invitationCode.Hide();
            }
            // This check comes after the ones above, so in TW_CHECK mode it hides bind, fb invite
            // and invitation code whatever the earlier checks did.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.tab_fbinvite.SetActive(false);
                this.tab_bind.SetActive(false);
                this.tab_yq.SetActive(false);
                this.invitationCode.Hide();
            }
            CdKeyView.Instance.gameObject = FindChild("right_cdkey");
            GameObject go = FindChild("invite");
            if (go != null){go.SetActive(false);}

            // Lays the grid out once more now that the tabs have been shown or hidden, which also
            // resets the tab scroll through onReposition.
            this.tabGrid.Reposition();
        }

        //注册单例中事件代理
        public override void RegisterUpdateHandler()
        {
            // The online tab starts hidden, and code 3 shows it only while some online gift is
            // still unclaimed.
            this.tab_zx.SetActive(false);
            Singleton<ActivityMode>.Instance.dataUpdated += this.UpdateHandler;
        }

        //注销单例中事件代理
        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= this.UpdateHandler;
        }

        /// <summary>
        /// The online gift countdown seen on the last check, copied from OnlineGiftTime by codes 3
        /// and 4. Zero or less stops Update from requesting data again until new data resets it.
        /// </summary>
        float lastTime = 0;

        public override void Update()
        {
            // HandleAfterOpenView hides the view until data arrives. If the waiting screen has
            // closed and the view is still hidden, nothing will show it, so the view closes
            // itself.
            if (this.gameObject != null && !this.gameObject.activeSelf && !Singleton<WaitingView>.Instance.IsOpened)
            {
                this.CloseView();
                return;
            }
            // The countdown is checked once every 60 frames, and only while it is still running.
            if (lastTime > 0 && Time.frameCount % 60 == 0)
            {

                // Takes the model's value once it has fallen at least one second below the stored
                // one. For example, with lastTime 5 and OnlineGiftTime 3.4, lastTime becomes 3.4.
                if (lastTime - Singleton<ActivityMode>.Instance.OnlineGiftTime >= 1)
                {
                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                }

                // When the countdown reaches zero the next gift may be claimable, so fresh online
                // data is requested. Its code 3 reply resets lastTime.
                if (lastTime <= 0)
                {
                    Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
                }
            }

            // The online red dot is refreshed every frame, so it follows ShowOnlineGiftTips even
            // between data events.
            NGUITools.SetActive(hhhd_zx, Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
        }

        /// <summary>
        /// 数据更新完成时处理函数
        /// 处理数据更新的绑定事件
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="code">Code.</param>
		
        private void UpdateHandler(object sender, int code)
        {
            ActivityRewardView view;
            ActivityItem item;
            // Codes handled here: 1/2 daily login info and claim, 3/4 online info and claim, 5/6
            // level info and claim, 8/9 fight-point info and claim, 13 bind state, 14/15 invite
            // info, 7 announcements. Any other code is ignored.
            switch (code)
            {
                //每日签到更新       
                case 1:
                    // When the login reward is closed or has ended, its tab is hidden and
                    // setTabTrue moves the selection to another visible reward tab.
                    this.tab_dl.SetActive( Singleton<ActivityMode>.Instance.DlRewardIsOpen);
                    if (!Singleton<ActivityMode>.Instance.DlRewardIsOpen)
                    {
                        this.setTabTrue();
                    }
                    else
                    {
                        view = viewDic[1000120];
                        if (Singleton<ActivityMode>.Instance.LoginIsEnd)
                        {
                            this.tab_dl.SetActive(false);
                            view.Hide();
                            this.setTabTrue();
                        }
                        else
                        {
                            // Status lists the claimed days as numbers starting at 1, so day d is
                            // status index d-1.
                            foreach (byte i in Singleton<ActivityMode>.Instance.Status)
                            {
                                view.setItemStatus(i-1, StatusReward.hadGet);
                            }
                            NGUITools.SetActive (this.hhhd_dl, false);
                            // Every day up to today that is neither claimed nor open becomes
                            // claimable and turns the red dot on. For example, Day 3 with Status
                            // {1} leaves index 0 claimed and makes indices 1 and 2 claimable.
                            for (int i = 0; i < Singleton<ActivityMode>.Instance.Day; i++)
                            {
                                if (view.statusList[i] == StatusReward.canNotGet)
                                {
                                    view.setItemStatus(i, StatusReward.Get);
                                    NGUITools.SetActive (this.hhhd_dl, true);
                                }
                            }
                            // The guide button is looked for after the statuses are set, so the
                            // button texts match the current state. The first visible, enabled
                            // button whose label equals ActivityView_200 is chosen.
                            if (GuideAwardCallback != null)
                            {
                                foreach (ActivityItem i in view.itemDic.Values)
                                {
                                    Button btn = i.btn_get;
                                    if (btn.gameObject.activeSelf && btn.isEnabled && btn.label.text == LanguageManager.GetWord("ActivityView_200"))
                                    {
                                        guideButton = btn;
                                        break;
                                    }
                                }
                                // The callback runs even if no matching button was found, in which
                                // case guideButton keeps its earlier value. It is cleared so it
                                // fires only once.
                                GuideAwardCallback();
                                GuideAwardCallback = null;
                            }
                            view.InitItemList();
                            // This break leaves the whole switch once the login panel is rebuilt.
                            break;
                        }
                        
                        
                    }
                    
                    
                    break;
                //每日登陆领取
                case 2:
                    view = viewDic[1000120];//将得道奖品在当前领取列表中的顺序标记为已领取
                    // Today is always the day being claimed, so Day 4 gives index 3. This index is
                    // also the key used to find the item for the reward alert below.
                    byte index = (byte)(Singleton<ActivityMode>.Instance.Day - 1);//当前天索引
                    view.setItemStatus(index, StatusReward.hadGet);
                    Singleton<ActivityMode>.Instance.LoginTips = false;
                    for (int i = 0; i < Singleton<ActivityMode>.Instance.Day; i++)
                    {
                        if (view.statusList[i] != StatusReward.hadGet)//数据更改步骤顺序在tips之前不然会出错
                        {
                            Singleton<ActivityMode>.Instance.LoginTips = true;
                            break;
                        }
                    }
                    // The claimed day's item containers are shown in the shared new-items alert
                    // with the login title.
                    item = view.itemDic[index];//从DIC中找到领取的那个物品Container将其装入数组中并冲入公共奖励界面
                    CommonNewItemsAlertView.Instance.setGoodsList(item.itemContainerList);
                    CommonNewItemsAlertView.Instance.addComplete();
                    CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("ActivityView_100"));

                    NGUITools.SetActive (this.hhhd_dl, Singleton<ActivityMode>.Instance.LoginTips);
                    view.itemCreater.Reposition();//重新排序item 不然顺序会出问题
                    break;
                //在线礼包
                case 3:
                    view = viewDic[1000004];
                    // OnlineGiftList holds the ids of claimed gifts, so the tab stays visible
                    // while fewer gifts are claimed than the panel lists. The panel shows only
                    // when, in addition, the tab is selected.
                    this.tab_zx.SetActive((Singleton<ActivityMode>.Instance.OnlineGiftList.Count < view.giftList.Count)); // 是否还有可领取的
                    view.view.SetActive (tab_zx.value && (Singleton<ActivityMode>.Instance.OnlineGiftList.Count < view.giftList.Count));
                    this.tabGrid.Reposition();
                    // The view is still hidden only on the first code 3 after HandleAfterOpenView,
                    // which is how a first opening is told apart from later refreshes.
                    bool opening = !this.gameObject.activeInHierarchy;
                    if (opening)
                    {
                        this.gameObject.SetActive(true);
                        // Turning on the tab for defType triggers CheckBoxStateChange, which fills
                        // the description and binds the scroll area for that tab.
                        switch (defType)
                        {
                            case ActivityType.LEVEL:
                                tab_dj.value = true;
                                break;
                            case ActivityType.LOGIN:
                                tab_dl.value = true;
                                
                                break;
                            case ActivityType.ONLINE:
                                tab_zx.value = true;
                                break;
                        }
                    }
                    // The view is visible now, so the waiting screen can go. Update's self-close
                    // check no longer applies once the view is active.
                    Singleton<WaitingView>.Instance.CloseView();
                    // Restarts the countdown that Update watches, so it asks for data again when
                    // the next gift comes due.
                    lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                    NGUITools.SetActive (this.hhhd_zx, Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    for (int i = 0; i < view.giftList.Count; i++)
                    {
						// Gift ids start at 1, so index i is claimed when i+1 is in
						// OnlineGiftList. For example, with 6 gifts, claimed {1,2} and
						// OnlineGiftType 3, indices 0 and 1 are claimed, index 2 is claimable, and
						// 3 to 5 keep their status.
						if (Singleton<ActivityMode>.Instance.OnlineGiftList.IndexOf((byte)(i + 1)) != -1)//已经领取的礼包
                            view.setItemStatus(i,StatusReward.hadGet);
                        else
						{
 
							if (i < Singleton<ActivityMode>.Instance.OnlineGiftType)//如果已经领取规则数据赋予可领取的状态
                            {
								view.setItemStatus(i, StatusReward.Get);
							}
                                
                            if (opening)//打开时选中在线礼包，之后的刷新不改玩家所选
                            {
                                tab_zx.value = true;
                                gongGaoObj.SetActive(false);
                                descObj.SetActive(true);
                            }
                        }
                    }
                    view.InitItemList();
                    break;
				//领取礼包返回结果
				case 4:
                    view = viewDic[1000004];
                    // The newest claim is the last id in OnlineGiftList, and its index is that id
                    // minus 1. For example, claimed {1,2,3} gives index 2.
                    byte index2 = (byte)(Singleton<ActivityMode>.Instance.OnlineGiftList[Singleton<ActivityMode>.Instance.OnlineGiftList.Count - 1] - 1);//当前天索引
                    view.setItemStatus(index2, StatusReward.hadGet);//将领取的setitem状态改为已领取
                    // Only an index inside the gift list has an item to show in the reward alert,
                    // and only then does the countdown restart for the next gift.
                    if (index2 < view.giftList.Count)
                    {
                        lastTime = Singleton<ActivityMode>.Instance.OnlineGiftTime;
                        item = view.itemDic[index2];
                        CommonNewItemsAlertView.Instance.setGoodsList(item.itemContainerList);
                        CommonNewItemsAlertView.Instance.addComplete();
                        CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("ActivityView_300"));
                    }


                    NGUITools.SetActive(this.hhhd_zx, Singleton<ActivityMode>.Instance.ShowOnlineGiftTips);
                    view.itemCreater.Reposition();
                    break;
                case 5:
                    view = viewDic[1000003];
                    // When the level reward has ended, its tab and panel are hidden, and the
                    // selection moves to another visible reward tab.
                    if (Singleton<ActivityMode>.Instance.LeveIsEnd)
                    {
                        this.tab_dj.SetActive(false);
                        view.Hide();
                        this.setTabTrue();
                        break;
                    }else
                    {
                        int len = 0;
                        for (int i = 0; i < view.giftList.Count; i++)
                        {
                            // Each gift's type is its level threshold. Every gift the player's
                            // level has reached becomes claimable, and len counts them.
                            if (view.giftList[i].type <= MeVo.instance.Level)
                            {
                                view.setItemStatus(i, StatusReward.Get);
                                len++;
                            }
                        }

                        // LevelGiftList holds the claimed ids starting at 1; a 0 entry is skipped.
                        // Claimed status overrides the claimable status set just above.
                        foreach (byte id in Singleton<ActivityMode>.Instance.LevelGiftList)
                        {
                            if (id > 0)
                            {
                                view.setItemStatus(id - 1, StatusReward.hadGet);
                            }
                        }
                        // The red dot shows when more thresholds are reached than gifts are
                        // claimed. For example, thresholds 10, 20, 30 at level 25 give len 2, and
                        // with claimed {1} the dot shows.
                        Singleton<ActivityMode>.Instance.LevelTips = len > Singleton<ActivityMode>.Instance.LevelGiftList.Count;

                        NGUITools.SetActive(this.hhhd_dj, Singleton<ActivityMode>.Instance.LevelTips);
                        view.InitItemList();
                    }
                    
                    break;
                //等级奖励领取
                case 6:

                    view = viewDic[1000003];
                    // LevelGiftType is the id, starting at 1, of the gift just claimed. The tip is
                    // then worked out again from whether any claimable status is left.
                    view.setItemStatus(Singleton<ActivityMode>.Instance.LevelGiftType - 1, StatusReward.hadGet);
                    Singleton<ActivityMode>.Instance.LevelTips = false;
                    foreach (StatusReward s in view.statusList)
                    {
                        if (s == StatusReward.Get)
                        {
                            Singleton<ActivityMode>.Instance.LevelTips = true;
                            break;
                        }
                    }
                    NGUITools.SetActive(this.hhhd_dj, Singleton<ActivityMode>.Instance.LevelTips);
                    CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("ActivityView_400"));
                    // The same id minus 1 is the key of the claimed item, whose containers fill
                    // the reward alert.
                    item = view.itemDic[(byte)(Singleton<ActivityMode>.Instance.LevelGiftType - 1)];
                    CommonNewItemsAlertView.Instance.setGoodsList(item.itemContainerList);
                    CommonNewItemsAlertView.Instance.addComplete();

                    view.itemCreater.Reposition();
                    break;
				//战力礼包
			
			    case 8:
				    view = viewDic[1000005];
				    // This is the same flow as the level gifts (code 5), but each gift's type is
				    // compared with MeVo.instance.FightPoint instead of the player's level.
				    if (Singleton<ActivityMode>.Instance.ZhanIsEnd)
                    {
                        this.tab_zl.SetActive(false);
					    view.Hide();
                        this.setTabTrue();
                    }
                    else
                    {

					    int	len = 0;
					    for (int i = 0; i < view.giftList.Count; i++) {
						    if (view.giftList [i].type <= MeVo.instance.FightPoint) {
                                    view.setItemStatus(i, StatusReward.Get);
							    len++;
						    }
					    }

                        foreach (byte id in Singleton<ActivityMode>.Instance.ZhanliGiftList)
					    {
						    if (id > 0) {
                                    view.setItemStatus(id - 1, StatusReward.hadGet);
						    }
					    }

                        // The fight-point red dot shows when more thresholds are reached than
                        // entries in ZhanliGiftList.
                        Singleton<ActivityMode>.Instance.ZhanliTips = len > Singleton<ActivityMode>.Instance.ZhanliGiftList.Count;
                        NGUITools.SetActive(this.hhhd_zl, Singleton<ActivityMode>.Instance.ZhanliTips);
					    view.InitItemList();
                    }
                    
                    break;
			    //战力礼包领取
			    case 9:
				    view = viewDic[1000005];
                    // ZhanliGiftType is the claimed gift's id starting at 1, so the status index
                    // and the item key are both that id minus 1.
                    view.setItemStatus((int)Singleton<ActivityMode>.Instance.ZhanliGiftType - 1, StatusReward.hadGet);
				    Singleton<ActivityMode>.Instance.ZhanliTips = false;
				    foreach (StatusReward s in view.statusList) {
					    if (s == StatusReward.Get) {
						    Singleton<ActivityMode>.Instance.ZhanliTips = true;
						    break;
					    }
				    }
                    NGUITools.SetActive(this.hhhd_zl, Singleton<ActivityMode>.Instance.ZhanliTips);
				    CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("ActivityView_1000"));
                    item = view.itemDic[(byte)(Singleton<ActivityMode>.Instance.ZhanliGiftType - 1)];
				    CommonNewItemsAlertView.Instance.setGoodsList(item.itemContainerList);
				    CommonNewItemsAlertView.Instance.addComplete();

				    view.itemCreater.Reposition();
				    break;
                case 13:
                    // Once the bind reward state is anything other than Not, its tab and panel go,
                    // the selection moves, and the tab grid closes the gap.
                    view = viewDic[1000006];
                    if(Singleton<ActivityMode>.Instance.BindAccountRewardState != BindAcountAwardType.Not)
                    {
                        view.Hide();
                        this.tab_bind.SetActive(false);
                        setTabTrue();
                        this.tabGrid.Reposition();
                    }
                    break;
                case 14:
                case 15:
                    view = viewDic[1000010];
                    // The description shows the current invite count after the ActivityView_1200
                    // text.
                    descLabel.text = LanguageManager.GetWord("ActivityView_1200") + Singleton<ActivityMode>.Instance.InviteNum;
                    for (int i = 0; i < view.giftList.Count; i++) {
                        // FbInviteRewards is read by the same index as giftList, so it needs at
                        // least as many entries. State 0 marks a gift as claimed; otherwise a gift
                        // is claimable once InviteNum reaches its type.
                        if (Singleton<ActivityMode>.Instance.FbInviteRewards[i].state == 0)
                        {
							view.setItemStatus(i, StatusReward.hadGet);
                        }else if (view.giftList[i].type <= Singleton<ActivityMode>.Instance.InviteNum) {
                            view.setItemStatus(i, StatusReward.Get);
                        }
                    }
                    // Code 15 keeps the existing items and only lays them out again, while code 14
                    // rebuilds the list.
                    if (code == 15)
                        view.itemCreater.Reposition();
                    else
                        view.InitItemList();
                    break;

                case 7:
                    this.showGongGao();
                    break;
            }
            
        }

        /// <summary>
        /// True once OnlineGiftType has reached 6 or more.
        /// </summary>
        public bool CheckAllGet()
        {
            return Singleton<ActivityMode>.Instance.OnlineGiftType >= 6;
        }

        /// <summary>
        /// 打开界面时执行
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Each request answers later through dataUpdated. The view stays hidden behind the
            // waiting screen until the online data (code 3) shows it again.
            Singleton<ActivityMode>.Instance.ApplyDayInfo();
            Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyFbInviteInfo();
            // The announcement tabs are built before any data arrives, so when showGongGao selects
            // one, that choice is already in place when code 3 shows the view.
            this.showGongGao();
            this.gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// 关闭界面时执行
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Closing hides the invitation code panel and closes the cdkey view, which the cdkey
            // tab opened.
            invitationCode.Hide();
            Singleton<CdKeyView>.Instance.CloseView();
        }

		private void CheckBoxStateChange(bool state){
			// Switching a tab off does nothing; only the newly selected tab does any work.
			if(state){
                // Font size 18 and left pivot are restored on every switch, because the wx tab
                // changes them to 22 and centered.
                descLabel.fontSize = 18;
                descLabel.pivot = UIWidget.Pivot.Left;
                this.curTab = UIToggle.current;
                fbInviteObj.SetActive(false);
                if (this.curTab == this.tab_yq)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                }
                else if (this.curTab == this.tab_zx)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_500");
                    CdKeyView.Instance.CloseView();
                    ActivityRewardView view = viewDic[1000004];
                    // The shared drag area under the background is pointed at the selected panel's
                    // scroll view, so a drag there scrolls the list that is showing.
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (this.curTab == this.tab_dj)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_600");
                    CdKeyView.Instance.CloseView();
                    ActivityRewardView view = viewDic[1000003];
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (this.curTab == this.tab_dl)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_700");
                    CdKeyView.Instance.CloseView();
                    ActivityRewardView view = viewDic[1000120];
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (this.curTab == this.tab_zl)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1100");
                    CdKeyView.Instance.CloseView();
                    ActivityRewardView view = viewDic[1000005];
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (this.curTab == this.tab_payback)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    // The payback scroll view is looked up on each selection. Setting
                    // isTestModeSee keeps the payback red dot hidden when Init runs again.
                    paybackScrollView = FindInChild<UIScrollView>("right_payback/panel");
                    descLabel.text = LanguageManager.GetWord("ActivityView_800");
                    NGUITools.SetActive (this.hhhd_payback, false);
                    CdKeyView.Instance.CloseView();
                    Singleton<ActivityMode>.Instance.isTestModeSee = true;
                }
                else if (this.curTab == this.tab_cdkey)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_900");
                    CdKeyView.Instance.OpenView();

                }
                else if (this.curTab == this.tab_wx)
                {
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    // The wx tab centers larger text. The next switch to any tab puts back the
                    // default size and alignment.
                    descLabel.fontSize = 22;
                    descLabel.pivot = UIWidget.Pivot.Center;
                    descLabel.text = Singleton<ActivityMode>.Instance.WeixinGift.top;
                    FindInChild<UILabel>(weixinObj, "time").text = TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.WeixinGift.startTime) + "~" + TimeUtil.GetTimeYyyymmdd2(Singleton<ActivityMode>.Instance.WeixinGift.endTime);
                    FindInChild<UILabel>(weixinObj, "rule").text = Singleton<ActivityMode>.Instance.WeixinGift.rule;
                    FindInChild<UILabel>(weixinObj, "way").text = Singleton<ActivityMode>.Instance.WeixinGift.way;
                    // At most three gift items are shown, in slots named items/0 to items/2; if
                    // there are fewer goods, the extra slots are left as they were.
                    for (var i =0; i<3 && i < Singleton<ActivityMode>.Instance.WeixinGift.goods.Count; i++)
                    {
                        ItemContainer itemContainer = FindChild(weixinObj, "items/" + i).AddMissingComponent<ItemContainer>().initContainer();
                        itemContainer.setGoods((uint)Singleton<ActivityMode>.Instance.WeixinGift.goods[i].key, 0, true);
                        itemContainer.setItemCount((uint)Singleton<ActivityMode>.Instance.WeixinGift.goods[i].val, true);
                        itemContainer.updateGoodsSprite();
                    }
                    NGUITools.SetActive (this.hhhd_wx, false);
                    Singleton<ActivityMode>.Instance.isWeiXinSee = true;
                }
                else if(this.curTab == this.tab_bind){
                    descObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1500");
                    ActivityRewardView view = viewDic[1000006];
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    this.scrollView.scrollView.ResetPosition();
                    // The single bind reward is always shown as claimable; code 13 removes the tab
                    // once its state changes.
                    view.setItemStatus(0, StatusReward.Get);
                    view.InitItemList();
                }
                else if (this.curTab == this.tab_fbinvite)
                {
                    this.fbInviteObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1300") + Singleton<ActivityMode>.Instance.InviteNum;
                    ActivityRewardView view = viewDic[1000010];
                    this.scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    this.scrollView.scrollView.ResetPosition();
                    view.InitItemList();
                }
                else
                {
                    // Any other toggle is treated as an announcement tab, found by reference in
                    // tabGongGao. A toggle not in that array changes nothing but curTab.
                    if(tabGongGao != null)
                    {
                        for(int i = 0; i < tabGongGao.Length ; i++)
                        {
                            if(curTab == tabGongGao[i])
                            {
                                // The announcement scroll returns to the offset and position
                                // captured in showGongGao, so each announcement starts at its top.
                                this.scrollPanel.clipOffset = Initpos;
                                this.activityScrollview.transform.position = InitScrollPos;
                                CdKeyView.Instance.CloseView();
                                descObj.SetActive(false);
                                gongGaoObj.SetActive(true);
                                // showGongGao names each announcement toggle after its order
                                // number, and that name is parsed back to look the notice up.
                                PActivityNotice notice = Singleton<ActivityMode>.Instance.GetGongGaoInfo(ushort.Parse(curTab.name));
                                lblTitle.text = notice.title;
                                lblGongGao.text = notice.content;
                                break;
                            }
                        }
                    }
                }
			}
		}
        /// <summary>
        /// defType goes back to LOGIN on a plain open; it is read later, when code 3 shows the
        /// view.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            defType = ActivityType.LOGIN;
        }

        /// <summary>
        /// Opens the view with a chosen starting tab, which code 3 applies when it first shows the
        /// view.
        /// </summary>
        public void OpenView(ActivityType type)
        {
            base.OpenView();
            defType = type;
        }

        /// <summary>
        /// Scrolls a reward panel so the first item in itemDic order with claimable status sits
        /// half an item below the panel's top edge. It does nothing when no item is claimable.
        /// </summary>
        private void MoveToNextCanGet(ActivityRewardView view)
        {
            UIPanel panel = view.view.GetComponent<UIPanel>();
            foreach (ActivityItem iter in view.itemDic.Values)
            {
                if (iter.status == StatusReward.Get)
                {
                    float itemHeight = 130;
                    //养成习惯先加后减
                    Vector3 locPos = panel.transform.localPosition + new Vector3(panel.clipOffset.x, panel.clipOffset.y);
                    var worldCornersSrc = panel.worldCorners;
                    // worldCorners[1] is the top-left corner of an NGUI panel. Only the vertical
                    // gap between the item and that corner is kept, so the panel moves up or down
                    // only.
                    Vector3 fixVec = iter.transform.position - worldCornersSrc[1];
                    fixVec.x = 0;
                    fixVec.z = 0;
                    panel.transform.position -= fixVec;
                    fixVec = panel.transform.localPosition;
                    // Moves the panel down by half of an assumed 130-unit item height, which is 65
                    // units.
                    fixVec.y -= itemHeight * 0.5f;
                    panel.transform.localPosition = fixVec;
                    // The clip offset moves by the opposite amount to the panel, so the visible
                    // window stays put and the content appears scrolled. For example, if local y
                    // goes from 0 to 200 with locPos y 0, the clip offset y becomes -200.
                    panel.clipOffset = locPos - panel.transform.localPosition;
                    break;
                }
            }
        }
        /// <summary>
        /// 默认显示公告
        ///
        /// </summary>
        private void showGongGao()
        {
            // With announcements present, one tab is cloned from the tab000 template for each
            // notice. Without them, the template and the announcement panel are hidden.
            if (Singleton<ActivityMode>.Instance.isGongGao)
            {
                Proto.GiftActivityNoticeMsg_29_40 msg = Singleton<ActivityMode>.Instance.gongGaoMsg;
                tabGongGao = null;

                tabGongGao = new UIToggle[msg.info.Count];
                for (int i = 0; i < msg.info.Count; i++)
                {
                    // Each clone is parented to the tab grid with zero position and unit scale, so
                    // the grid's Reposition at the end lays it out.
                    GameObject itemObj = UnityEngine.Object.Instantiate(tab_gonggao) as GameObject;
                    itemObj.gameObject.transform.parent = tabGrid.transform;

                    itemObj.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
                    itemObj.gameObject.transform.localScale = UnityEngine.Vector3.one;

                    UIToggle toggle = itemObj.GetComponent<UIToggle>();
                    if(toggle != null)
                    {
                        toggle.SetActive(true);
                        // The toggle is named after the notice's order number, and
                        // CheckBoxStateChange parses that name back to fetch the notice.
                        toggle.name = msg.info[i].order.ToString();
                        toggle.onStateChange = this.CheckBoxStateChange;
                        tabGongGao[i] = toggle;
                        toggle.gameObject.FindInChild<UILabel>("name").text = msg.info[i].tag;
                    }
                }
                // The first announcement tab is selected and defType becomes GongGao, so the view
                // opens on the announcements; an unclaimed online gift in code 3 can still switch
                // it to the online tab.
                tabGongGao[0].value = true;
                defType = ActivityType.GongGao;
                // The announcement scroll's clip offset and position are captured here so that
                // later tab switches can restore them.
                Initpos = scrollPanel.clipOffset;
                InitScrollPos = activityScrollview.gameObject.transform.position;
            }
            else
            {
                tab_gonggao.SetActive(false);
                gongGaoObj.SetActive(false);
            }
            tabGrid.Reposition();
        }

        /// <summary>
        /// 设置tab为true
        /// </summary>
        private void setTabTrue()
        {
            // Sets value true on every tab in this list whose GameObject is active, in the order
            // dl, dj, zl, zx, so that after one reward tab is hidden another one is selected.
            UIToggle[] arr2 =
            {
                this.tab_dl, this.tab_dj, this.tab_zl, this.tab_zx
            };
            foreach (UIToggle t in arr2)
            {
                if (t.gameObject.activeSelf)
                {
                    t.value = true;
                }
            }
            
        }

        public void inviteOnClick(GameObject go)
        {
            // When the invitable friend list is not loaded yet, the SDK is asked for it through
            // extFunc; once it is loaded, the friend list view opens.
            if (Singleton<ActivityMode>.Instance.InvitableFbfriends == null)
            {
				MySDKManager.extFunc("getInvitableFriends", string.Empty);
            }
            else
            {
				Singleton<FbFriendListView>.Instance.OpenView();
            }
        }

        public static void lineShareOnClick(GameObject go)
        {
            // The line share text is sent to the SDK as a JSON object with one content field.
            var json = new JsonData();
            json["content"] = (JsonData)LanguageManager.GetWord("ActivityView_1400");
            MySDKManager.extFunc("lineshare", JsonMapper.ToJson(json));
        }

        public static void fbshareOnClick(GameObject go)
        {
            // The fb share request is a JSON object with title, explain, desc, toUrl and imageUrl
            // fields, handed to the SDK as a string; desc is always an empty string.
            var json = new JsonData();

            json["title"] = (JsonData)LanguageManager.GetWord("ActivityView_1700");
            json["explain"] = (JsonData)"緣起於人與狐的相遇，始於一場拯救！五千萬華人推薦仙俠小說改編，【五千年以前】帶您體驗最唯美仙俠世界！";
            json["desc"] = (JsonData)(string.Empty);
            json["toUrl"] = (JsonData)"http://www.portal.example/html/game/";
			json["imageUrl"] =(JsonData)"https://www.cdn.example/uploads/share.png";
            MySDKManager.extFunc("fbshare", JsonMapper.ToJson(json));
        }

        /// <summary>
        /// This handler only closes the view, the same as the close button.
        /// </summary>
        private void pv(GameObject obj)
        {
            this.CloseView();
        }
    }
}
