/*
 * Lists the bag's goods one category at a time, with one toggle per GoodsMode.BagCategory below
 * MaxFlag, found at tabs/0, tabs/1 and so on. ShowGoods copies the category's goods from GoodsMode
 * into showList and fills a pool of item buttons named by their index. A click maps straight back
 * to showList and sets currentGoods before GoodsDetailView opens. Any GoodsMode update redraws the
 * current category.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 背包：按 GoodsMode.BagCategory 分页签(tabs/0..)列出物品，点物品打开详情。
    /// </summary>
    public class GoodsView : BaseView<GoodsView>
    {
        public PGoods currentGoods;
        public UIToggle[] bagToggles = new UIToggle[(int)GoodsMode.BagCategory.MaxFlag];
        /// <summary>
        /// Kept across openings, so the view reopens on the last category shown.
        /// </summary>
        private GoodsMode.BagCategory category;
        private UIGrid grid;
        private GameObject itemModel;
        private readonly List<Button> items = new List<Button>();
        /// <summary>
        /// A copy of the category list, so the indexes held in button names stay valid until the
        /// next ShowGoods replaces it.
        /// </summary>
        private List<PGoods> showList = new List<PGoods>();

        public override string url
        {
            get { return "UI/Role/GoodsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            for (int i = 0; i < bagToggles.Length; i++)
            {
                bagToggles[i] = FindInChild<UIToggle>("tabs/" + i);
                EventDelegate.Add(bagToggles[i].onChange, OnTabChange);
            }
            grid = FindInChild<UIGrid>("items/Grid");
            itemModel = FindChild("items/Grid/item");
            itemModel.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            ShowGoods();
        }

        protected override void HandleAfterOpenView()
        {
            // Turning on the saved tab leaves category unchanged, so OnTabChange does not redraw;
            // ShowGoods is called here instead.
            bagToggles[(int)category].value = true;
            ShowGoods();
        }

        protected override void HandleBeforeCloseView()
        {
            currentGoods = null;
        }

        private void OnTabChange()
        {
            for (int i = 0; i < bagToggles.Length; i++)
            {
                // onChange also fires for the toggle being turned off. Only a toggle that is on
                // and differs from category triggers a redraw.
                if (bagToggles[i].value && (int)category != i)
                {
                    category = (GoodsMode.BagCategory)i;
                    ShowGoods();
                }
            }
        }

        private void ShowGoods()
        {
            showList = new List<PGoods>(Singleton<GoodsMode>.Instance.GetPGoodsByCategory(category));
            while (items.Count < showList.Count)
            {
                Button item = NGUITools.AddChild(grid.gameObject, itemModel).GetComponent<Button>();
                // Named by index: the third button is "2", and ItemOnClick maps it to showList[2].
                item.name = items.Count.ToString();
                item.onClick = ItemOnClick;
                items.Add(item);
            }
            for (int i = 0; i < items.Count; i++)
            {
                // Pooled buttons beyond the list are hidden, not destroyed.
                items[i].SetActive(i < showList.Count);
                if (i < showList.Count)
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(showList[i].goodsId);
                    // Goods with no item config get an empty sprite name.
                    NGUITools.FindInChild<UISprite>(items[i].gameObject, "icon").spriteName = vo == null ? string.Empty : vo.icon.ToString();
                    NGUITools.FindInChild<UILabel>(items[i].gameObject, "count").text = showList[i].count.ToString();
                }
            }
            grid.Reposition();
        }

        private void ItemOnClick(GameObject go)
        {
            currentGoods = showList[int.Parse(go.name)];
            Singleton<GoodsDetailView>.Instance.OpenView();
        }

        /// <summary>
        /// 引导用：当前页签里第一个法宝经验道具
        /// </summary>
        public Button GetGuideItem()
        {
            // Bounded by both counts; returns null when the current tab holds no such item.
            for (int i = 0; i < showList.Count && i < items.Count; i++)
            {
                if (GoodsConst.isTrumpExpItem(showList[i].goodsId))
                {
                    return items[i];
                }
            }
            return null;
        }
    }
}
