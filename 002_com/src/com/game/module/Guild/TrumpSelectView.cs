/*
 * A picker window that lists the player's rentable trumps from TrumpMode. Each entry is a
 * TrumpSelectItem in a pooled scrolling grid, filled in RentSelectVieMode. setTrumpList runs after
 * the view opens and clones the template row until the pool covers the list. Surplus items get
 * null. trumpOnClick closes the picker and opens an OK/Cancel confirmation, and on OK the trump id
 * goes to GuildMode.RentTrump.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Trump;
using com.game.Public.Confirm;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectView : BaseView<TrumpSelectView>
    {
        private List<TrumpSelectItem> trumpItems;
        private GameObject trumpObjItem;

        private UIGrid trumpListGrid;
        private UIScrollView trumpListScrollView;

        private Button btnClose;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            initView();
        }

        /// <summary>
        /// The grid's "item" child serves as both the clone template and the first TrumpSelectItem,
        /// so the pool is never empty.
        /// </summary>
        private void initView()
        {
            trumpListGrid = (this.FindInChild<UIGrid>("ScrolView/grid"));
            trumpListScrollView = (this.FindInChild<UIScrollView>("ScrolView"));
            trumpListGrid.onReposition += trumpListScrollView.ResetPosition;

            trumpObjItem = (trumpListGrid.transform.Find("item")).gameObject;

            trumpItems = new List<TrumpSelectItem>();
            TrumpSelectItem tmpItem = new TrumpSelectItem();
            tmpItem.Init(trumpObjItem);
            trumpItems.Add(tmpItem);

            btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = closeOnClick;
        }

        private void closeOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// Public so code outside the view can trigger it with a trump id. The picker closes before
        /// the confirmation appears, so cancelling the confirmation leaves neither window open.
        /// </summary>
        public void trumpOnClick(uint trumpId)
        {
            this.CloseView();
          
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TrumpSelectView_100"), "OK_CANCEL", (() =>
            {
                ConfirmRentTrump(trumpId);
            }), NGUIText.Alignment.Automatic);
        }

        private void ConfirmRentTrump(uint trumpId)
        {
            GuildMode.Instance.RentTrump(trumpId);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            setTrumpList();
        }

        /// <summary>
        /// Public, so it can also be called to refresh an open picker. It returns without change
        /// when TrumpMode yields null, and it never shrinks the pool. Example: 1 pooled item and 5
        /// trumps add 4 clones; a later list of 2 fills items 0 and 1 and clears items 2 to 4 with
        /// null.
        /// </summary>
        public void setTrumpList()
        {
            List<TrumpVo> tmpList = TrumpMode.Instance.GetMyRentTrumps(false, false);
            if (tmpList == null)
            {
                return;
            }

            // The count is read before the clone loop, so the loop adds exactly the shortfall and
            // a negative difference adds nothing.
            int tmpTrumpNum = trumpItems.Count;

            for (int i = 0; i < tmpList.Count - tmpTrumpNum; i++)
            {
                GameObject newObj = UnityEngine.Object.Instantiate(trumpObjItem) as GameObject;
                newObj.gameObject.name = trumpObjItem.gameObject.name;
                newObj.transform.parent = trumpObjItem.transform.parent.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localRotation = Quaternion.identity;
                newObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newObj, LayerMask.NameToLayer("NGUI"));

                TrumpSelectItem tmpItem = new TrumpSelectItem();
                tmpItem.Init(newObj);
                trumpItems.Add(tmpItem);
            }

            for (int i = 0; i < trumpItems.Count; i++)
            {
                if (i < tmpList.Count)
                {
                    // Every item gets the same mode value, so the item knows it is being used by
                    // this rent picker.
                    trumpItems[i].SetTrumpInfo(tmpList[i], SelectFromMode.RentSelectVieMode);
                }
                else
                {
                    trumpItems[i].SetTrumpInfo(null, SelectFromMode.RentSelectVieMode);
                }
            }

            // Repositions after the fill so the grid lays out its items again, and the
            // onReposition hook resets the scroll position.
            trumpListGrid.Reposition();
        }

    }
}
