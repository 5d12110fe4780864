/*
 * Shows the guard sprite list with the total fight point and active count, arrow buttons that
 * scroll the list, and a toggle that shows or hides guards. On the first opening it builds one
 * item per configured guard and records them by id. Each opening refreshes the item states and
 * springs the list to the equipped guard. GuardSpriteMode update events then refresh all items, or
 * only the old and new equipped items. Each frame, items hide once their viewport value reaches
 * 0.32.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.GuardSprite;
using UnityEngine;
using com.game.module.test;
using com.game.module.StateLevel;
using Proto;
using com.game.vo;
using com.game.module.map;

namespace com.game.module.GuardSprite
{
    /// <summary>
    /// 守护精灵
    /// </summary>
    public class GuardSpriteView : BaseView<GuardSpriteView>
    {
        private UILabel lab_fightPoint;
        private UILabel lab_activeNum;
        private Button btn_left;
        private Button btn_right;

        ItemAsynCreater itemList;

        /// <summary>
        /// Items keyed by guard config id, used for update events and for summing the fight point.
        /// </summary>
        private Dictionary<int, GuardSpriteItem> itemDic = new Dictionary<int, GuardSpriteItem>();

        /// <summary>
        /// Item of the currently equipped guard; the equip update event refreshes it before moving
        /// to the new one.
        /// </summary>
        private GuardSpriteItem currEquipt;

        private UIScrollView scrollView;

        private UIPanel panel;

        private UIToggle ckb_Hide;

        /// <summary>
        /// Stops InitGuardItemList from running again on later openings until Dispose resets the
        /// flag.
        /// </summary>
        private bool isInitItem;

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public override int panelID
        {
            get
            {
                return 114;
            }
        }

        /// <summary>
        /// 加载完成初始化
        /// </summary>
        protected override void Init()
        {
            Button btn_close = FindInChild<Button>("btn_close");
            // The close button closes the StateLevelMenuView, not this view directly.
            btn_close.onClick = delegate
            {
                Singleton<StateLevelMenuView>.Instance.CloseView();
            };

            lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
            lab_activeNum = FindInChild<UILabel>("lab_activeNum");
            btn_left = FindInChild<Button>("arrowBtn/left");
            btn_right = FindInChild<Button>("arrowBtn/right");
            itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
            itemList.itemTemplete = FindChild("panel/grid/GuardItem");
            itemList.itemTemplete.SetActive(false);

            //守护显示开关
            ckb_Hide = FindInChild<UIToggle>("ckb_Hide");
            ckb_Hide.onStateChange = OnHideBtnChange;
            // Setting the value may raise onStateChange, and OnHideBtnChange ignores a value that
            // matches the saved one.
            ckb_Hide.value = Singleton<GuardSpriteMode>.Instance.isShowGuard;
            scrollView = FindInChild<UIScrollView>("panel");
            scrollView.onDragProcess = (delta) =>
            {
                UpdateArrow();
            };
            panel = FindInChild<UIPanel>("panel");

            btn_left.onClick = OnLeftBtn;
            btn_right.onClick = OnRightBtn;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuardSpriteMode>.Instance.isOpenView = true;
            if (!isInitItem)
            {
                InitGuardItemList();
                isInitItem = true;
            }
            UpdateAllItemState();
            MoveToEquiptPosX();
        }
        
        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// 守护显示开关点击
        /// </summary>
        /// <param name="state"></param>
        private void OnHideBtnChange(bool state)
        {
            // Returns early when nothing changed, so the save, the visibility refresh and the MeVo
            // update only run on a real change.
            if (state == Singleton<GuardSpriteMode>.Instance.isShowGuard)
            {
                return;
            }
            Singleton<GuardSpriteMode>.Instance.isShowGuard = state;
            PlayerMgr.instance.ChangeAllPlayerGuardVisible();
            MeVo.instance.DataUpdate(50002);
        }

        /// <summary>
        /// 向左箭头点击
        /// </summary>
        /// <param name="go"></param>
        private void OnLeftBtn(GameObject go)
        {
            // Moves one cell to the left, capped at -235; e.g. with cellWidth 150 and x = -300,
            // the result -150 is clamped to -235.
            float left = panel.transform.localPosition.x + itemList.grid.cellWidth;
            if (left > -235)
            {
                left = -235;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(left, panel.transform.localPosition.y, 0), 10);
        }
        /// <summary>
        /// 向右箭头点击
        /// </summary>
        /// <param name="go"></param>
        private void OnRightBtn(GameObject go)
        {
            // Lowest x allowed is -maxDis; with 6 items and cellWidth 150 that is -(750 - 235) =
            // -515.
            float maxDis = (itemList.itemList.Count - 1) * itemList.grid.cellWidth - 235;
            float right = panel.transform.localPosition.x - itemList.grid.cellWidth;
            if (right < -maxDis)
            {
                right = -maxDis;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(right, panel.transform.localPosition.y, 0), 10);
        }

        /// <summary>
        /// 自动定位已装备精灵
        /// </summary>
        private void MoveToEquiptPosX()
        {
            // With the equipped item at index i, the target is -235 + w - i*w; e.g. i = 3 and w =
            // 150 gives -535, clamped to -515 for 6 items. With nothing equipped it is clamped
            // back to -235.
            float targetX = -235 + itemList.grid.cellWidth;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                GuardSpriteItem guardItem = itemList.itemList[i].GetComponent<GuardSpriteItem>();
                if (guardItem.state == GuardState.Equipt)
                {
                    targetX = targetX - i * itemList.grid.cellWidth ;
                    break;
                }
            }
            float maxDis = (itemList.itemList.Count - 1) * itemList.grid.cellWidth - 235;
            if (targetX > -235)
            {
                targetX = -235;
            }
            if (targetX <  -maxDis)
            {
                targetX = -maxDis;
            }
            // A spring strength of 300 snaps much faster than the 10 used by the arrow buttons.
            SpringPanel.Begin(panel.gameObject, new Vector3(targetX, panel.transform.localPosition.y, 0), 300f);
        }

        private void UpdateArrow()
        {

        }

        public override void Update()
        {
            if (itemList != null && itemList.itemList.Count > 0)
            {
                int i = itemList.itemList.Count;
                // Walks the items from last to first and shows each one only while its viewport
                // value is below 0.32.
                while (--i > -1)
                {
                    GuardSpriteItem guardItem = itemList.itemList[i].GetComponent<GuardSpriteItem>();
                    float scrollViewPort = guardItem.GetViewPort();
                    guardItem.setVisible(scrollViewPort < 0.32f);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam(object sender, int code, object data)
        {
            switch (code)
            {
                case GuardSpriteMode.UPDATE_GUARD_INFO:
                    UpdateAllItemState();
                    break;

                case GuardSpriteMode.UPDATE_GUARD_ACTIVE:
                    UpdateAllItemState();
                    break;

                // Refreshes the old equipped item, then the new one; data must be an int id
                // present in itemDic, or the lookup throws.
                case GuardSpriteMode.UPDATE_GUARD_EQUIPT:
                    if (currEquipt != null)
                    {
                        currEquipt.UpdateState();
                    }
                    currEquipt = itemDic[(int)data];
                    currEquipt.UpdateState();
                    break;
                default:
                    break;
            }
        }

        private void InitGuardItemList()
        {
            List<SysGuardVo> guardList = BaseDataMgr.instance.GetDataListByType<SysGuardVo>();
            // One item per guard config entry; the equipped one is taken from the cached guardInfo
            // at build time.
            foreach (SysGuardVo vo in guardList)
            {
                GuardSpriteItem guardItem = itemList.Add<GuardSpriteItem>();
                guardItem.setVo(vo);
                itemDic[vo.id] = guardItem;

                GuardInfoMsg_63_1 msg = Singleton<GuardSpriteMode>.Instance.guardInfo;
                if (msg.equippedId == vo.id)
                {
                    currEquipt = guardItem;
                }
            }
            itemList.Reposition();
        }
        private void UpdateAllItemState()
        {
            //为守护更新红点
            Singleton<StateLevelMenuView>.Instance.UpdateGuardHhhd();
            // Sums the fight point of every item after refreshing it; the label shows active
            // guards out of all items.
            uint fightPoint = 0;
            foreach (GuardSpriteItem item in itemDic.Values)
            {
                item.UpdateState();
                fightPoint += item.GetFightPoint();
            }
            lab_activeNum.text = LanguageManager.GetWord("GuardSpriteView_100") + Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Count + "/" + itemList.itemList.Count;
            lab_fightPoint.text = LanguageManager.GetWord("GuardSpriteView_200") + fightPoint;
        }

        public void Dispose()
        {
            // Clearing the flag makes the next opening run InitGuardItemList again.
            isInitItem = false;

            foreach (GuardSpriteItem item in itemDic.Values)
            {
                item.Dispose();
            }
            itemDic.Clear();
        }
    }
}
