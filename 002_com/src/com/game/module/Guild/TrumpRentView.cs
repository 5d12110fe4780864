/*
 * Shows two trump lists for the guild rent feature. The upper grid has a fixed two slots of
 * TrumpRentItem for trumps the player has rented out, using GuildMode.myrentTrumps. The lower
 * pooled grid lists the player's own trumps from TrumpMode that can be rented. Both are drawn
 * after the view opens and again whenever GuildMode raises UPDATE_MY_RENT, which follows the
 * GetMyRents request sent in OpenView. Clicking a lower entry recovers the trump id from the
 * GameObject name, asks for confirmation and sends GuildMode.RentTrump.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using com.game.Public.UICommon;
using Com.Game.Module.Trump;
using com.game.Public.Confirm;

namespace Com.Game.Module.Guild
{
    public class TrumpRentView : BaseView<TrumpRentView>
    {
        private UILabel labNum;
        private UIGrid myAllListGrid;
        private UIScrollView myAllListScrollView;
        private List<GameObject> myAllItemList = null;
        private GameObject myAllItemObj;

        private UIGrid myRentListGrid;
        private UIScrollView myRentListScrollView;
        private List<TrumpRentItem> myRentItemList = null;
        private GameObject myRentItemObj;

        public Button btnClose;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// Returning true marks this view's instance to be destroyed on close, as the BaseView flag
        /// implies.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Guild/TrumpRentView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 70;
            }
        }

        /// <summary>
        /// Each grid's "item" child is the template and also the first pool entry. The rent grid
        /// wraps its rows in TrumpRentItem, while the other grid keeps bare GameObjects.
        /// </summary>
        protected override void Init()
        {
            labNum = this.FindInChild<UILabel>("rent/myrents/rentnum");

            myRentItemList = new List<TrumpRentItem>();
            myRentListGrid = (this.FindInChild<UIGrid>("rent/items/ScrolView/grid"));
            myRentListScrollView = (this.FindInChild<UIScrollView>("rent/items/ScrolView"));
            myRentListGrid.onReposition += myRentListScrollView.ResetPosition;

            myRentItemObj = (myRentListGrid.transform.Find("item")).gameObject;
            TrumpRentItem tmpItem = new TrumpRentItem();
            tmpItem.Init(myRentItemObj);
            myRentItemList.Add(tmpItem);

            myAllItemList = new List<GameObject>();
            myAllListGrid = (this.FindInChild<UIGrid>("rent/myrents/ScrolView/grid"));
            myAllListScrollView = (this.FindInChild<UIScrollView>("rent/myrents/ScrolView"));
            myAllListGrid.onReposition += myAllListScrollView.ResetPosition;

            myAllItemObj = (myAllListGrid.transform.Find("item")).gameObject;
            myAllItemList.Add(myAllItemObj);

            btnClose = this.FindInChild<Button>("btn_return");
            btnClose.onClick = CloseOnClick;
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// The rent slots are fixed at two, whatever the list length. The label shows count/2, and
        /// the pool grows to exactly 2 items. Example: one rented trump fills slot 0 and clears
        /// slot 1 with null.
        /// </summary>
        private void ShowMyRentView()
        {
            List<TrumpVo> list = GuildMode.Instance.myrentTrumps;
            if (list == null)
            {
                return;
            }

            // The 2 here and in the loop below must stay equal, or the label and the number of
            // slots will disagree.
            labNum.text = LanguageManager.GetWord("TrumpRentView_100") + list.Count + "/" + 2;

            int tmpNum = myRentItemList.Count;

            // With the template already in the pool, tmpNum is 1 on the first call, so one clone
            // is made; later calls make none.
            for (int i = 0; i < 2 - tmpNum; i++)
            {
                GameObject newObj = UnityEngine.Object.Instantiate(myRentItemObj) as GameObject;
                newObj.gameObject.name = myRentItemObj.gameObject.name;
                newObj.transform.parent = myRentItemObj.transform.parent.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localRotation = Quaternion.identity;
                newObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newObj, LayerMask.NameToLayer("NGUI"));

                TrumpRentItem tmpItem = new TrumpRentItem();
                tmpItem.Init(newObj);
                myRentItemList.Add(tmpItem);
            }

            for (int i = 0; i < myRentItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    myRentItemList[i].SetTrumpInfo(list[i]);
                }
                else
                {
                    // Passing null clears a slot, so an empty slot stays visible in the two-slot
                    // layout.
                    myRentItemList[i].SetTrumpInfo(null);
                }
            }

            myRentListGrid.Reposition();
        }

        /// <summary>
        /// Draws the player's rentable trumps into a pool that only grows. Extra rows are hidden,
        /// and each active row is renamed to its trump id for MyTrumpOnClick.
        /// </summary>
        private void ShowAllRentView()
        {
            List<TrumpVo> list = TrumpMode.Instance.GetMyRentTrumps(false, false);
            if (list == null)
            {
                return;
            }

            int tmpNum = myAllItemList.Count;

            for (int i = 0; i < list.Count - tmpNum; i++)
            {
                GameObject newObj = UnityEngine.Object.Instantiate(myAllItemObj) as GameObject;
                newObj.gameObject.name = myAllItemObj.gameObject.name;
                newObj.transform.parent = myAllItemObj.transform.parent.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localRotation = Quaternion.identity;
                // These clones are scaled to 0.8, while the template keeps its own scale; the
                // other pools in this module use scale 1.
                newObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                NGUITools.SetLayer(newObj, LayerMask.NameToLayer("NGUI"));
                myAllItemList.Add(newObj);
            }

            for (int i = 0; i < myAllItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    myAllItemList[i].SetActive(true);

                    // The row name carries the trump id; MyTrumpOnClick parses it back, so the
                    // name must stay a plain unsigned number.
                    myAllItemList[i].name = list[i].Id.ToString();
                    ItemManager.Instance.InitItemByUId(myAllItemList[i], TrumpVo.long2int(list[i].Id), ItemType.Trump);

                    myAllItemList[i].FindInChild<UILabel>("lv/lv").text = "Lv." + list[i].pTrump.level.ToString();
                    myAllItemList[i].FindInChild<UILabel>("fight").text = LanguageManager.GetWord("TrumpRentView_200") + list[i].fight.ToString();
                    myAllItemList[i].FindInChild<UISprite>("five").spriteName = UIUtils.GetFiveImageName(list[i].SysTrump.title);
                    setStars(myAllItemList[i], list[i].pTrump.star);
                    // The handler is set again on every refresh. Assigning it, rather than adding
                    // with +=, leaves exactly one handler per row.
                    myAllItemList[i].GetComponent<Button>().onClick = MyTrumpOnClick;
                }
                else
                {
                    myAllItemList[i].SetActive(false);
                }
            }

            myAllListGrid.Reposition();
        }

        /// <summary>
        /// Expects children star0 to star6 under "stars" and shows those with an index below the
        /// star count. Example: 3 stars shows star0 to star2; any value of 7 or more shows all
        /// seven.
        /// </summary>
        private void setStars(GameObject go, uint star)
        {
            go.SetActive(true);

            List<GameObject> listStar = new List<GameObject>();
            for (int i = 0; i < 7; i++)
            {
                listStar.Add(NGUITools.FindChild(go, "stars/star" + i));
            }

            for (int i = 0; i < listStar.Count; i++)
            {
                listStar[i].SetActive(i < star);
            }
        }

        /// <summary>
        /// uint.Parse reads the id written into the row name by ShowAllRentView. Nothing is sent
        /// until the confirmation's OK callback runs.
        /// </summary>
        private void MyTrumpOnClick(GameObject go)
        {
            uint trumpId = uint.Parse(go.name);

            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TrumpRentView_300"), "OK_CANCEL", (() =>
            {
                ConfirmRentTrump(trumpId);
            }), NGUIText.Alignment.Automatic);
        }

        private void ConfirmRentTrump(uint trumpId)
        {
            GuildMode.Instance.RentTrump(trumpId);
        }

        /// <summary> 
        /// 更新UI Handler 
        /// </summary> 

        public override void RegisterUpdateHandler()
        {
            GuildMode.Instance.dataUpdated += UpdateRentInfoHander;
        }
        /// <summary> 
        /// 取消 UI Handler 
        /// </summary> 
        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= UpdateRentInfoHander;
        }

        /// <summary>
        /// Both lists are redrawn on the update because the rent response can change both the
        /// rented slots and the set of rentable trumps.
        /// </summary>
        private void UpdateRentInfoHander(object sender, int code)
        {
            if (code == GuildMode.Instance.UPDATE_MY_RENT)
            {
                ShowAllRentView();
                ShowMyRentView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowAllRentView();
            ShowMyRentView();
        }

        /// <summary>
        /// The base open runs before the rent request; the first draw in HandleAfterOpenView uses
        /// whatever data is cached, and the UPDATE_MY_RENT reply redraws it.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            GuildMode.Instance.GetMyRents();
        }
    }
}
