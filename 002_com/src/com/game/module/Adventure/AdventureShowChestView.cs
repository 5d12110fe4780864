/*
 * Shows the reward panel with gold, expedition and one goods reward. Init must run once after
 * gameObject is assigned: it looks up the child objects and labels that Show writes to and wires
 * the close button to CloseView, and AdventureView does this. Show opens the view, fills the
 * labels and the item icon, and places the gold and goods blocks according to whether an
 * expedition amount is present. Destroy drops the cached references.
 */
using UnityEngine;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    public class AdventureShowChestView : BaseView<AdventureShowChestView>
    {
        #region AdventureView override

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override void Destroy()
        {
            base.Destroy();
            good = null;
            gold = null;
            expedition = null;
            _labgold = null;
            _labgoodNum = null;
            _labexpedition = null;
        }
        #endregion

        #region Variable
        private GameObject good;
        private GameObject gold;
        private GameObject expedition;

        private UILabel _labgoodNum;
        private UILabel _labgold;
        private UILabel _labexpedition;
        #endregion

        #region Functions

        public void Init()
        {
            // The three child objects are found by name, and each label is looked up under its own
            // child.
            good = NGUITools.FindChild(gameObject, "good");
            gold = NGUITools.FindChild(gameObject, "gold");
            expedition = NGUITools.FindChild(gameObject, "expedition");
            _labgold = NGUITools.FindInChild<UILabel>(gold, "num");
            _labgoodNum = NGUITools.FindInChild<UILabel>(good, "num");
            _labexpedition = NGUITools.FindInChild<UILabel>(expedition, "num");
            (FindInChild<Button>("btn_guanbi")).onClick = (go) =>
            {
                CloseView();
            };
        }

        public void Show(uint gold, uint expedition, List<PAdventureReward> bets)
        {
            OpenView();
            _labgold.text = gold.ToString();
            _labexpedition.text = expedition.ToString();
            // Only the first reward entry is shown, so bets must hold at least one item.
            _labgoodNum.text = "x " + bets[0].num;
            // AddMissingComponent reuses an ItemContainer already on the object instead of adding
            // a second one on later calls.
            ItemContainer ic = good.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(bets[0].goodsId, 0u, true);
            ic.updateGoodsSprite();
            // expedition is unsigned, so this is true only for 0. Then the expedition block is
            // hidden and gold and goods are placed closer together (151 apart on x instead of
            // about 187).
            if (expedition <= 0)
            {
                this.expedition.SetActive(false);
                this.gold.transform.localPosition = new Vector3(30.5f, 34.5f);
                good.transform.localPosition = new Vector3(-120.5f, 34.5f);
            }
            else
            {
                this.expedition.SetActive(true);
                this.gold.transform.localPosition = new Vector3(54.2f, 34.5f);
                good.transform.localPosition = new Vector3(-132.41f, 34.5f);
            }
        }


        #endregion
    }
}
