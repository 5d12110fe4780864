/*
 * Shows a paged, tabbed flower log. Choosing one of four tabs resets the scroll, clears
 * FlowerMode's cached log, and sets page 1 and the log type from the tab's name. It then requests
 * the first page through FlowerControl. When FlowerMode raises update code 11, the view rebuilds
 * its rows from the accumulated log for the current type and closes the waiting view it opened.
 * Dragging near the bottom requests the next page, which FlowerMode appends to the same list.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.TopList;
using Assets.Scripts.com.game.module.Flower;

namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogView : BaseView<FlowerLogView>
    {
        public override string url
        {
            get
            {
                return "UI/Flower/FlowerLogView.assetbundle";
            }
        }

        public override ViewType viewType { get { return ViewType.CityView; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool isDestroy { get { return true; } }

        private UIGrid grid;
        private UILabel flowerNum;

        private UIScrollView flowerScrollview;
        private UIPanel scrollPanel;

        private GameObject noneOgj;
        /// <summary>
        /// This row pool only grows. Rows beyond the current entry count are hidden rather than
        /// destroyed.
        /// </summary>
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();

        private static UIWidgetContainer.VoidDelegate vd;
        private static UIWidgetContainer.VoidDelegate ve;

        /// <summary>
        /// Holds the number of entries in the last list shown. CheckRequest uses it to find the
        /// bottom, and 0 stops any paging.
        /// </summary>
        private int targetCount;
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;
        private Vector2 pos = Vector2.zero;
        private Vector3 ScrollPos = Vector3.zero;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };

            this.FindInChild<UIWidgetContainer>("top/rank_ml").onClick = delegate(GameObject go)
            {
                Singleton<TopListView>.Instance.OpenView(5, false);
            };

            this.FindInChild<UIWidgetContainer>("top/rank_week").onClick = (go) =>
            {
                Singleton<TopListView>.Instance.OpenWeekRank();
            };

            this.flowerNum = this.FindInChild<UILabel>("top/my_num");

            // The first grid child becomes the template for every FlowerLogItem. It must be set
            // here, before UpdateFlowerItem constructs any row.
            FlowerLogItem.templateGo = this.FindChild("list/grid/0");
            FlowerLogItem.templateGo.SetActive(false);

            this.grid = this.FindInChild<UIGrid>("list/grid");

            flowerScrollview = FindInChild<UIScrollView>("list");
            scrollPanel = flowerScrollview.GetComponent<UIPanel>();
            flowerScrollview.onDragFinished = CheckRequest;

            // The starting clip offset and position are saved so FlowerTabChange can scroll back
            // to the top.
            Initpos = scrollPanel.clipOffset;
            InitScrollPos = flowerScrollview.gameObject.transform.position;
            this.noneOgj = FindChild("none");

            // Tabs are children named "1" to "4". FlowerTabChange parses these names as the log
            // type.
            for (int i = 1; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("tab/" + i);
                toggle.onStateChange += FlowerTabChange;
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateFlowerNum();
            // The waiting view stays open until DataUpdated receives code 11.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }

        private void CheckRequest()
        {
            if (targetCount == 0) return;

            // The threshold is -50 - 70*(targetCount - 4) + 30. For example, 10 entries give -440,
            // so a page is requested once clipOffset.y reaches -440 or lower and pages remain.
            if (scrollPanel.clipOffset.y <= -50 - 70 * (targetCount - 4) + 30 && Singleton<FlowerMode>.Instance.page < Singleton<FlowerMode>.Instance.totalPage)
            {
                // The pre-increment stores the next page in FlowerMode before the request, so the
                // request asks for that page.
                Singleton<FlowerControl>.Instance.request11(Singleton<FlowerMode>.Instance.logType, ++Singleton<FlowerMode>.Instance.page);
            }
        }

        public void UpdateFlowerItem()
        {
            int count = listFlowerItem.Count;
            var listFlowerLog = Singleton<FlowerMode>.Instance.GetFlowerLogList();
            targetCount = listFlowerLog.Count;

            // Creates only the missing rows. For example, 5 pooled rows and 12 entries add 7,
            // while 12 rows and 5 entries add none.
            for (int i = 0; i < targetCount - count; i++)
            {
                FlowerLogItem flowerItem = new FlowerLogItem();
                flowerItem.gameObject.transform.parent = grid.transform;
                flowerItem.gameObject.transform.localScale = Vector3.one;
                flowerItem.gameObject.transform.localPosition = Vector3.zero;

                listFlowerItem.Add(flowerItem);
            }

            for (int i = 0; i < listFlowerItem.Count; i++)
            {
                if (i < targetCount)
                {
                    listFlowerItem[i].gameObject.SetActive(true);
                    listFlowerItem[i].SetItemInfo(listFlowerLog[i]);
                }
                else
                {
                    listFlowerItem[i].gameObject.SetActive(false);
                    listFlowerItem[i].SetItemInfo(null);
                }
            }

            this.noneOgj.SetActive(targetCount == 0);
            // The template lives inside the grid, so it is kept inactive here as well.
            FlowerLogItem.templateGo.SetActive(false);

            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 11 means FlowerMode has merged a new log page.
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_11)
            {
                UpdateFlowerItem();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            }

            // Code 2 refreshes the count label.
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_2)
            {
                updateFlowerNum();
            }
        }

        private void FlowerTabChange(bool state)
        {
            // Toggles also fire when a tab turns off. Only the tab being turned on resets and
            // requests.
            if (state)
            {
                scrollPanel.clipOffset = Initpos;
                flowerScrollview.transform.position = new Vector3(InitScrollPos.x, InitScrollPos.y, flowerScrollview.transform.position.z);
                flowerScrollview.ResetPosition();

                // Clearing the cache makes the first page of the new tab replace the old entries
                // instead of being appended to them.
                Singleton<FlowerMode>.Instance.ClearDictFlowerLog();
                Singleton<FlowerMode>.Instance.page = 1;

                string tabStr = UIToggle.current.name;

                Singleton<FlowerMode>.Instance.logType = byte.Parse(tabStr);

                // Tabs 1 to 3 request their own type. Any other parsed name, including 4, requests
                // type 4.
                switch (int.Parse(tabStr))
                {
                    case 1: Singleton<FlowerControl>.Instance.request11(1, 1); break;
                    case 2: Singleton<FlowerControl>.Instance.request11(2, 1); break;
                    case 3: Singleton<FlowerControl>.Instance.request11(3, 1); break;
                    default: Singleton<FlowerControl>.Instance.request11(4, 1); break;
                }
            }
        }

        private void updateFlowerNum()
        {
            flowerNum.text = Singleton<FlowerMode>.Instance.MyFlowerCount.ToString();
        }
    }
}
