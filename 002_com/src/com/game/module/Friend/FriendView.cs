/*
 * Hosts the three-tab friends window and decides which of its sub-views is open. Init stores the
 * row template in FriendListItem.templateGo and hands each singleton sub-view its child
 * GameObject. OpenView records the requested tab, and switchTab sets that tab's UIToggle. The
 * toggle's onStateChange callback reaches updateToggle, which opens one sub-view and closes the
 * other two. Closing the window closes all three sub-views, destroying it clears them, and each
 * frame the apply tab's tip sprite follows FriendMode.ShowTips.
 */
using UnityEngine;
using Com.Game.Module.Friend;
using Com.Game.Module;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    public class FriendView : BaseView<FriendView>
    {
        private UIToggle current;
        private UIToggle btnMyFriend;
        private UIToggle btnFriendRecommend;
        private UIToggle btnFriendApply;
        private Button btnClose;
        private UISprite hhhdApply;

        /// <summary>
        /// Tab to select, set by OpenView and read by switchTab.
        /// </summary>
        private FriendViewType type;

        // 1.
        public override string url
        {
            get { return "UI/Friend/FriendView.assetbundle"; }
        }

        // 2.
        public override int panelID
        {
            get { return 1; }
        }

        // 3.
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// If the window is already open only the tab changes; otherwise the base open runs and
        /// HandleAfterOpenView applies the stored tab.
        /// </summary>
        public void OpenView(FriendViewType type)
        {
            this.type = type;
            if (IsOpened)
                switchTab();
            else
                base.OpenView();
        }

        /// <summary>
        /// The sub-view singletons were bound to this window's children in Init, so each is cleared
        /// when the window is destroyed.
        /// </summary>
        public override void Destroy()
        {
            Singleton<MyFriendListView>.Instance.Clear();
            Singleton<FriendApplyListView>.Instance.Clear();
            Singleton<FriendRecommendListView>.Instance.Clear();
        }

        protected override void Init()
        {
            // Stored in a static field shared by every FriendListItem, and kept hidden so the
            // template itself never appears as a row.
            FriendListItem.templateGo = FindChild("1");
            FriendListItem.templateGo.SetActive(false);


            btnMyFriend = FindInChild<UIToggle>("function/btn_menu_1");
            btnFriendRecommend = FindInChild<UIToggle>("function/btn_menu_2");
            btnFriendApply = FindInChild<UIToggle>("function/btn_menu_3");

            // All three toggles share one handler, which tells them apart through
            // UIToggle.current.
            btnMyFriend.onStateChange = OnToggleChange;
            btnFriendRecommend.onStateChange = OnToggleChange;
            btnFriendApply.onStateChange = OnToggleChange;

            hhhdApply = FindInChild<UISprite>("function/btn_menu_3/tips");
            hhhdApply.SetActive(false);

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseClick;//点击关闭

            Singleton<MyFriendListView>.Instance.gameObject = FindChild("MyFirend");
            Singleton<FriendRecommendListView>.Instance.gameObject = FindChild("FirendRecommend");
            Singleton<FriendApplyListView>.Instance.gameObject = FindChild("FirendApply");
            // Until a tab is applied, only the my-friend panel's object is active.
            Singleton<MyFriendListView>.Instance.gameObject.SetActive(true);
            Singleton<FriendRecommendListView>.Instance.gameObject.SetActive(false);
            Singleton<FriendApplyListView>.Instance.gameObject.SetActive(false);
            initLabel();
        }

        private void initLabel()
        {

        }

        protected override void HandleAfterOpenView()
        {
            // Runs the stored tab through the toggles so the matching sub-view opens.
            switchTab();
        }

        private void switchTab()
        {
            switch (type)
            {
                case FriendViewType.MyFriend:
                    // Setting value fires onStateChange, which opens the matching sub-view through
                    // OnToggleChange.
                    btnMyFriend.value = true;
                    break;

                case FriendViewType.FriendRecommend:
                    btnFriendRecommend.value = true;
                    break;

                case FriendViewType.FriendApply:
                    btnFriendApply.value = true;
                    break;
            }

        }


        protected override void HandleBeforeCloseView()
        {
            // Sub-views are closed first so each runs its own close cleanup, such as hiding rows
            // and resetting search state.
            Singleton<MyFriendListView>.Instance.CloseView();
            Singleton<FriendApplyListView>.Instance.CloseView();
            Singleton<FriendRecommendListView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated += FriendDataUpdated;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated -= FriendDataUpdated;
        }

        public override void Update()
        {
            // Polled every frame rather than driven by FriendMode events.
            hhhdApply.SetActive(Singleton<FriendMode>.Instance.ShowTips);
        }

        /// <summary>
        /// 好友数据发生更新时响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code">表示更新的类型 1:我的好友列表，2:好友申请列表 3:附近好友列表</param>
        public void FriendDataUpdated(object sender, int code)
        {
        }

        private void OnToggleChange(bool state)
        {
            // The handler is also called for the toggle turning off; only the toggle turning on
            // acts.
            if (state)
            {
                updateToggle(UIToggle.current);

            }
        }

        private void updateToggle(UIToggle t, bool force = false)
        {
            // Each branch opens one sub-view and closes the other two, so exactly one panel is
            // open after a change; force reopens a panel even when it is already current.
            if (t == btnMyFriend)
            {
                if (force || current != btnMyFriend)
                {
                    Singleton<MyFriendListView>.Instance.OpenView();
                    Singleton<FriendRecommendListView>.Instance.CloseView();
                    Singleton<FriendApplyListView>.Instance.CloseView();
                }
            }
            else if (t == btnFriendRecommend)
            {
                if (force || current != btnFriendRecommend)
                {
                    Singleton<MyFriendListView>.Instance.CloseView();
                    Singleton<FriendRecommendListView>.Instance.OpenView();
                    Singleton<FriendApplyListView>.Instance.CloseView();
                }
            }
            else if (t == btnFriendApply)
            {
                if (force || current != btnFriendApply)
                {
                    Singleton<MyFriendListView>.Instance.CloseView();
                    Singleton<FriendRecommendListView>.Instance.CloseView();
                    Singleton<FriendApplyListView>.Instance.OpenView();
                }
            }
        }

        private void CloseClick(GameObject go)
        {
            CloseView();
        }
    }


}
