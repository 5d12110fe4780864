/*
 * Shows a revive dialog whose cost comes from the current map's revive_cost list, indexed by
 * reviveNum, and whose countdown starts at the map's revive seconds. OpenView sets the time and
 * cost and cancels pending ticks before opening. Init schedules a one-second timer that
 * decrements, redraws and rearms itself until it reaches zero, then revives the role in the city
 * (as CopyFailView's return does). The confirm button calls RoleMode.ReLife, and Clear cancels any pending tick.
 */
namespace com.game.Public.Revive
{
    using com.game.module;
    using com.game.module.test;
    using com.game.utils;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Role;
    using UnityEngine;

    public class ReviveView : BaseView<ReviveView>
    {
        private int reviveCost;
        private int reviveNum;
        private int reviveTime;
        private UILabel lab_cost;
        private UILabel lab_num;
        private UILabel lab_time;

        public override void CloseView()
        {
            base.CloseView();
        }

        public override void Clear()
        {
            // Cancels the pending countdown so the tick does not fire after the view is cleared.
            vp_Timer.CancelAll("OnReviveViewUpdateTime");
            base.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            this.lab_num.text = this.reviveCost.ToString();
            this.lab_time.text = this.reviveTime + "s";
        }

        protected override void Init()
        {
            this.lab_time = base.FindInChild<UILabel>("lab_time");
            this.lab_cost = base.FindInChild<UILabel>("lab_cost");
            this.lab_num = base.FindInChild<UILabel>("lab_num");
            base.FindInChild<Button>("btn_queding").onClick = new UIWidgetContainer.VoidDelegate(this.OnReviveNowClick);
            vp_Timer.In(1f, new vp_Timer.Callback(this.OnReviveViewUpdateTime), null);
        }

        private void OnReviveNowClick(GameObject go)
        {
            this.OnRevive();
        }

        private void OnReviveViewUpdateTime()
        {
            // The count clamps at 0 and quits exactly when it reaches 0; otherwise the tick rearms
            // itself for the next second, so only one tick is pending at a time.
            this.reviveTime--;
            if (this.reviveTime <= 0)
            {
                this.reviveTime = 0;
            }
            this.lab_time.text = this.reviveTime + "s";
            if (this.reviveTime == 0)
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            else
            {
                vp_Timer.In(1f, new vp_Timer.Callback(this.OnReviveViewUpdateTime), null);
            }
        }

        private void OnRevive()
        {
            Singleton<RoleMode>.Instance.ReLife();
        }

        public void OpenView(int reviveNum = 0)
        {
            this.reviveTime = AppMap.Instance.mapParser.MapVo.revive;
            int[] stringToInt = StringUtils.GetStringToInt(AppMap.Instance.mapParser.MapVo.revive_cost);
            // Indices past the end reuse the last entry; e.g. costs 10,20,50 with reviveNum 5 give
            // 50.
            if (reviveNum < stringToInt.Length)
            {
                this.reviveCost = stringToInt[reviveNum];
            }
            else
            {
                this.reviveCost = stringToInt[stringToInt.Length - 1];
            }
            // Drops any tick left over from an earlier opening before the view opens.
            vp_Timer.CancelAll("OnReviveViewUpdateTime");
            base.OpenView();
        }

        public override string url
        {
            get
            {
                return "UI/WildBoss/ReviveView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
    }
}
