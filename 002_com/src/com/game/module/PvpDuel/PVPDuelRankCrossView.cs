/*
 * A cross-server ranking window that loads the list one page at a time. On open it takes the
 * mode's latest RankCross message and builds one row per entry from a hidden template. A "more"
 * widget asks the mode for the next page. Replies come back through the mode's dataUpdated event
 * and are drawn only when they are the page right after the one held. Rows are named by their
 * zero-padded rank, so an entry already in the grid is never added twice, and rows from earlier
 * pages stay in place.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.game.module.hud;
using com.game.Public.UICommon;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelRankCrossView : BaseView<PVPDuelRankCrossView>
    {
        private UILabel                lab_myRank;
        private UILabel                lab_timeDesc;
        private UIScrollView           scrollView;
        private UIGrid                 itemGrid;
        private GameObject             rankItemTemplate;
        private List<GameObject>       rankItemList;
        private UIWidgetContainer      moreLab;
        /// <summary>
        /// The last page accepted for display. It is null from close until the next open, and
        /// RankDataUpdated then takes the first message it gets.
        /// </summary>
        private PvpDuelCrossRankMsg_36_13 RankMsg;
        /// <summary>
        /// Makes the scroll view reset its position only on the first non-empty fill after Init.
        /// </summary>
        private bool init = false;
        
        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelRankCrossView.assetbundle"; }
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
            init = false;
            this.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            lab_myRank       = FindInChild<UILabel>("desclbls/lab_myRank");
            lab_timeDesc     = FindInChild<UILabel>("desclbls/lab_timeDesc");
            scrollView       = FindInChild<UIScrollView>("panel");
            itemGrid         = FindInChild<UIGrid>("panel/grid");
            // The "more" widget is a child of the grid itself, not of the panel.
            moreLab          = itemGrid.FindInChild<UIWidgetContainer>("more");
            moreLab.onClick  = GetMoreRankItem;

            rankItemTemplate = FindChild("panel/grid/rankItem");
            // The template stays hidden; each clone made from it is switched on in SetRank.
            rankItemTemplate.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // Starts from whatever cross-server page the mode stored last.
            RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
            SetRank();
        }

        protected override void HandleBeforeCloseView()
        {
            RankMsg = null;
        }

        public override void Destroy()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated += RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated -= RankDataUpdated;
        }

        /// <summary>
        /// A reply is taken only if nothing is held yet or it is exactly the next page. For
        /// example, while holding page 2, only page 3 is drawn; a repeated or stale page returns
        /// without redrawing.
        /// </summary>
        public void RankDataUpdated(object sender, int type)
        {
            if (type == PVPDuelMode.UPDATE_RANK_CROSS)
            {
                var msg = Singleton<PVPDuelMode>.Instance.RankCross;
                if (RankMsg == null)
                {
                    RankMsg = msg;
                }
                else if (RankMsg.page + 1 == msg.page)
                {
                    RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
                }
                else
                {
                    return;
                }
                SetRank();
            }
        }

        public void SetRank()
        {
            string selfRankValue = RankMsg.myRank.ToString();
            // Ranks of 0 or below, or above 100, show a localized word instead of a number.
            if (RankMsg.myRank <= 0 || RankMsg.myRank > 100)
            {
                selfRankValue = LanguageManager.GetWord("PVPDuelRankView_100");
            }
            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + selfRankValue;
            // The "more" widget shows while pages remain, e.g. shown on page 2 of 5 and hidden on
            // page 5 of 5.
            moreLab.SetActive(RankMsg.page < RankMsg.pageSum);
            
            if (RankMsg.list.Count > 0)
            {
                for (int i = 0; i < RankMsg.list.Count; i++)
                {
                    // Rank 7 gives the name "007". If a child with that name exists, the entry is
                    // skipped, so a page drawn again adds no copies.
                    if (itemGrid.transform.FindChild(string.Format("{0:D3}", RankMsg.list[i].rank)) != null)continue;  // 防止重复添加
                    GameObject rankItem = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                    rankItem.name = string.Format("{0:D3}", RankMsg.list[i].rank);
                    rankItem.SetActive(true);
                    setItemInfo(rankItem, RankMsg.list[i]);
                }

                // The grid is repositioned after every fill. The scroll view is reset only the
                // first time, so loading more pages keeps the user's scroll position.
                itemGrid.Reposition();
                if (!init)
                {
                    init = true;
                    scrollView.ResetPosition();
                }
            }
        }

        private void setItemInfo(GameObject item, PCrossPvpDuelRank vo)
        {
            var icon = NGUITools.FindInChild<UISprite>(item, "icon");
            var rank = NGUITools.FindInChild<UILabel>(item, "rank");
            var nameLbl = NGUITools.FindInChild<UILabel>(item, "name");
            var jifen = NGUITools.FindInChild<UILabel>(item, "jifen");
            var fwqLbl =NGUITools.FindInChild<UILabel>(item, "fwq");
            var titleParent = NGUITools.FindChild(item,"titleParent");
            var selectBg = NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(selectBg, vo.roleId == MeVo.instance.Id);
            // Ranks 1 to 3 show a sprite icon; rank 0 and ranks from 4 up show the number as text.
            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(rank, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
            }else
            {
                NGUITools.SetActive(rank, true);
                NGUITools.SetActive(icon, false);
                rank.text = vo.rank.ToString();
            }
            

            nameLbl.text = vo.name;
            
            jifen.text = vo.score.ToString();

            fwqLbl.text = vo.serverId.ToString();

            // The label ends up with the server name that RoleMode gives for serverId.
            fwqLbl.text = Singleton<RoleMode>.Instance.GetServerName(vo.serverId);
            
            // Each row gets a title object under titleParent. Rank 1 uses title id 20403 and every
            // other row uses 20404.
            GameObject gameObject = HudView.Instance.AddTitleUI(titleParent);

            gameObject.SetActive(true);
            PlayerDisplay.SetTitleInfo(gameObject, (uint)(vo.rank == 1 ? 20403 : 20404));
        }

        private void GetMoreRankItem(GameObject go)
        {
            AddMoreRequest();
        }
        public void AddMoreRequest()
        {
            // Asks for the page after the held one, or page 1 when nothing is held.
            Singleton<PVPDuelMode>.Instance.GetCrossRank((byte) (RankMsg == null ? 1 : RankMsg.page + 1));
        }
    }
}
