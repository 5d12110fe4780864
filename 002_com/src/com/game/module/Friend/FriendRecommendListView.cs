/*
 * Shows the nearby-players tab and its nickname search inside the friends window. On open it draws
 * whatever nearby list FriendMode already holds and asks FriendControl for fresh data.
 * FriendMode's dataUpdated event then redraws the tab: code 3 brings the nearby list, and code 6
 * switches it to search results. isSearching chooses which of FriendMode's two lists updateView
 * reads; it is cleared when the input box empties or the view closes. A pool of FriendListItem
 * rows under the grid is reused across redraws and only grows, while searches need at least two
 * characters and are spaced by a cooldown kept in timeTemp.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Friend
{
    public class FriendRecommendListView : BaseView<FriendRecommendListView>
    {
        /// <summary>
        /// Row pool: entries are hidden and reused by index on each redraw, never removed.
        /// </summary>
        private List<FriendListItem> friendGoList;
        private UIScrollView scrollView;
        private UIGrid grid;
        private Button btnSearch;
        private UILabel noSearchResult;
        private UIInput txtInput;
        private GameObject noneObj;
        /// <summary>
        /// When true, updateView reads searchResultList instead of nearByList.
        /// </summary>
        private bool isSearching = false;
        /// <summary>
        /// Server timestamp before which another search is refused; 0 means no search has been sent
        /// since the view last closed.
        /// </summary>
        private int timeTemp = 0;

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
            // After every grid layout the scroll view snaps back to its start, so a rebuilt list
            // opens at the top.
            grid.onReposition += scrollView.ResetPosition;
            noSearchResult = FindInChild<UILabel>("noSearchResult");
            btnSearch = FindInChild<Button>("btn_search");
            txtInput = FindInChild<UIInput>("txt_found");
            txtInput.onChange.Add(new EventDelegate(this.LimitSpecialChar));
            // Caps nickname input at seven characters; onSearchClick separately requires at least
            // two.
            txtInput.characterLimit = 7;
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            noSearchResult.SetActive(false);
            initLabel();
        }

        private void initLabel()
        {
            txtInput.defaultText = LanguageManager.GetWord("FriendRecommendListView_100");
        }
        private void CloseClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
            // The view instance is kept between openings, so the cooldown, search mode and typed
            // text are reset here; otherwise they would carry into the next opening.
            timeTemp = 0;
            isSearching = false;
            txtInput.value = string.Empty;
        }

        protected override void HandleAfterOpenView()
        {
            btnSearch.onClick = onSearchClick;

            // Draws cached data at once; the reply to the request below arrives through
            // FriendDataUpdated with code 3 and redraws the tab.
            updateView();

            Singleton<FriendControl>.Instance.SendRequestForNearByInfo();
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated += FriendDataUpdated;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<FriendMode>.Instance.dataUpdated -= FriendDataUpdated;
        }

        /// <summary>
        /// 好友数据发生更新时响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code">表示更新的类型 1:我的好友列表，2:好友申请列表 3:附近好友列表</param>
        public void FriendDataUpdated(object sender, int code)
        {
            // Only events raised by FriendMode itself are handled, and only codes 3 and 6; other
            // codes are left to the other tabs.
            if (sender == Singleton<FriendMode>.Instance && code == 3)
            {
                updateView();
            }
            else if (sender == Singleton<FriendMode>.Instance && code == 6)
            {
                // Code 6 is treated as search results arriving: the flag makes updateView read
                // searchResultList.
                isSearching = true;
                updateView();
            }
        }

        public void updateView()
        {
            clearList();
            List<PCustomDataType.PRelationNear> list = isSearching ? Singleton<FriendMode>.Instance.searchResultList : Singleton<FriendMode>.Instance.nearByList;
            // With no list, every row stays hidden and noneObj keeps its previous state.
            if (list == null)
                return;

            noneObj.SetActive(list.Count <= 0);
            if (list.Count <= 0)
            {
                noneObj.FindInChild<UILabel>("label").text = isSearching ? LanguageManager.GetWord("FriendRecommendListView_200") : LanguageManager.GetWord("FriendRecommendListView_300");
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (i >= friendGoList.Count)
                {
                    FriendListItem show = new FriendListItem();
                    friendGoList.Add(show);
                    show.gameObject.transform.parent = grid.transform;
                    show.gameObject.transform.localScale = Vector3.one;
                }

                // A found player already present in the friends, nearby or apply list is drawn
                // from that record, checked in that order, and only otherwise from the bare search
                // result.
                if (isSearching)
                {
                    PCustomDataType.PRelationInfo fInfo = Singleton<FriendMode>.Instance.findFriend(list[i].roleId);
                    PCustomDataType.PRelationNear nInfo = Singleton<FriendMode>.Instance.findNearByList(list[i].roleId);
                    PCustomDataType.PRelationApply aInfo = Singleton<FriendMode>.Instance.findApplyList(list[i].roleId);
                    if (fInfo != null)
                        friendGoList[i].update(fInfo);
                    else if (nInfo != null)
                        friendGoList[i].update(nInfo);
                    else if (aInfo != null)
                        friendGoList[i].update(aInfo);
                    else
                        friendGoList[i].update(list[i]);
                }
                else
                    friendGoList[i].update(list[i]);

                friendGoList[i].gameObject.SetActive(true);
            }
            // Rows past list.Count stay hidden from clearList, so only the first list.Count pool
            // entries show.
            scrollView.ResetPosition();
            grid.Reposition();
        }

        private void clearList()
        {
            foreach (FriendListItem item in friendGoList)
            {
                item.gameObject.SetActive(false);
            }
        }

        private void onSearchClick(UnityEngine.GameObject go)
        {
            if (StringUtils.isEmpty(txtInput.value))
                return;

            if (txtInput.value.Length < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Example: a search at timestamp 100 sets timeTemp to 103. A click at 101 is refused
            // and shows 2 as the remaining wait, while a click at 103 gives 0 and passes.
            if (timeTemp > 0 && timeTemp - ServerTime.Instance.Timestamp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), timeTemp - ServerTime.Instance.Timestamp), MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<FriendControl>.Instance.SendRequestForSearchRole(txtInput.value);

            // The cooldown starts when the request is sent, not when its results arrive.
            timeTemp = ServerTime.Instance.Timestamp + 3;
        }

        private void LimitSpecialChar()
        {
            // Only the emptied case is handled: clearing the box leaves search mode and shows the
            // nearby list again. It tests the label's text rather than txtInput.value.
            if (txtInput.label.text == string.Empty)
            {
                isSearching = false;
                updateView();
                return;
            }
        }


    }
}
