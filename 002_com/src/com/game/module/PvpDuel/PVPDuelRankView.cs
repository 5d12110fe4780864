/*
 * Shows the reward table for the local duel ranking. Init builds one row per SysTopFightRewardVo
 * config entry. It highlights the row whose rank band holds the player's rank from MyInfo. Each
 * row gets a rank icon or description plus its reward item slots. All building happens in Init;
 * the open and close handlers do nothing.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelRankView : BaseView<PVPDuelRankView>
    {
        private UILabel    lab_myRank;
        private UILabel    lab_timeDesc;
        private UIGrid     itemGrid;
        private GameObject rankItemTemplate;


        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelRankView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            lab_myRank       = FindInChild<UILabel>("lab_myRank");
            lab_timeDesc     = FindInChild<UILabel>("lab_timeDesc");
            itemGrid         = FindInChild<UIGrid>("panel/grid");
            rankItemTemplate = FindChild("panel/grid/rankItem");

            var list = BaseDataMgr.instance.GetDataListByType<SysTopFightRewardVo>();
            // The rank stays 0 when MyInfo has not arrived yet, and 0 is shown as the localized
            // no-rank word.
            var rank = 0;
            if (Singleton<PVPDuelMode>.Instance.MyInfo != null)
            {
                rank = Singleton<PVPDuelMode>.Instance.MyInfo.myRank;
            }
            var selfRankValue = rank.ToString();
            if (rank <= 0)
            {
                selfRankValue = LanguageManager.GetWord("PVPDuelRankView_100");
            }
            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + selfRankValue;
            // Each config id is the top of a band that starts just after the previous id. With ids
            // 3 then 10, row 10 covers ranks 4 to 10, so rank 7 highlights it. Neighbouring ids
            // such as 1 and 2 each cover a single rank.
            for (var i = 0; i < list.Count; i++)
            {
                var item = list[i];
                SysTopFightRewardVo preItem = null;
                var inner = false;
                var start = item.id;
                var end = item.id;
                if (i > 0) preItem = list[i - 1];
                if (preItem != null && item.id - preItem.id > 1) start = preItem.id + 1;
                // An id of 0 marks the last row. It is highlighted when the rank is past the
                // previous row's id or the player has no rank.
                if (item.id == 0)
                {
                    inner = rank > preItem.id || rank == 0;
                }
                else
                {
                    if (rank >= start && rank <= end)
                    {
                        inner = true;
                    }
                    else
                    {
                        inner = false;
                    }
                }
                var rankItem = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                rankItem.SetActive(true);

                setItemInfo(rankItem, item, inner);
            }
        }

        private void setItemInfo(GameObject item, SysTopFightRewardVo vo, bool inner)
        {
            var icon = NGUITools.FindInChild<UISprite>(item, "icon");
            var rank = NGUITools.FindInChild<UILabel>(item, "label");
            var selectBg = NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(selectBg, inner);
            if (vo.id != 0 && vo.id < 4)
            {
                NGUITools.SetActive(rank, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte) vo.id);
            }
            else
            {
                NGUITools.SetActive(rank, true);
                NGUITools.SetActive(icon, false);
                rank.text = vo.desc;
            }

            // The reward string becomes a flat array of goods id and count pairs. For example,
            // [101,5,202,1] fills btn_item1 and btn_item2; a trailing odd element is dropped by
            // the integer division.
            var goods = StringUtils.GetArrayStringToInt(vo.goods_reward);
            var length = goods.Length / 2;
            for (var i = 0; i < length; i++)
            {
                var mItem = NGUITools.FindChild(item, "btn_item" + (i + 1));
                // AddMissingComponent reuses an ItemContainer already on the slot instead of
                // adding a second one.
                var itemct = NGUITools.AddMissingComponent<ItemContainer>(mItem).initContainer();
                itemct.setGoods((uint)goods[i * 2], 0);
                itemct.setItemCount((uint) goods[i * 2 + 1], true);
                itemct.updateGoodsSprite();
            }
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
        }
    }
}
