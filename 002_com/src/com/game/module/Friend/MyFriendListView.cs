/*
 * Shows the player's friend list and friend count inside the friends window. updateList runs on
 * open and whenever FriendMode raises code 1. It binds a pooled row to every friend but makes only
 * the first eight active. Once the player drags the scroll view, Update reveals two more rows
 * every 0.3 seconds until all are shown, with _beginIndex marking the next row to reveal. Closing
 * the view hides every row.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Friend;
using UnityEngine;


namespace Com.Game.Module.Friend
{
    public class MyFriendListView : BaseView<MyFriendListView>
    {
        private List<FriendListItem> friendGoList;

        private UIScrollView scrollView;
        private UIGrid grid;
        private Button btnGotoAdd;
        private UILabel txtCount;
        private UILabel noFriendTips;
        /// <summary>
        /// Set by the first drag and kept true until Update has revealed every row, so later drags
        /// are not needed.
        /// </summary>
        private bool beginInit = false;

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
            scrollView.onDragProcess = delegate(Vector3 delta)
            {
                beginInit = true;
            };
            grid = FindInChild<UIGrid>("scrollView/grid");
            btnGotoAdd = FindInChild<Button>("btn_goToAdd");
            txtCount = FindInChild<UILabel>("txtCount");
            noFriendTips = FindInChild<UILabel>("noFriendTips");
            grid.onReposition += scrollView.ResetPosition;

            noFriendTips.SetActive(false);
            initLabel();
        }

        private void initLabel()
        {
        }

        private void CloseClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
            clearList();

            base.HandleBeforeCloseView();
        }


        /// <summary>
        /// Time of the last reveal step; starting at 0 lets the first step run as soon as a drag
        /// occurs.
        /// </summary>
        private float _beginTime = 0;
        /// <summary>
        /// Index of the next hidden row; updateList sets it to the number of rows shown up front.
        /// </summary>
        private int _beginIndex = 0;
        public override void Update()
        {
            // Example with 20 friends: eight rows start visible. After a drag, each 0.3 s step
            // shows two more (rows 8 and 9, then 10 and 11), so six steps show all twenty.
            if (beginInit && Time.time - _beginTime > 0.3f)
            {

                _beginTime = Time.time;

                List<PCustomDataType.PRelationInfo> list = Singleton<FriendMode>.Instance.friendsList;
                if (list == null)
                {
                    beginInit = false;
                    return;
                }
                int count = list.Count;
                // Reads the current friend count at each step, so a shorter list stops the reveal.
                if (count <= _beginIndex)
                {
                    beginInit = false;
                    return;
                }

                friendGoList[_beginIndex++].gameObject.SetActive(true);

                // This second check keeps an odd count from revealing a row past the end; with 9
                // friends, the step shows row 8 and stops here.
                if (count <= _beginIndex)
                {
                    beginInit = false;
                    return;
                }

                friendGoList[_beginIndex++].gameObject.SetActive(true);

            }
        }

        private FriendListItem VisibleFriendItem(PCustomDataType.PRelationInfo temp, int index, bool active)
        {
            // The pool grows by one row per missing index; rows are never removed.
            if (index >= friendGoList.Count)
            {
                FriendListItem show = new FriendListItem();
                friendGoList.Add(show);
                show.gameObject.transform.parent = grid.transform;
                // Reparenting keeps world scale, so local scale is reset to make the row sit at
                // grid scale.
                show.gameObject.transform.localScale = Vector3.one;
            }
            friendGoList[index].update(temp);
            friendGoList[index].gameObject.SetActive(active);
            return friendGoList[index];
        }

        protected override void HandleAfterOpenView()
        {
            btnGotoAdd.onClick = onGotoAddClick;
            updateList();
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
            // Only FriendMode's code 1, the friend list, is handled here.
            if (sender == Singleton<FriendMode>.Instance && code == 1)
            {
                updateList();
            }

        }


        public void updateList()
        {
            clearList();
            List<PCustomDataType.PRelationInfo> list = Singleton<FriendMode>.Instance.friendsList;
            if (list == null)
                return;


            // The count is wrapped in NGUI colour markup and followed by a localized word.
            txtCount.text = string.Format("[03cc04]{0}[-]", list.Count)+LanguageManager.GetWord("MyFriendListView_200");
            noFriendTips.SetActive(list.Count <= 0);

            int countTempItems = list.Count;
            // At most eight rows are active after a rebuild; the rest are bound but hidden until
            // Update reveals them.
            int firstCount = Mathf.Min(countTempItems, 8);
            int actCount = firstCount;

            // A rebuild during a reveal restarts it from the rows just shown, since this resets
            // the next index to reveal.
            _beginIndex = actCount;

            for (int i = 0; i < countTempItems; i++)
            {
                VisibleFriendItem(list[i], i, i < actCount);
            }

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

        private void onGotoAddClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.OpenView(FriendViewType.FriendRecommend);
        }


        private void OnScrollDrag(Vector3 delta)
        {
            beginInit = true;

        }
    }
}
