/*
 * Shows a countdown and a pooled list of entries for an activity. Init hides the panel's object
 * and asks StarMazeControl for data. When the mode raises code 1002 with a
 * StarMazeActivityInfoMsg_74_8, each entry fills one pooled StarMazeItem and the end time is
 * worked out from remainTime. Update then redraws the countdown about once a second while the view
 * is open.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.StarMaze
{
    class StarMazeActivityView:BaseView<StarMazeActivityView>
    {
        private UILabel lab_countDown;
        private ItemAsynCreater itemList;

        public override string url
        {
            get { return "UI/StarMazeActivity/StarMazeActivityView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 158; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o) { this.CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
            {
                Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            lab_countDown = FindInChild<UILabel>("lab_countDown");
            itemList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("panel/grid/item");
            // Hidden right after setup; this file never shows it again.
            gameObject.SetActive(false);
            Singleton<StarMazeControl>.Instance.GetMazeInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }
        
        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1002)
            {
                StarMazeActivityInfoMsg_74_8 mainData = (StarMazeActivityInfoMsg_74_8)param;
                List<PStarMazeInfo> list = mainData.list;

                for (int i = 0; i < list.Count; i++)
                {
                    PStarMazeInfo info = list[i];
                    StarMazeItem item = itemList.GetPoolItem<StarMazeItem>(i);
                    item.setInfo(info, i);
                }
                
                // The remaining seconds become an absolute realtime deadline: remainTime 3600
                // received at 100 s gives 3700.
                actTimes = Time.realtimeSinceStartup + mainData.remainTime;

                lab_countDown.text = GetDownCountStr();

                itemList.Reposition();
            }
        }

        float actTimes = 0;
        /// <summary>
        /// Starting at -1 means the first Update after opening redraws at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        public override void Update()
        {
            if (IsOpened == false) return;
            if (Time.realtimeSinceStartup > lastUpdateDownCountTime)
            {
                if (lab_countDown != null)
                {
                    lab_countDown.text = GetDownCountStr();
                    lastUpdateDownCountTime = Time.realtimeSinceStartup + 1;
                }
            }
        }

        public string GetDownCountStr()
        {
            // Seconds left are truncated to an int; at zero or below the label becomes empty
            // instead of showing a time.
            int pressTime = (int)(actTimes - Time.realtimeSinceStartup);
            if (pressTime <= 0) return string.Empty;
            return TimeUtil.GetTimeHhmmss2(pressTime);
        }
    }
}
