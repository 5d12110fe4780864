/*
 * Runs the role window's tab bar. Init binds the property, skill, closet and wing sub-views to
 * child objects and hooks each tab toggle to OnTabChange. OpenTab records which tab to show: it
 * selects the tab at once if the window is open, or opens the window so HandleAfterOpenView
 * selects it. OnTabChange then closes all sub-views and opens the one for the selected tab.
 * Closing the window closes the sub-views and forgets the pending tab, so the next plain open
 * shows properties.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色界面：属性、技能、时装、神兵、羽翼五个页签，各页是挂在本界面下的子界面。
    /// </summary>
    public class RoleView : BaseView<RoleView>
    {
        public Button btn_close;
        public UIToggle ckb_pro;
        public UIToggle ckb_skill;
        public UIToggle ckb_fashion;
        public UIToggle ckb_lightWeapon;
        public UIToggle ckb_wing;
        private UIToggle openTab;
        private string openTabPath;

        public override string url
        {
            get { return "UI/Role/Own/RoleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject go) { CloseView(); };
            // The sub-views reuse children of this window as their game objects.
            Singleton<RolePropView>.Instance.gameObject = FindChild("pro");
            Singleton<SkillView>.Instance.gameObject = FindChild("skill");
            Singleton<ClosetView>.Instance.gameObject = FindChild("closet");
            Singleton<WingView>.Instance.gameObject = FindChild("wing");
            ckb_pro = InitTab("tabs/ckb_pro");
            ckb_skill = InitTab("tabs/ckb_skill");
            ckb_fashion = InitTab("tabs/ckb_fashion");
            ckb_lightWeapon = InitTab("tabs/ckb_lightWeapon");
            ckb_wing = InitTab("tabs/ckb_wing");
        }

        private UIToggle InitTab(string path)
        {
            UIToggle tab = FindInChild<UIToggle>(path);
            EventDelegate.Add(tab.onChange, OnTabChange);
            return tab;
        }

        public void OpenProView()
        {
            OpenTab("tabs/ckb_pro");
        }

        public void OpenSkill()
        {
            OpenTab("tabs/ckb_skill");
        }

        public void OpenFashion()
        {
            OpenTab("tabs/ckb_fashion");
        }

        public void OpenGodWeapen()
        {
            OpenTab("tabs/ckb_lightWeapon");
        }

        public void OpenWing()
        {
            OpenTab("tabs/ckb_wing");
        }

        /// <summary>
        /// 按路径记下要打开的页签：界面未加载时页签还不存在，加载后再取。
        /// </summary>
        private void OpenTab(string path)
        {
            openTabPath = path;
            if (IsOpened)
            {
                openTab = FindInChild<UIToggle>(path);
                // Setting the toggle raises onChange, which opens that tab's page.
                openTab.value = true;
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Without a recorded path, the properties tab is used.
            openTab = FindInChild<UIToggle>(openTabPath ?? "tabs/ckb_pro");
            // An already-on toggle does not raise onChange when set to true again, so the page is
            // opened by hand in that case.
            if (openTab.value)
            {
                OnTabChange();
            }
            openTab.value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            CloseSubViews();
            openTab = null;
            openTabPath = null;
        }

        private void CloseSubViews()
        {
            Singleton<RolePropView>.Instance.CloseView();
            Singleton<SkillView>.Instance.CloseView();
            Singleton<ClosetView>.Instance.CloseView();
            Singleton<WingView>.Instance.CloseView();
        }

        private void OnTabChange()
        {
            // UIToggle.current is set during a toggle callback. When this method is called
            // directly it is null, and the recorded openTab is used instead.
            UIToggle tab = UIToggle.current != null && UIToggle.current.value ? UIToggle.current : openTab;
            // Toggles turning off also fire this callback. They are ignored so that only the newly
            // selected tab acts.
            if (tab == null || !tab.value)
            {
                return;
            }
            CloseSubViews();
            if (tab == ckb_pro)
            {
                Singleton<RolePropView>.Instance.OpenView();
            }
            else if (tab == ckb_skill)
            {
                Singleton<SkillView>.Instance.OpenView();
            }
            else if (tab == ckb_fashion)
            {
                Singleton<ClosetView>.Instance.OpenView(ClosetViewType.Fashion);
            }
            else if (tab == ckb_lightWeapon)
            {
                Singleton<ClosetView>.Instance.OpenView(ClosetViewType.LightWeapon);
            }
            else
            {
                // Any tab other than the first four, which is the wing tab, opens the wing page.
                Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
            }
        }
    }
}
