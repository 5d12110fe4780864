/*
 * Shows the paged ranking held in KingWarMode.CrossPrimaryRankInfo, with each row naming the
 * player's server. Init wires the close and "more" controls, hides the row template and requests
 * page 1 through KingWarControl.request4. The list is drawn when the view opens and again whenever
 * KingWarMode raises a data update of type 4. A "more" click requests the page after the one held.
 * SetRank redraws from whatever page data the mode holds at that moment, reusing rows by rank name
 * and cloning the template for new ranks.
 */
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
namespace Assets.Scripts.com.game.module.KingWar
{
   public class KingWarCrossRankView:BaseView<KingWarCrossRankView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIScrollView scrollView;
        private UIGrid itemGrid;
        /// <summary>
        /// Hidden row template that is cloned for ranks with no row yet; it stays a child of the
        /// grid.
        /// </summary>
        private GameObject rankItemTemplate;
        private List<GameObject> rankItemList;

        /// <summary>
        /// The "more" entry inside the grid; SetRank shows it only while further pages remain.
        /// </summary>
        private UIWidgetContainer moreLab;

        public override string url
        {
            get { return "UI/KingWar/KingWarCrossRankView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get
            { 
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get 
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        protected override void Init()
        {
            (FindInChild<Button>("btn_close")).onClick = delegate(GameObject obj) 
            {
                CloseView();
            };
            lab_myRank = this.FindInChild<UILabel>("desclbls/lab_myRank");

            lab_timeDesc = this.FindInChild<UILabel>("desclbls/lab_timeDesc");

            FindInChild<UILabel>("desclbls/lab_updateDesc").text = LanguageManager.GetWord("KingWarCrossRankView_100");

            scrollView = this.FindInChild<UIScrollView>("panel");
            itemGrid = this.FindInChild<UIGrid>("panel/grid");
            moreLab = itemGrid.FindInChild<UIWidgetContainer>("more");
            moreLab.onClick = GetMoreRankItem;

            rankItemTemplate = this.FindChild("panel/grid/rankItem");
            rankItemTemplate.SetActive(false);

            // Page 1 is requested here, but the reply is drawn only through RankDataUpdated.
            // HandleAfterOpenView draws whatever the mode already holds.
            Singleton<KingWarControl>.Instance.request4(1);
        }

        protected override void HandleAfterOpenView()
        {
            SetRank();
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        public override void Destroy()
        {
           
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= RankDataUpdated;
        }


        /// <summary>
        /// Other update types are ignored; only type 4 redraws the list.
        /// </summary>
        public void RankDataUpdated(object sender,int type)
        {
            if(type==4)
            {
                SetRank();
            }
        }
        
        public void SetRank()
        {
            var recond = Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo;
            string mycc = recond.myRank.ToString();
            // Ranks outside 1 to 100, including 0 and negatives, show a text word instead of a
            // number. For example, a myRank of 150 is not shown as 150.
            if (recond.myRank <= 0 || recond.myRank > 100)
            {
                mycc = LanguageManager.GetWord("PVPDuelRankView_100");
            }
            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") +mycc;
            // Every grid child is hidden first, including the template and the "more" entry. As a
            // result, only rows for ranks in the current list end up visible.
            for (int i = 0; i < itemGrid.transform.childCount; i++)
            {
                itemGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // "more" stays visible only while page < pageSum: page 2 of 3 shows it, page 3 of 3
            // hides it.
            moreLab.SetActive(recond.page < recond.pageSum);
            if (recond.list.Count > 0)
            {
                for (int i = 0; i < recond.list.Count; i++)
                {
                    // Rows are named by rank padded to three digits, so rank 7 becomes "007". A
                    // rank seen before reuses its row, and a new rank gets a clone of the
                    // template. Padding keeps text order equal to numeric order up to 999, for
                    // example "009" before "010".
                    Transform tra = itemGrid.transform.FindChild(string.Format("{0:D3}", recond.list[i].rank));
                    GameObject go;
                    if (tra == null)
                    {
                        go = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                        go.name = string.Format("{0:D3}", recond.list[i].rank);
                    }
                    else
                    {
                        go = tra.gameObject;
                    }
                    go.SetActive(true);
                    setItemInfo(go, recond.list[i]);
                }
                // Reposition lays out the active rows. The scroll view is reset only for page 1,
                // so loading later pages keeps the current scroll position.
                itemGrid.Reposition();
                if (recond.page == 1)
                {
                    scrollView.ResetPosition();
                }
            }
        }
        /// <summary>
        /// Fills one row. Ranks 1 to 3 show a rank sprite from UIUtils instead of text, while rank
        /// 0 and ranks from 4 up show the number. The select sprite marks the row whose roleId
        /// matches the local player's Id.
        /// </summary>
        private void setItemInfo(GameObject item, PCrossKwQualifyRank vo)
        {
          
            UISprite iconImg = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel rankLab = NGUITools.FindInChild<UILabel>(item, "rank");
            
            UILabel nameLab = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel jifenLab = NGUITools.FindInChild<UILabel>(item, "jifen");
            UILabel fwqLab = NGUITools.FindInChild<UILabel>(item, "fwq");
            GameObject titleGo = NGUITools.FindChild(item, "titleParent"); 
            UISprite select=  NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(select, vo.roleId == MeVo.instance.Id);

            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(rankLab, false);
                NGUITools.SetActive(iconImg, true);
                iconImg.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
            }
            else
            {
                NGUITools.SetActive(rankLab, true);
                NGUITools.SetActive(iconImg, false);
                rankLab.text = vo.rank + "";
            }
            nameLab.text = vo.name;
            jifenLab.text = vo.score + "";
            

            fwqLab.text = vo.serverId + "";
            // The server label ends up holding the name that RoleMode looks up for serverId.
            fwqLab.text = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetServerName(vo.serverId);
        }

        private void GetMoreRankItem(GameObject go)
        {
            AddMoreRequest();
        }

        /// <summary>
        /// Requests the page after CrossPrimaryRankInfo.page; the cast narrows the result to a
        /// byte.
        /// </summary>
        public void AddMoreRequest()
        {
            Singleton<KingWarControl>.Instance.request4((byte)(Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.page + 1));
        }
    }
}
