/*
 * Shows the list of pending friend requests. On open it wires the accept-all button, draws the
 * cached askList from FriendMode and then asks the server for a fresh list; a FriendMode update
 * with code 4 redraws it. Row objects are pooled in friendGoList: they are created under the grid
 * only when the list grows and are otherwise reused, and clearList hides them all before each
 * redraw. Accept-all sends one accept reply per pending request.
 */
using PCustomDataType;
using System.Collections.Generic;
using System;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    public class FriendApplyListView : BaseView<FriendApplyListView>
    {
        /// <summary>
        /// A pool that grows to the longest list seen and never shrinks; unused entries are only
        /// hidden.
        /// </summary>
        private List<FriendListItem> friendGoList;
        private UIScrollView scrollView;
        private UIGrid grid;
        private Button btnAcceptAll;
        private UILabel txtCount;
        private GameObject noneObj;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        protected override void Init()
        {
            friendGoList = new List<FriendListItem>();
            scrollView = FindInChild<UIScrollView>("scrollView");
            grid = FindInChild<UIGrid>("scrollView/grid");
            btnAcceptAll = FindInChild<Button>("btn_acceptAll");
            txtCount = FindInChild<UILabel>("txtCount");
            // Each grid reposition also resets the scroll view to its start.
            grid.onReposition += scrollView.ResetPosition;
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            initLabel();
        }
        private void initLabel()
        {
        }

        private void CloseClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            btnAcceptAll.onClick = onAcceptAllClick;
            updateView();
            // The cached list is drawn first, then the request is sent; its result arrives through
            // the code 4 update.
            Singleton<FriendControl>.Instance.SendRequestForAskListInfo();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated += FriendDataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated -= FriendDataUpdated;
        }
        public void FriendDataUpdated(object sender, int code)
        {
            if (sender == Singleton<FriendMode>.Instance)
            {
                if (code == 4)
                {
                    updateView();
                }
            }
        }
        public void updateView()
        {
            // Hides every pooled row first, so leftovers from a longer earlier list stay hidden;
            // with 5 rows before and 3 now, rows 3 and 4 stay off.
            clearList();
            List<PRelationApply> _relationApplyList = Singleton<FriendMode>.Instance.askList;
            // A null list leaves every row hidden, while the count label and both buttons keep
            // their earlier state.
            if (_relationApplyList == null) return;
            txtCount.text = string.Format("[03cc04]{0}[-]", _relationApplyList.Count) + LanguageManager.GetWord("FriendApplyListView_200");
            btnAcceptAll.SetActive(_relationApplyList.Count > 0);
            noneObj.SetActive(_relationApplyList.Count <= 0);
            for (int i = 0; i < _relationApplyList.Count; i++ )
            {
                // A new item is created only when the list is longer than the pool.
                if (i >= friendGoList.Count)
                {
                    FriendListItem _friendListItem = new FriendListItem();
                    friendGoList.Add(_friendListItem);
                    _friendListItem.gameObject.transform.parent = grid.transform;
                    _friendListItem.gameObject.transform.localScale = Vector3.one;
                }
                friendGoList[i].update(_relationApplyList[i]);
                friendGoList[i].gameObject.SetActive(true);
            }
            scrollView.ResetPosition();
            grid.Reposition();
        }
        private void onAcceptAllClick(GameObject go)
        {
            List<PRelationApply> _relationApplyList = Singleton<FriendMode>.Instance.askList;
            if (_relationApplyList == null) return;
            // Sends one accept per entry without changing askList here; the list redraws only when
            // FriendMode raises code 4.
            for (int i = 0; i < _relationApplyList.Count; i++)
            {
                Singleton<FriendControl>.Instance.ReplyFriendAskInfo(_relationApplyList[i].roleId, true);
            }
        
        }
       
        private void clearList()
        {
            foreach (FriendListItem item in friendGoList)
            {
                item.gameObject.SetActive(false);
            }
        }
    }
}
