/*
 * Shows a popup of pending currency items and uses them all when the player confirms. OpenView
 * stores the list, then the base open leads to HandleAfterOpenView, which fills one grid cell per
 * item and totals ingot and bound-diamond value into two labels. Confirm sends one use request per
 * item and then closes the view. Closing empties that same list.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    class AutoUseMoneyItem : BaseView<AutoUseMoneyItem>
    {
        private UILabel txtTitle;
        private UILabel txtGold;
        private UILabel txtDiam;
        private Button btnClose;
        private Button btnOk;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject goldGo;
        private GameObject diamGo;

        /// <summary>
        /// Rebuilt on every open, with one container per shown item, in list order.
        /// </summary>
        private List<ItemContainer> icList;


        /// <summary>
        /// Same list object the caller passed to OpenView, not a copy, so clearing it here also
        /// empties the caller's list.
        /// </summary>
        private List<PGoods> items;

        public override string url { get { return "UI/Bag/AutoUseMoneyItemView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }

        public override void Destroy()
        {
            base.Destroy();
            goldGo = null;
            diamGo = null;
            this.txtTitle = null;
            this.txtGold = null;
            this.txtDiam = null;
            this.btnClose = null;
            this.btnOk = null;
            this.scrollView = null;
            this.grid = null;
            this.icList = null;
            this.items = null;
        }

        protected override void Init()
        {
            goldGo = FindChild("window/gold");
            diamGo = FindChild("window/diam");
            this.txtTitle = this.FindInChild<UILabel>("window/title");
            this.txtGold = this.FindInChild<UILabel>("window/gold/label");
            this.txtDiam = this.FindInChild<UILabel>("window/diam/label");
            this.btnClose = this.FindInChild<Button>("window/btn_close");
            this.btnOk = this.FindInChild<Button>("window/btn_OK");
            this.scrollView = this.FindInChild<UIScrollView>("window/scrollView");
            this.grid = this.FindInChild<UIGrid>("window/scrollView/grid");
            btnClose.onClick = onCloseClick;
            btnOk.onClick = onOkClick;

        }

        protected override void HandleAfterOpenView()
        {
            icList = new List<ItemContainer>();
            SysItemVo goodsVo;
            int gold = 0;
            int diams = 0;
            // Cells are named by 1-based position; a missing cell is cloned from cell "1", so that
            // cell must already exist in the prefab.
            for (int i = 1; i <= items.Count; i++)
            {
                GameObject go = grid.FindChild("" + i);
                if (go == null)
                {
                    go = NGUITools.AddChild(grid.gameObject, grid.FindChild("1"));
                }
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(0.7f,0.7f);
                go.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                icList.Add(ic);
                ic.setGoods(items[i-1].goodsId, items[i - 1].id, true);
                ic.updateGoodsSprite();
                ic.setItemCount(items[i - 1].count, true);
                // The value is parsed as an integer and multiplied by the count: value "100" with
                // count 3 adds 300. A non-numeric value makes int.Parse throw, and other subtypes
                // add nothing.
                goodsVo = BaseDataMgr.instance.getGoodsVo(items[i-1].goodsId);
                if (goodsVo.subtype == (int)EnumBagType.INGOT)
                {
                    gold += int.Parse(goodsVo.value)*items[i-1].count;
                }
                else if (goodsVo.subtype == (int)EnumBagType.BOUNDDIAMOND)
                {
                    diams += int.Parse(goodsVo.value) * items[i - 1].count;
                }
            }
            // Done after all cells are active, so the layout and scroll start reflect the final
            // cell count.
            this.scrollView.ResetPosition();
            this.grid.Reposition();
            txtDiam.text = diams.ToString();
            txtGold.text = gold.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            // Runs on every close, including after confirm, so the passed list always ends up
            // empty.
            items.Clear();
        }

        public void OpenView(List<PGoods> items)
        {
            // Must be set before base.OpenView, because that call leads to HandleAfterOpenView
            // reading this list.
            this.items = items;
            base.OpenView();
        }

        void onCloseClick(GameObject go)
        {
            CloseView();
        }

        void onOkClick(GameObject go)
        {
            // One request per entry, using its full count, keyed by the item's own id rather than
            // its goods id.
            for (int i = 0; i < items.Count; i++)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(items[i].id, items[i].count);
            }
            CloseView();
        }
    }
}
