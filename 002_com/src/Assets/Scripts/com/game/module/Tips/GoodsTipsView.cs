/*
 * Shows a tooltip popup for one item, looked up by numeric id in the item data table. A caller
 * uses openViewByGoodsId, which stores the id, popup rule and click position and then calls
 * OpenView. Init caches the labels, the icon container and the close handlers. HandleAfterOpenView
 * fills them from the item record. The background sprite's size is what GetPanelWidth and
 * GetPanelHeight report.
 */
using UnityEngine;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Tips
{
    class GoodsTipsView : BaseView<GoodsTipsView>
    {
        private UILabel lblGoodsName;
        private UILabel lblRequiredLevel;
        private UILabel lblGoodsTip;
        private ItemContainer goodsIcon;

        /// <summary>
        /// Id of the item to show; 0 means nothing has been set, and HandleAfterOpenView then
        /// leaves the labels as they were.
        /// </summary>
        private uint currentGoodsId;

        private Button btnClose;
        private UISprite tipsbg;

        public override string url
        {
            get
            {
                return "UI/Tips/GoodsTips/GoodsTipsView.assetbundle";
            }
        }

        public override bool IsAdaptive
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
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("background");

            lblGoodsName = FindInChild<UILabel>("background/label_goods_name_value");
            lblRequiredLevel = FindInChild<UILabel>("background/label_level_requried_value");
            // The required-level label is hidden once here and never filled or shown again in this
            // class.
            NGUITools.SetActive(lblRequiredLevel, false);
            lblGoodsTip = FindInChild<UILabel>("background/label_goods_tip");

            GameObject iconGo = FindChild("background/sprite_icon");
            // AddMissingComponent reuses an ItemContainer already on the icon object, or adds one,
            // so calling Init again does not stack containers.
            goodsIcon = NGUITools.AddMissingComponent<ItemContainer>(iconGo);
            goodsIcon.initContainer();

            btnClose = FindInChild<Button>("background/btn_close");

            btnClose.onClick += CloseView;

            // A tap on the inner background closes the tip as well as the close button does.
            FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is visible only under the manual popup rule; other rules hide it.
            btnClose.SetActive(popupRule == Com.Game.Module.Tips.PopupRule.B_ManualRule);


            if (currentGoodsId != 0)
            {
                SysItemVo goods = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);

                // If the id is not in the item table, nothing is updated and the previous item's
                // text stays on screen.
                if (goods != null)
                {
                    lblGoodsName.text = goods.name;
                    lblGoodsName.color = GoodsConst.ConvertColor(goods.color);

                    lblGoodsTip.text = goods.desc;

                    // The container is given the same id, and its sprite is refreshed right after
                    // so the icon matches the new item.
                    goodsIcon.setGoods(currentGoodsId, 0, true);
                    goodsIcon.updateGoodsSprite();
                }
            }
        }

        void CloseView(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// 以物品id显示
        /// </summary>
        public void openViewByGoodsId(uint goodsId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {

            // The rule and id must be stored before OpenView, because HandleAfterOpenView reads
            // both.
            popupRule = rule;
            currentGoodsId = goodsId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
