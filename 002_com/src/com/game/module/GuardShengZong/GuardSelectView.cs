/*
 * Lets the player pick a teammate for one guard slot from a scrolling list that loads more pages
 * as it is dragged. OpenView(int) stores the slot index, and opening fills the list from
 * GuardMode.GetCanFights for that slot. Dragging near the bottom asks GuardMode for more
 * teammates, and its UPDATE_GUARD_TEAMMATE_INFO event rebuilds the list at the saved scroll
 * position. Picking a row closes the view and hands the slot and teammate to GuardMainView. Row
 * items are pooled and reused between openings.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.GuardShengZong;
using PCustomDataType;
using Proto;

namespace  Com.Game.Module.GuardShengZong
{
/// <summary>
/// 选择防火英雄
/// </summary>
public class GuardSelectView:BaseView<GuardSelectView>
{
		#region 声明

		// 滚动区域启始值
        public const int INIT_CLIP_OFFSET_Y = -132;
		
		// 当前查看位置
        private int index;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private Button btnClose;
		
		// 滚动条
        private UIGrid playerListGrid;
		
        // 滚动区域
        private UIPanel scollPanel;
        /// <summary>
        /// 副本信息滚动区域
        /// </summary>
        private UIScrollView playerListScrollView;
		
        /// <summary>
        /// 对象池
        /// </summary>
        private List<GuardSelectItem> memberItemList;

        // 玩家item
        private GameObject playerItemObj;

        // 暂无数据
        private GameObject noneObj;

        // 加载对象
        private GameObject moreObj;

        // 提示信息
        private UILabel moreText;

        // 位置索引
        private int showIndex;

        // 下次时间
        private float nextShowTime;

        // 对象个数
        private int targetCount;

        // 位置信息
        private Vector2 pos = Vector2.zero;

        // 位置信息
        private Vector3 ScrollPos = Vector3.zero;

        #endregion
        #region 基本

        public override string url 
		{
			get {
				return "UI/GuardShengZong/GuardSelectView.assetbundle";
			}
		}

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// The view is kept while GuardMainView's object exists and is active in the hierarchy, and
        /// may be destroyed otherwise.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                // 如果界面 没关闭
                if (Singleton<GuardMainView>.Instance.gameObject != null && Singleton<GuardMainView>.Instance.gameObject.activeInHierarchy)
                {
                    return false;
                }
                return true;
            }
        }


        #endregion
		#region 「BaseView」成员

		/// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            btnClose = FindInChild<Button>("all/btn_close");
            btnClose.onClick = CloseOnClick;
			
			playerListGrid= FindInChild<UIGrid>("all/scrollView/grid");
            playerListScrollView= FindInChild<UIScrollView>("all/scrollView");
			
			scollPanel = playerListScrollView.GetComponent<UIPanel>();
			
            // Each grid Reposition resets the scroll view, which is why UpdatePlayerInfo puts back
            // the saved offset afterwards.
            playerListGrid.onReposition += playerListScrollView.ResetPosition;
			
            playerListScrollView.onDragFinished = CheckRequest;
			
            memberItemList=new List<GuardSelectItem>();

            playerItemObj = NGUITools.FindChild(gameObject, "all/scrollView/part1");
            moreObj = NGUITools.FindChild(gameObject, "all/scrollView/grid/zmore");
            moreText = FindInChild<UILabel>("all/scrollView/grid/zmore/summoned");
            moreObj.SetActive(false);
            // The row template stays hidden and is only cloned; clones are also created inactive.
            playerItemObj.SetActive(false);
            noneObj = NGUITools.FindChild(gameObject, "all/none");
            noneObj.SetActive(false);

        }
		
		// 检查请求
        private void CheckRequest()
        {
            // Paging only runs when there are rows and the loading row is shown, which
            // UpdatePlayerInfo allows only while curPageShow < sumPage.
            if(targetCount == 0 || !moreObj.active)
            {
                return;
            }
            // The request fires once the list is dragged past the last rows; with targetCount 10
            // the limit is -132 - 120*6 - 100 = -952.
            if (scollPanel.clipOffset.y <= (INIT_CLIP_OFFSET_Y - 120 * (targetCount - 4) - 100))
            {
                // Saves the scroll state first so the rebuild after the reply can restore it.
                pos = scollPanel.clipOffset;
                ScrollPos = playerListScrollView.gameObject.transform.position;
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
        }

        /// <summary>
        /// 处理打开界面
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            pos = Vector2.zero;
            UpdatePlayerInfo();
            Singleton<GuardMainView>.Instance.ShowModel(false);
        }
        /// <summary>
        /// 处理关闭界面
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuardMainView>.Instance.ShowModel(true);

            // The next opening starts again from page one.
            Singleton<GuardMode>.Instance.curPageShow = 1;

            // Pooled items are kept and given null, not destroyed, so they can be reused on the
            // next opening.
            for(int i = 0; i < memberItemList.Count; i++)
            {
                memberItemList[i].SetItemInfo(null);
            }
        }
		#endregion
		#region 功能函数

		private void CloseOnClick(GameObject go)
		{
            CloseView();
		}
		
		public override void Update()
        {
            // Redraws the loading text every 0.3 s while the loading row is shown: 0 dots, 1, … 6,
            // then back to 1.
            if (moreObj.active && Time.time > nextShowTime)
            {
                nextShowTime = Time.time + 0.3f;
                moreText.text = LanguageManager.GetWord("GuardSelectView_100"); 
                for (int i = 0; i < showIndex; i++)
                    moreText.text += ".";

                // Post-increment: when showIndex is 6 the test passes and it is reset to 1, so 6
                // dots is the longest run.
                if (showIndex++ > 5)
                    showIndex = 1;
            }
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdatePlayerHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdatePlayerHandler;
        }

        // 刷新玩家
        private void UpdatePlayerHandler(object sender, int code)
        {
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_TEAMMATE_INFO)
            {
                UpdatePlayerInfo();
            }
        }

        /// <summary>
        /// Pads to three digits, e.g. 7 gives "007", 42 gives "042", 123 gives "123".
        /// </summary>
        private string GetName(int i)
        {
            if (i < 10)
            {
                return "00" + i;
            }
            if (i < 100)
            {
                return "0" + i;
            }
            return "" + i;     
        }

        // 刷新为防火玩家
        private void UpdatePlayerInfo()
        {
            int i = 0;
            int count = memberItemList.Count;
            List<PDefendTeammate> list = Singleton<GuardMode>.Instance.GetCanFights(index);
            // Adds only the missing rows: with 3 pooled items and 5 teammates, clones item003 and
            // item004 are made; when there are fewer teammates the loop does not run.
            targetCount = list.Count;
            for (i = 0; i < targetCount - count; i++)
            {
                GameObject gameObject = Instantiate(playerItemObj) as GameObject;
                gameObject.name = "item" + GetName(count + i);
                gameObject.transform.parent = playerListGrid.transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                gameObject.SetActive(false);
                GuardSelectItem item = new GuardSelectItem();
                item.Init(gameObject);
                memberItemList.Add(item);
            }
            // The pool never shrinks, so rows past targetCount get null instead.
            for (i = 0; i < memberItemList.Count; i++)
            {
                if (i < targetCount)
                {//有数据
                    memberItemList[i].SetItemInfo(list[i]);
                }
                else
                {
                    memberItemList[i].SetItemInfo(null);
                }
            }
            noneObj.SetActive(targetCount == 0);
            moreObj.SetActive(Singleton<GuardMode>.Instance.curPageShow < Singleton<GuardMode>.Instance.sumPage);
            playerListGrid.Reposition();
            // A zero pos means a fresh opening, so the default position set by Reposition is kept.
            if (pos != Vector2.zero)
            {
                scollPanel.clipOffset = pos;
                playerListScrollView.transform.position = ScrollPos;
            }
        }
		#endregion
		#region 公共方法

		/// <summary>
        /// 玩家查看位置
        /// </summary>
        /// <param name="i"></param>
        public void OpenView(int i)
        {
            // The index must be set before OpenView, because opening fills the list for this slot.
            index = i;
            OpenView();
        }
        public void SelectRole(PDefendTeammate playerInfo)
        {
            // Closes first, then passes the stored slot and the chosen teammate to GuardMainView.
            CloseView();
            Singleton<GuardMainView>.Instance.SelectRole(index,playerInfo);
        }
        /// <summary>
        /// 是否已有玩家
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public bool CheckFighting(ulong roleId)
        {
            // An empty slot matches no role; otherwise true only when the slot already holds this
            // roleId.
            if (Singleton<GuardMode>.Instance.selectTeammates[index] == null)
            {
                return false;
            }
            return Singleton<GuardMode>.Instance.selectTeammates[index].roleId == roleId;
        }
		/// <summary>
        /// 销毁
        /// </summary>
        public override  void Destroy()
        {
            base.Destroy();

            btnClose = null;

            playerListGrid = null;

            playerListScrollView = null;

            memberItemList = null;

            playerItemObj = null;
        }
		#endregion
}


}
