/*
 * Displays the player's damage share and reward rate during the boss fight. Both labels stay
 * hidden from Init and every open until the mode raises update code 6. That code carries a
 * SummonBossDamageInfoMsg_47_7. The handler is added and removed with the base view's register and
 * cancel calls.
 */
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;
using Com.Game.Module.SummonBoss;

namespace com.game.module.SummonBoss
{
    public class BossRandomBattleView : BaseView<BossRandomBattleView>
    {
        private UILabel lab_myHUrt;
        private UILabel lab_rewardRate;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lab_myHUrt = this.FindInChild<UILabel>("lab_myHUrt");
            lab_rewardRate = this.FindInChild<UILabel>("lab_rewardRate");
            NGUITools.SetActive(lab_rewardRate, false);
            NGUITools.SetActive(lab_myHUrt, false);
        }
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(lab_rewardRate, false);
            NGUITools.SetActive(lab_myHUrt, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
        }

        /// <summary>
        /// The rates arrive scaled by 100, so a damageRate of 1234 shows as 12.34%. Other codes are
        /// ignored.
        /// </summary>
        private void OnDataUpdatedWithParam(object sender, int code, object param)
        { 
            switch (code)
            {
                case 6:
                    SummonBossDamageInfoMsg_47_7 info = param as SummonBossDamageInfoMsg_47_7;
                    lab_myHUrt.text = LanguageManager.GetWord("BossRandomBattleView_100") + info.damageRate / 100.0f + "%";
                    lab_rewardRate.text = LanguageManager.GetWord("BossRandomBattleView_200") + info.awardRate / 100.0f + "%";
                    NGUITools.SetActive(lab_myHUrt, true);
                    NGUITools.SetActive(lab_rewardRate, true);
                    break;
            }
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }
    }
}
