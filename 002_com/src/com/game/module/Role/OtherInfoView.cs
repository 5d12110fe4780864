/*
 * Window for viewing another player, hosting OtherPropertyView and OtherEquipList.
 * OpenView(playerId) only sends a request; the window opens once RoleMode raises
 * UPDATE_OTHER_INFO, and UPDATE_OTHER_EQUIP refreshes the equipment panel. The constructor
 * subscribes both handlers and Destroy removes them. Opening or closing this window opens or
 * closes both child views.
 */
using Com.Game.Module.Role;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.data;
using com.game.Public.Confirm;

namespace Com.Game.Module.Role
{
    class OtherInfoView : BaseView<OtherInfoView>
    {
        /// <summary>
        /// Only the property toggle is used; Init hides the other four toggles and the Skill,
        /// Fashion and Wing panels.
        /// </summary>
        public UIToggle ckb_shuxing;
        public UIToggle ckb_skill;
        public UIToggle ckb_wing;
        public UIToggle ckb_fashion;
        public UIToggle ckb_lightWeapon;

        public Button btn_close;

        private int currentId = 0;

        /// <summary>
        /// Id of the viewed player, kept by OpenView.
        /// </summary>
        private ulong playerId;

        public OtherInfoView()
        {
            // 查看请求(3_3)的应答到来时打开界面、刷新装备：界面打开前就要收到
            Singleton<RoleMode>.Instance.dataUpdated += UpdatePlayerInfoHandler;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateEquipHandler;
        }

        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool IsFullUI
        {
            get{ return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            base.Destroy();
			// Both child singletons are cleared here, because their objects sit under this window.
			Singleton<OtherPropertyView>.Instance.Clear();
			Singleton<OtherEquipList>.Instance.Clear();
            // destroyed on closing, this instance is dropped: the next one answers 3_3, not this one too
            Singleton<RoleMode>.Instance.dataUpdated -= UpdatePlayerInfoHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateEquipHandler;
        }

        protected override void Init()
        {

            btn_close = FindInChild<Button>("btn_close");
            btn_close.clickDelegate += CloseView;
            ckb_shuxing = FindInChild<UIToggle>("left/ckb_shuxing");
            ckb_skill = FindInChild<UIToggle>("left/ckb_skill");
            ckb_wing = FindInChild<UIToggle>("left/ckb_wing");
            ckb_fashion = FindInChild<UIToggle>("left/ckb_fashion");
            ckb_lightWeapon = FindInChild<UIToggle>("left/ckb_lightWeapon");
            // The property view takes this prefab's Property child as its object, so the
            // assignment must precede HandleAfterOpenView opening it.
            Singleton<OtherPropertyView>.Instance.gameObject = FindChild("Property");

			ckb_shuxing.value = true;
			ckb_skill.SetActive(false);
			ckb_wing.SetActive(false);
			ckb_fashion.SetActive(false);
			ckb_lightWeapon.SetActive(false);
			FindChild("Skill").SetActive(false);
			FindChild("Fashion").SetActive(false);
			FindChild("Wing").SetActive(false);
        }
        ///打开查看其他玩家信息界面
        public void OpenView(ulong playerId)
        {
            // Viewing oneself opens the player's own role view instead and sends no request.
            if (MeVo.instance.Id == playerId)
            {
                Singleton<RoleView>.Instance.OpenProView();
                return;
            }
            this.playerId = playerId;            
            // Nothing opens here; UpdatePlayerInfo opens the window when the reply data arrives.
            Singleton<RoleControl>.Instance.RequestOtherInfo(playerId);
        }
        //打开界面后的处理
        protected override void HandleAfterOpenView()
        {
			// OtherEquipList reparents itself under this window's transform when it opens, so this
			// window must already exist.
			Singleton<OtherEquipList>.Instance.OpenView();
			Singleton<OtherPropertyView>.Instance.OpenView();

            // Hides the team copy match model while this window is open; HandleBeforeCloseView
            // shows it again.
            Singleton<Com.Game.Module.TeamCopy.TeamCopyMatchView>.Instance.ShowModel(false, 0);
        }

        protected override void HandleBeforeCloseView()
        {
			Singleton<OtherEquipList>.Instance.CloseView();
			Singleton<OtherPropertyView>.Instance.CloseView();

            Singleton<Com.Game.Module.TeamCopy.TeamCopyMatchView>.Instance.ShowModel(true, 2);
            // Chat is closed only when the match view and chat are both open.
            if (Singleton<Com.Game.Module.TeamCopy.TeamCopyMatchView>.Instance.IsOpened && Singleton<Com.Game.Module.Chat.ChatView>.Instance.IsOpened)
                    Singleton<Com.Game.Module.Chat.ChatView>.Instance.CloseView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        public override void RegisterUpdateHandler()
        {
        }
        public override void CancelUpdateHandler()
        {
        }
        /// <summary>
        /// 消息处理 装备
        /// </summary>
        private void UpdateEquipHandler(object sender,int code)
        {
            // Ignores every other RoleMode code.
            if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_EQUIP)
            {
                UpdateEquipInfo();
            }
        }
        /// <summary>
        /// 消息处理 基础信息、属性
        /// </summary>
        private void UpdatePlayerInfoHandler(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_INFO)
            {
                UpdatePlayerInfo();
            }
        }
        //更新装备
        private void UpdateEquipInfo()
        {
            Singleton<OtherEquipList>.Instance.updatePanel();
        }

        private void UpdatePlayerInfo()
        {
            // The argument-free OpenView is the base open, not the request overload above, so no
            // new request is sent.
            if (!IsOpened)
            {
                OpenView();
            }
            Singleton<OtherPropertyView>.Instance.updatePanel();           
        }
    }
}
