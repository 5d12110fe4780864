/*
 * Shows the duel result screen from PVPDuelMode.Result: a title chosen by the result code, the
 * score change with an optional streak bonus, the times value, and one reward cell per reward.
 * Reward cells are cloned from a hidden template, with the dragonCard reward first when it is
 * non-zero and then each itemReward entry. The BattleResultAutoGoCity component on "AutoGoCity"
 * ends the fight through PVPDuelControl.FightEnd when its callback fires.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;

namespace Com.Game.Module.PvpDuel
{
    class PvPDuelResultView : BaseView<PvPDuelResultView>
    {
        private UILabel labJifen;
        private UILabel labTimes;
        private UILabel labTitle;

        private UIGrid grid;
        private GameObject rewardTemp;

        private BattleResultAutoGoCity autoGoCity;

        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelResultView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.BattleView;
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
            get { return false; }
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
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            // This callback is the screen's only exit to PVPDuelControl.FightEnd.
            autoGoCity.callBack = () =>
            {
                Singleton<PVPDuelControl>.Instance.FightEnd();
            };

            labJifen = this.FindInChild<UILabel>("jifen");
            labTimes = this.FindInChild<UILabel>("times");
            labTitle = this.FindInChild<UILabel>("title");
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = this.FindChild("grid/item");
            // The template stays hidden, so only the clones activated in HandleAfterOpenView are
            // shown.
            rewardTemp.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            PvpDuelBattleResultMsg_36_9 vo = Singleton<PVPDuelMode>.Instance.Result;
            // Results 1, 2 and 3 each have their own word and colour; any other value leaves the
            // title as it is in the prefab.
            switch (vo.result)
            {
                case 1:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");
                    // The colour channels are given on a 0 to 255 scale and divided by 255.
                    labTitle.color = new Color(243 / 255.0f, 152 / 255.0f, 0.0f / 255.0f);
                    break;
            }
            // The score text uses NGUI colour tags. For example, scoreOperate 1, score 15 and
            // streak 5 give "+15" followed by the streak word and "+5" in the same colour. Any
            // scoreOperate other than 1 shows "-", and the streak part is left out when it is 0.
            labJifen.text = "[03cc04]"+(vo.scoreOperate == 1 ? "+": "-") + vo.score + (vo.winningStreakScore > 0 ? 
                string.Format(LanguageManager.GetWord("PvPDuelResultView_500") + "[03cc04]{0}[-])", "+"+vo.winningStreakScore) : string.Empty);
            labTimes.text = vo.times.ToString();
            // The dragonCard amount gets its own cell under a fixed goods id, only when it is
            // above zero.
            if (vo.dragonCard > 0)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                ic.setGoods(900011, 0, true);
                ic.setItemCount(vo.dragonCard, true, false);
                ic.updateGoodsSprite();
            }
            foreach (PCustomDataType.PKeyValue keyValue in vo.itemReward)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                ic.setGoods(keyValue.key, 0, true);
                ic.setItemCount((uint)keyValue.val, true, false);
                ic.updateGoodsSprite();
            }
            // Reposition lays out the cells added above.
            grid.Reposition();
        }
    }
}
