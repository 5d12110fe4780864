/*
 * Shows the list of rented trumps held by GuildMode. Opening the view asks GuildMode for all
 * rents. When GuildMode raises dataUpdated with the UPDATE_ALL_RENT code, the list is redrawn from
 * rentTrumps. Init keeps the scene's hidden "item" row as both the clone template and the first
 * entry of allRentItemList. Later refreshes clone that template until there is one row per trump,
 * and the shown code never removes rows. RegisterUpdateHandler and CancelUpdateHandler add and
 * remove the same handler, so redraws happen only while it is registered.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using PCustomDataType;
using UnityEngine;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.Guild
{
    public class AllRentView : BaseView<AllRentView>
    {
        private Button btnClose;
        private List<TrumpSelectItem> allRentItemList;
        private UIGrid allRentListGrid;
        private UnityEngine.GameObject allRentItemObj;
        private UIScrollView allRentListScrollView;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            this.btnClose = FindInChild<Button>("btn_close");
            this.allRentItemList = new List<TrumpSelectItem>();
            this.allRentListGrid = FindInChild<UIGrid>("ScrolView/grid");
            this.allRentListScrollView = FindInChild<UIScrollView>("ScrolView");
            // Each time the grid lays out its rows again, the scroll view is reset so the list
            // starts from its beginning.
            this.allRentListGrid.onReposition += this.allRentListScrollView.ResetPosition;
            this.allRentItemObj = this.allRentListGrid.transform.Find("item").gameObject;
            // The template stays hidden, but it still occupies slot 0 of allRentItemList and is
            // filled like any other row.
            this.allRentItemObj.SetActive(false);
            TrumpSelectItem item0 = new TrumpSelectItem();
            item0.Init(this.allRentItemObj);
            this.allRentItemList.Add(item0);

            this.btnClose.onClick = this.CloseOnClick;
        }

        private void CloseOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// 刷新神将租赁信息
        /// </summary>
        private void ShowAllRentView()
        {
            List<PTrump> list = Singleton<GuildMode>.Instance.rentTrumps;
            if (list == null)
            {
                return;
            }

            int curListCount = allRentItemList.Count;
            // Only the shortfall is cloned: with 1 existing row and 4 trumps, 3 clones are made.
            // If the list is shorter than the pool, the difference is zero or negative and no rows
            // are added.
            int newListCount = list.Count - curListCount;
            for (int i = 0; i < newListCount; i++)
            {
                UnityEngine.GameObject listItemObj = UnityEngine.Object.Instantiate(this.allRentItemObj) as UnityEngine.GameObject;
                listItemObj.gameObject.name = allRentItemObj.gameObject.name;
                // Clones are parented beside the template under the grid so Reposition lays them
                // out. Their transform and NGUI layer are reset so they render like the template.
                listItemObj.transform.parent = this.allRentItemObj.transform.parent.transform;
                listItemObj.transform.localPosition = UnityEngine.Vector3.zero;
                listItemObj.transform.localRotation = Quaternion.identity;
                listItemObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(listItemObj, LayerMask.NameToLayer("NGUI"));

                TrumpSelectItem listItem = new TrumpSelectItem();
                listItem.Init(listItemObj);

                allRentItemList.Add(listItem);
            }

            for (int i = 0; i < allRentItemList.Count; i++)
            {
                // Rows past list.Count receive null; for example, 5 rows and 3 trumps give rows 3
                // and 4 a null trump.
                allRentItemList[i].SetTrumpInfo(i < list.Count ? TrumpLogic.CreateTrumpVo(list[i])  : null, SelectFromMode.AllRentViewMode);
            }

            this.allRentListGrid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateRentInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateRentInfoHander;
        }

        private void UpdateRentInfoHander(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_ALL_RENT)
            {
                ShowAllRentView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
        }

        public override void OpenView()
        {
            base.OpenView();
            // The rent request is sent after the view opens; the reply comes back through
            // dataUpdated, which triggers ShowAllRentView.
            Singleton<GuildMode>.Instance.GetAllRents();
        }
    }
}
