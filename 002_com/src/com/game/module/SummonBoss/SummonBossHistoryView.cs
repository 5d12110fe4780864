/*
 * Shows the summon log for one boss type as a scrolling list of text rows, with a "none" marker
 * when the log is empty. OpenView stores the boss type. On open, the view requests that type's log
 * from SummonBossMode and draws the cached copy. A `dataUpdated` event with the summon-log code
 * redraws it.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using PCustomDataType;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossHistoryView : BaseView<SummonBossHistoryView>
    {
        private UIGrid gridRank;
        private GameObject rankItem;
        private List<GameObject> rankObjs;
        private GameObject noneObj;
        private Button btnClose;
        /// <summary>
        /// Boss type passed to OpenView and used for both the log request and the log lookup.
        /// </summary>
        private byte bossType;

        public override string url
        {
            get
            {
                return "UI/SummonBoss/SummonBossHistoryView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Caches the template row as the first pooled row (hidden until data arrives), makes each
        /// grid reposition reset the scroll view, and hides the "none" marker.
        /// </summary>
        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate (GameObject obj)
            {
                CloseView();
            };

            gridRank = NGUITools.FindInChild<UIGrid>(gameObject, "ScrolView/grid");
            rankItem = NGUITools.FindChild(gameObject, "ScrolView/grid/item");
            rankItem.SetActive(false);
            rankObjs = new List<GameObject>();
            rankObjs.Add(rankItem);
            UIScrollView scrollView = FindInChild<UIScrollView>("ScrolView");
            gridRank.onReposition += scrollView.ResetPosition;

            noneObj = FindChild("none");
            noneObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<SummonBossMode>.Instance.RequestSummonLog(bossType);
            UpdateRank();
        }

        protected override void HandleBeforeCloseView()
        {
          
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SummonBossMode>.Instance.dataUpdated += UpdateRankHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SummonBossMode>.Instance.dataUpdated -= UpdateRankHandler;
        }

        private void UpdateRankHandler(object sender, int code)
        {
            if (code == Singleton<SummonBossMode>.Instance.UPDATE_BOSS_SUMMON_LOG)
            {
                UpdateRank();
            }
        }

        /// <summary>
        /// A null log leaves the rows as they were. An empty log shows the "none" marker. Otherwise
        /// it adds only the missing copies of the template, fills one row per entry in order, and
        /// hides surplus rows.
        /// </summary>
        private void UpdateRank()
        {
            List<string> hurtRankList = Singleton<SummonBossMode>.Instance.GetBossLog(bossType);
            if (hurtRankList == null)
            {
                return;
            }
            int rankNum = rankObjs.Count;
            int hurtNum = hurtRankList.Count;
            noneObj.SetActive(hurtNum == 0);
            for (int i = 0; i < hurtNum - rankNum; i++)
            {
                GameObject go = Instantiate(rankItem) as GameObject;
                go.name = rankItem.gameObject.name;
                go.transform.parent = rankItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                rankObjs.Add(go);
            }
            for (int i = 0; i < rankObjs.Count; i++)
            {
                if (i < hurtNum)
                {
                    rankObjs[i].SetActive(true);
                    NGUITools.FindInChild<UILabel>(rankObjs[i], "content").text =  hurtRankList[i];
                }
                else
                {
                    rankObjs[i].SetActive(false);
                }
            }
            gridRank.Reposition();
        }

       
        /// <summary>
        /// Stores the type before opening, because HandleAfterOpenView and UpdateRank read it from
        /// the field.
        /// </summary>
        public void OpenView(byte bossType)
        {
            this.bossType = bossType;
            base.OpenView();
        }
    }
}
