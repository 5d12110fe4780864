/*
 * Shows the weekly activity table from SysWeekActivityVo config, one row per entry with a time
 * column and seven day columns. Today's column gets a distinct background, and the row whose time
 * slot contains the current server time is drawn green. Init wraps the template row as the first
 * WeekItem and resets the shared server-time snapshot. updateInfos runs once per open until Clear,
 * creating, reusing or hiding rows, and each WeekItem wraps its child cells as Item objects.
 * setPos runs after each grid reposition and scrolls so the current row comes into view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
namespace Assets.Scripts.com.game.module.Week
{
    class WeekView : BaseView<WeekView>
    {
        private List<SysWeekActivityVo> listVos;
        private UIGrid gridItems;
        private UIScrollView svItems;
        private GameObject goTemplate;
        private bool isInited;
        #region implemented abstract members of BaseView

        private List<WeekItem> listWeekItems = new List<WeekItem>();

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // The config list is fetched only when the field is still null, so it is loaded once
            // per instance.
            listVos = listVos ?? BaseDataMgr.instance.GetDataListByType<SysWeekActivityVo>();
            goTemplate = FindChild("items/item");
            WeekItem originalItem = new WeekItem();
            originalItem.Init(goTemplate);
            listWeekItems.Add(originalItem);
            // WeekItem.dt is static. Resetting it makes the next SetInfo read server time again,
            // so all rows of one open share that one reading.
            WeekItem.dt = DateTime.MinValue;
            gridItems = FindInChild<UIGrid>("items");
            svItems = FindInChild<UIScrollView>("items");
            gridItems.onReposition = setPos;
        }

        //设置滚动列表开始位置
        private void setPos() {
            float panelHeight = svItems.panel.height;
            float cellHeight = gridItems.cellHeight;
            int itemCount = Tools.getActiveChildCount(gridItems.gameObject);
            // If all active rows fit in the panel, no scrolling is needed.
            if (itemCount * cellHeight <= panelHeight) {
                return;
            }
            int activityCount = listVos.Count;

            byte index = 0;
            
            // Finds the last row whose start time has passed, stopping at the first such row whose
            // next row starts later. If every start has passed, the last row wins. If none has
            // passed, index stays 0.
            for (byte i = 0; i < activityCount; i++)
            {
                SysWeekActivityVo vo = listVos[i];

                DateTime dt = global::com.game.utils.TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);

                int time = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
                if (vo.time <= time)
                {
                    if (i == activityCount - 1)
                    {
                        index = i;
                    }
                    else
                    {
                        SysWeekActivityVo voNext = listVos[i + 1];
                        if (voNext.time > time)
                        {
                            index = i; 
                            break;
                        }
                    }
                }
            }

            // The scroll offset is the current row's top. Example: cellHeight 40, panel 200 and
            // index 8 give 320, so the list moves by 120.
            float height = (float)(index * cellHeight);
            if (height <= panelHeight) {
                return;
            }
            Vector2 pos = new Vector2(0, (height - panelHeight));
            svItems.MoveRelative(pos);
        }

        protected override void HandleAfterOpenView()
        {
            updateInfos();
        }


        public override void Clear()
        {
            // base.CloseView() 在子类clean()之前执行，导致打开此界面的回调把isInited给改成true了。
            base.Clear();
            isInited = false;

            // Emptying the row list makes the next Init and updateInfos rebuild rows from the
            // template.
            listWeekItems.Clear();
        }


        private void updateInfos() {
            if (isInited) { return; }
            isInited = true;

            // Loops to the larger of config count and row count: it creates rows the list lacks,
            // hides surplus rows and refreshes the rest. i % 2 alternates the row background. The
            // last row gets a null next entry.
            int count = listVos.Count;
            int countItem = listWeekItems.Count;
            int max = count > countItem ? count : countItem;
            for (int i = 0; i < max; ++i)
            {
                if (i + 1 > countItem)
                {
                    GameObject item = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    WeekItem weekItem = new WeekItem();
                    weekItem.Init(item);
                    listWeekItems.Add(weekItem);

                    weekItem.SetInfo(listVos[i], (byte) (i%2), i + 2 > count ? null : getNextDifferentTimeVO(listVos[i], i + 1));
                }
                else if (i + 1 > count)
                {
                    listWeekItems[i].SetActive(false);
                }
                else
                {
                    listWeekItems[i].SetInfo(listVos[i], (byte)(i % 2), i + 2 > count ? null : getNextDifferentTimeVO(listVos[i], i + 1));
                }
            }
            gridItems.Reposition();
        }
        //获取下一位置与自己不同的VO
        private SysWeekActivityVo getNextDifferentTimeVO(SysWeekActivityVo cur, int index) {
            uint curTime = cur.time;
            if (listVos.Count > index) {
                SysWeekActivityVo next = listVos[index];
                if (next.time != curTime) {
                    return next;
                }
                return getNextDifferentTimeVO(cur, index + 1);

            }
            return null;
        }

        #endregion
    }


    class Item {
        UISprite spBg;
        UILabel label;
        public void Init(GameObject go) {
            spBg = go.GetComponent<UISprite>();
            label = NGUITools.FindInChild<UILabel>(go, "Label");
        }

        public void SetInfo(string label, byte index, bool dayMatch, bool timeMatch)
        {
            // Today's cell uses the third background; other cells alternate between the first two
            // by row parity.
            spBg.spriteName = dayMatch ? "liebiaodi3" : index == 0 ? "liebiaodi1" : "liebiaodi2";
            this.label.text = label;
            this.label.color = timeMatch ? global::com.game.consts.ColorConst.GREEN_COLOR : global::com.game.consts.ColorConst.WHITE_COLOR;
        }

    }

    class WeekItem {
        GameObject go;
        List<Item> list = new List<Item>();

        /// <summary>
        /// Shared by every row: the server time is read once per snapshot, and the weekday and
        /// seconds since midnight are derived from it.
        /// </summary>
        public static DateTime dt = DateTime.MinValue;
        static int time = 0;
        static DayOfWeek day = DayOfWeek.Monday;

        public void Init(GameObject go) {
            this.go = go;
            list.Clear();
            foreach (Transform child in go.transform)
            {
                Item item = new Item();
                item.Init(child.gameObject);
                list.Add(item);
            }
        }

        public void SetInfo(SysWeekActivityVo vo, byte index, SysWeekActivityVo nextVo)
        {
            if (dt == DateTime.MinValue)
            {
                dt = global::com.game.utils.TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
                day = dt.DayOfWeek;
                time = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
            }
            bool timeEqual = false;
            // A row is current when its start has passed and no later, different start time has
            // also passed. Rows sharing one start time are therefore highlighted together.
            if (time >= vo.time)
            {
                if (nextVo == null || nextVo.time > time)
                {
                    timeEqual = true;
                }

            }

            // Cell 0 shows the formatted time and cells 1 to 7 show Monday to Sunday, so the row
            // object needs at least 8 children.
            string[] strArr = new string[]{global::com.game.utils.TimeUtil.GetTimeDdHhmm((int)vo.time),
                vo.monday, vo.tuesday, vo.wednesday, vo.thursday, vo.friday, vo.saturday, vo.sunday};
            // The first entry only pads the time column; the i != 0 check keeps that column from
            // matching today.
            DayOfWeek[] days = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
            for (int i = 0; i < strArr.Length; ++i)
            {
                list[i].SetInfo(strArr[i], index, (i != 0 && days[i] == day), timeEqual);
            }
        }
        public void SetActive(bool value) {
            if (go != null) {
                go.SetActive(value);
            }
        }
    }
}
