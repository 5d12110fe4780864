/*
 * Shows the outcome of a King War qualifier battle: a title for the result, the score change, wins
 * over battles played and a row of item rewards. Callers pass the result message to OpenView,
 * which stores it before the base open so HandleAfterOpenView can read it. When the auto-return
 * component fires, it calls KingWarControl.FightEnd.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.manager;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarResultView : BaseView<KingWarResultView>
    {
        UILabel labJifen;
        UILabel labPhase;
        UILabel labTitle;
        UIGrid grid;
        GameObject rewardTemp;
        BattleResultAutoGoCity autoGoCity;

        Proto.KingWarQualifyBattleResultMsg_65_10 data;

        public override string url { get { return "UI/KingWar/KingWarResultView.assetbundle"; } }

        public override ViewType viewType { get { return ViewType.BattleView; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsFullUI { get { return false; } }
        public override bool isDestroy { get { return true; } }


        protected override void Init()
        {
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            autoGoCity.callBack = () => { Singleton<KingWarControl>.Instance.FightEnd(); };
            labJifen = FindInChild<UILabel>("jifen");
            labPhase = FindInChild<UILabel>("phase");
            labTitle = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("grid");
            // The reward cell is a hidden template, and each reward gets an active clone of it.
            rewardTemp = FindChild("grid/item");
            rewardTemp.SetActive(false);
        }

        public void OpenView(Proto.KingWarQualifyBattleResultMsg_65_10 _data)
        {
            data = _data;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Results 1 to 3 each set their own title and color; any other value leaves the title
            // as the prefab had it.
            switch (data.result)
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
                    labTitle.color = new Color(0xf3 / 255f, 0x98 / 255f, 0x00 / 255f);
                    break;
            }

            // The score shows a plus or minus from isScoreInc inside an NGUI color tag. The phase
            // label reads as wins over battles, for example 3/5.
            labJifen.text = "[03cc04]" + (data.isScoreInc ? "+" : "-") + data.score;
            labPhase.text = string.Format("{0}/{1}", data.win, data.times);

            // Each reward's key is passed to setGoods and its val to setItemCount. Reposition lays
            // out the clones after all of them are added.
            foreach (var reward in data.itemReward)
            {
                GameObject cell = NGUITools.AddChild(grid.gameObject, rewardTemp);
                cell.SetActive(true); ;

                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(cell).initContainer();
                item.setGoods(reward.key, 0, true);
                item.setItemCount(reward.val, true, false);
                item.updateGoodsSprite();
            }
            grid.Reposition();
        }
    }
}
