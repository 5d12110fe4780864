/*
 * Shows the tower reward popup: on opening it fills the stage and point labels from
 * ClimbTowerMode, and its OK button sends the claim through ReceiveTowerReward.
 */
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.ClimbTower;


namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerRewardView : BaseView<ClimbTowerRewardView>
    {
        private Button btnClose;
        private Button btnOk;

        private UILabel labStage;
        private UILabel labCan_sh;
        private UILabel labCan_sp;

        private UILabel labCur_sh;
        private UILabel labCur_sp;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.TopLayer;
            }
        }

        public void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = obj => { CloseView(); };

            btnOk = FindInChild<Button>("btn_ok");
            labCan_sh = FindInChild<UILabel>("can_sh/value");
            labCan_sp = FindInChild<UILabel>("can_sp/value");
            labCur_sh = FindInChild<UILabel>("cur_sh/value");
            labCur_sp = FindInChild<UILabel>("cur_sp/value");
            labStage = FindInChild<UILabel>("stage/value");
            btnOk.onClick = RewardOk;
        }

        /// <summary>
        /// Sends the claim request and closes at once without waiting for a reply.
        /// </summary>
        private void RewardOk(UnityEngine.GameObject obj)
        {
            Singleton<ClimbTowerMode>.Instance.ReceiveTowerReward();
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The stage label is CurStage minus 1, matching CountSpirit's totals for the previous
            // stage; the first pair of values shows those totals and the second pair the claimable
            // points from the server reply.
            labStage.text = (Singleton<ClimbTowerMode>.Instance.CurStage - 1) + LanguageManager.GetWord("ClimbTowerRewardView_100");
            labCan_sh.text = Singleton<ClimbTowerMode>.Instance.SpiritPoint.ToString();
            labCan_sp.text = Singleton<ClimbTowerMode>.Instance.SpiritSoul.ToString();
            labCur_sh.text = Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse.ToString();
            labCur_sp.text = Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse.ToString();
            // OK is enabled only when at least one claimable amount is non-zero.
            btnOk.isEnabled = Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse != 0 || Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse != 0;
        }
    }
}
