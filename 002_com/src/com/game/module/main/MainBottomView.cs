/*
 * Runs a row of small notification icons in a UIGrid at the bottom of the main screen. Once per
 * second, each icon's visibility is set from its module's state. The grid is repositioned only
 * when the number of active icons changes. Clicking an icon opens a view or sends a request. When
 * the treasure-dig icon appears, a click is scheduled three seconds later for players of level 40
 * or above, and a manual click cancels it.
 */
using com.game.module.test;
using UnityEngine;
using com.game.module.marry;
using com.game.module.Mail;
using Com.Game.Module.Activity;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Arena;
using com.game.module.login;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.Wabao;

namespace com.game.module.main
{
    class MainBottomView : BaseView<MainBottomView>
    {
        Button btn_marry;
        Button btn_mail;
        Button btn_flower;
        Button btn_hongbao;
        Button btn_gonggao;
        Button btn_kingwar;
        Button btn_wabao;
        UIGrid grid;
        /// <summary>
        /// Count of active grid children as of the last check; it is compared each tick to decide
        /// whether to reposition.
        /// </summary>
        int activeCount;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        protected override void Init()
        {
            grid = FindInChild<UIGrid>(null);
            btn_marry = FindInChild<Button>("marryTips");
            btn_marry.onClick = MarryOnClick;
            btn_marry.SetActive(false);
            btn_mail = FindInChild<Button>("mailTips");
            btn_mail.onClick = MailOnClick;
            btn_mail.SetActive(MailMode.Instance.ShowTips);
            btn_flower = FindInChild<Button>("flowerTips");
            btn_flower.onClick = FlowerOnClick;
            btn_flower.SetActive(false);
            btn_hongbao = FindInChild<Button>("hongbaoTips");
            btn_hongbao.onClick = HongBaoClick;
            btn_hongbao.SetActive(false);
            btn_gonggao = FindInChild<Button>("gonggaoTips");
            btn_gonggao.onClick = GongGaoClick;
            btn_gonggao.SetActive(false);
            btn_wabao = FindInChild<Button>("WabaoTips");
            btn_wabao.onClick = WabaoClick;
            btn_wabao.SetActive(false);
            btn_kingwar = FindInChild<Button>("kingwarTips");
            btn_kingwar.onClick = KingWarClick;
            btn_kingwar.SetActive(false);
            // Baseline taken after the initial visibility is set, so the first Update only
            // repositions on a real change.
            activeCount = NGUITools.GetActiveChildrenCount(grid.gameObject);
        }

        private float nextShowTipsTime;
        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                btn_marry.SetActive(Singleton<MarryMode>.Instance.IsShowRequestTips);
                btn_mail.SetActive(MailMode.Instance.ShowMainViewSmallIconTips);
                btn_flower.SetActive(Singleton<FlowerMode>.Instance.ShowMainViewTips);
                btn_hongbao.SetActive(Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                btn_gonggao.SetActive(isShowGongGao());
                // Prior visibility is recorded so that the guide check fires only on a
                // hidden-to-shown change, not on every tick.
                var was = btn_wabao.gameObject.activeInHierarchy;
                btn_wabao.SetActive(Singleton<DiggerModle>.Instance.ShowTips);

                if (!was && Singleton<DiggerModle>.Instance.ShowTips)
                {
                    WaBaoGuideCheck();
                }
                // The king war icon shows while the finals result lists at least one server role.
                btn_kingwar.SetActive(Singleton<KingWarMode>.Instance.FinalsResult.serverRoles.Count > 0);
                int tmp = NGUITools.GetActiveChildrenCount(grid.gameObject);
                // Repositioning only on a count change avoids re-laying the grid every second;
                // swapping one icon for another keeps the count, so no reposition happens.
                if (tmp != activeCount)
                {
                    activeCount = tmp;
                    grid.Reposition();
                }
            }
        }
        void AutoClickWaBao()
        {
            // Checked again when the timer fires, since the icon may have been hidden or clicked
            // during the delay.
            if (MeVo.instance.Level >= 40 && btn_wabao != null && btn_wabao.gameObject.activeInHierarchy)
            {
                WabaoClick(btn_wabao.gameObject);
            }
        }
        void WaBaoGuideCheck()
        {
            // Cancels any pending auto-click first, so only one three-second timer is pending at a
            // time.
            vp_Timer.CancelAll("AutoClickWaBao");
            vp_Timer.In(3, AutoClickWaBao);
        }
        void MarryOnClick(GameObject go)
        {
            Singleton<MarryMode>.Instance.ShowReplyRequestView(); ;
        }

        void MailOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            UIGuideConst.openByUIGuideID(17, null);
        }
        void FlowerOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            FlowerAlertView.Instance.OpenView(true);
        }
        void HongBaoClick(GameObject go)
        {
            // Requests the first packet id in the tip list; when the list is empty, the click does
            // nothing.
            if (RedPacketMode.Instance.RedPacketTipsIdList.Count > 0)
            {
                RedPacketControl.Instance.request4(RedPacketMode.Instance.RedPacketTipsIdList[0]);
            }
        }
        void GongGaoClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            ActivityNoticeView.Instance.OpenView();
        }

        void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
            // A click, manual or automatic, cancels any auto-click that is still pending.
            vp_Timer.CancelAll("AutoClickWaBao");
        }
        void KingWarClick(GameObject go)
        {
            Singleton<KingWarAlert>.Instance.OpenView();
        }
        bool isShowGongGao()
        {
            // The announcement icon shows when the activity flags it and either a forced show is
            // set or the login count is at most 3.
            if (ActivityMode.Instance.ShowGongGaoTips)
            {
                if (ActivityControl.Instance.isForceShow)
                {
                    return true;
                }
                else
                {
                    if (LoginMode.Instance.LogInNum <= 3)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }
    }
}
