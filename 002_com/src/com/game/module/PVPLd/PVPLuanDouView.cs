/*
 * Drives the free-for-all lobby screen: a paged ranking list, the player's own rank row, a
 * two-segment score bar with milestone rewards beneath it, and a once-per-second countdown that
 * enables the fight button. Init wires the widgets and builds the reward items from config once;
 * opening the view calls RefreshView, which asks the control for the first rank page and the
 * player's own info. Replies come back through DataUpdated as mode events, which rebuild the list
 * or the score bar. Dragging near the end of the list requests further pages, and milestone clicks
 * send every claimable milestone on the clicked bar line at once.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.PVPLd.view;
using com.game.manager;
using com.game.data;
using com.game.module.map;
using com.game.Public.Rules;

namespace com.game.module.PVPLd {
    public class PVPLuanDouView : BaseView<PVPLuanDouView> {
        public override string url { get { return "UI/PVPLuanDou/PVPLDView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        /// <summary>
        /// This id is also passed to RulesView when the rules label is clicked.
        /// </summary>
        public override int panelID { get { return 99; } }
        public override void CloseView() {
            base.CloseView();
        }

        private ItemAsynCreater rankList;
        private ItemAsynCreater rewardList;
        private PVPLuanDouRankItem MyRankItem;
        private Button btn_rankReward;
        private Button btn_startFight;
        private Button btn_log;
        private UIProgressBar bar_count;
        private UIProgressBar bar_count2;
        private UILabel bar_lab_num;
        private UILabel bar_lab_num2;
        private GameObject RankNone;

        private UILabel lab_time;

        private UIScrollView scrollView;
        private UIPanel rankPanel;

        protected override void Init() {
            FindInChild<Button>("btn_close").onClick = e => {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("lab_guize").onClick = (go) => {
                RulesView.instance.ShowWindow(panelID, null);
            };
            btn_rankReward = FindInChild<Button>("btn_rankReward");
            btn_startFight = FindInChild<Button>("btn_startFight");
            btn_log = FindInChild<Button>("btn_log");
            bar_count = FindInChild<UIProgressBar>("bar_count");
            bar_lab_num = FindInChild<UILabel>("bar_count/lab_num");
            // Both score labels start hidden; UpdateSelfInfo shows only the one on the bar that
            // currently holds the score.
            NGUITools.SetActive(bar_lab_num, false);
            bar_count2 = FindInChild<UIProgressBar>("bar_count2");
            bar_lab_num2 = FindInChild<UILabel>("bar_count2/lab_num");
            NGUITools.SetActive(bar_lab_num2, false);
            // The rank and reward grids clone a hidden template child, so each template is
            // deactivated here and the item list holds only real entries.
            rankList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/rankGrid"));
            rankList.parent = rankList.gameObject;
            rankList.itemTemplete = FindChild("panel/rankGrid/rankItem");
            rankList.itemTemplete.SetActive(false);
            rankPanel = FindInChild<UIPanel>("panel");
            scrollView = FindInChild<UIScrollView>("panel");
            // Asks for the next page only when pages remain and the panel has been dragged far
            // enough toward the bottom. Example: 20 loaded ranks and a cell height of 60 give
            // -(20-6)*60 = -840, so clipOffset.y must reach -967 or below.
            scrollView.onDragFinished = delegate {
                if (Singleton<PVPLuanDouMode>.Instance.RankCurrPage < Singleton<PVPLuanDouMode>.Instance.RankPageMax) {
                    if (rankPanel.clipOffset.y + 127 <= -(Singleton<PVPLuanDouMode>.Instance.rankList.Count - 6) * rankList.grid.cellHeight) {
                        Singleton<PVPLuanDouControl>.Instance.RequestRankList();
                    }
                }
            };
            MyRankItem = NGUITools.AddMissingComponent<PVPLuanDouRankItem>(FindChild("MyRankItem"));
            rewardList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("rewardGrid"));
            rewardList.parent = rewardList.gameObject;
            rewardList.itemTemplete = FindChild("rewardGrid/reward");
            rewardList.itemTemplete.SetActive(false);
            RankNone = FindChild("RankNone");
            btn_rankReward.onClick = OnOpenRankReward;
            btn_startFight.onClick = OnStartFight;
            btn_log.onClick=OnOpenLogView;
            lab_time = FindInChild<UILabel>("lab_time");
            // Reward items are built once per Init from the config table; UpdateSelfInfo later
            // only changes their status.
            InitRewardList();
        }

        protected override void HandleAfterOpenView() {
            RefreshView();
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler, or a closed view keeps receiving both modes'
        /// events.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<PVPLuanDouMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler() {
            Singleton<PVPLuanDouMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// PVPLuanDouMode events 1000 and 1002 rebuild the rank list and the self info. Any other
        /// sender is treated as the map mode, whose code 40010 refreshes everything, but only when
        /// the current map is not a LuanDou map.
        /// </summary>
        public override void DataUpdated(object sender, int code) {
            if (Singleton<PVPLuanDouMode>.Instance == sender) {
                switch (code) {
                    case 1000:
                        UpdateRankList();
                        break;
                    case 1002:
                        UpdateSelfInfo();
                        break;
                }
            } else {
                if (code == 40010) {
                    if (!AppMap.Instance.mapParser.IsLuanDou) {
                        RefreshView();
                    }
                }
           }
        }

        void RefreshView() {
            // Resets the page counter before requesting, so the drag handler's paging check starts
            // over from the first page.
            Singleton<PVPLuanDouMode>.Instance.RankCurrPage = 0;
            Singleton<PVPLuanDouControl>.Instance.RequestRankList();
            Singleton<PVPLuanDouControl>.Instance.RequestSelfInfo();
        }

        private void InitRewardList() {
            List<SysLuandouGoalRewardVo> vos = BaseDataMgr.instance.GetDataListByType<SysLuandouGoalRewardVo>();
            for (int i = 0; i < vos.Count; i++) {
                PVPLuanDouRewardItem item = rewardList.Add<PVPLuanDouRewardItem>();
                item.SetInfo(vos[i]);
                item.OnRewardGetHander = OnRewardGetHandler;
            }
            rewardList.Reposition();
        }

        /// <summary>
        /// Claims every currently claimable milestone on the clicked item's line, not just the
        /// clicked one. The lists are filled by UpdateSelfInfo, so they are empty until self info
        /// has arrived.
        /// </summary>
        private void OnRewardGetHandler(int id) {
            if (RewardLine1.IndexOf((ushort)id) != -1) {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine1);
            } else {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine2);
            }
        }

        List<ushort> RewardLine1 = new List<ushort>();
        List<ushort> RewardLine2 = new List<ushort>();

        /// <summary>
        /// Starts at -1 so the first Update passes the one-second throttle at once.
        /// </summary>
        private float lastTimeUpdate = -1;
        public override void Update() {
            if (Time.time - lastTimeUpdate >= 1) {
                lastTimeUpdate = Time.time;
                if (Singleton<PVPLuanDouMode>.Instance.IsActivityTime) {
                    lab_time.text = LanguageManager.GetWord("PVPLuanDouView_100") + Singleton<PVPLuanDouMode>.Instance.GetActTimeRemaining();
                    btn_startFight.isEnabled = true;
                } else {
                    lab_time.text = LanguageManager.GetWord("PVPLuanDouView_200");
                    btn_startFight.isEnabled = false;
                }
            }
        }

        private void UpdateSelfInfo() {
            PCustomDataType.PPvpLdRank selfInfo = Singleton<PVPLuanDouMode>.Instance.GetSelfRankInfo();
            MyRankItem.SetInfo(selfInfo);
            float ToValue = 0;
            RewardLine1.Clear();
            RewardLine2.Clear();
            // Example with 6 rewards: line1Count is 3, so line1 holds ids 0..2 and line2 holds ids
            // 3..5, each array having one spare last slot.
            int line1Count = rewardList.itemList.Count / 2;
            int[] line1 = new int[line1Count + 1];
            int[] line2 = new int[line1Count + 1];
            for (int i = 0; i < rewardList.itemList.Count; i++){
                PVPLuanDouRewardItem item = rewardList.itemList[i].GetComponent<PVPLuanDouRewardItem>();
                // A milestone id acts as its score threshold. Ids already in rewardState are
                // hadGet; otherwise score 350 marks ids 100 and 300 as Get and id 500 as
                // canNotGet.
                if (Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.IndexOf((ushort)item.vo.id) != -1) {
                    item.status = StatusReward.hadGet;
                } else {
                    if (selfInfo.score >= item.vo.id) {
                        item.status = StatusReward.Get;
                    } else {
                        item.status = StatusReward.canNotGet;
                    }
                }
				if(item.vo.id>ToValue){
					ToValue=item.vo.id;
				}
                if (i < line1Count) {
                    line1[i] = item.vo.id;
                    if (item.status == StatusReward.Get) {
                        RewardLine1.Add((ushort)item.vo.id);
                    }
                } else {
                    line2[i - line1Count] = item.vo.id;
                    if (item.status == StatusReward.Get) {
                        RewardLine2.Add((ushort)item.vo.id);
                    }
                }
            }

            line1[line1.Length - 1] = line2[0];
            line2[line2.Length - 1] = 2800;

            bar_lab_num.text = selfInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num, false);
            bar_lab_num2.text = selfInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num2, false);

            float FirstValue = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(line1, (int)selfInfo.score, 0);
			if(FirstValue<1){
				bar_count.value=FirstValue;
				bar_count2.value=0;
				NGUITools.SetActive(bar_lab_num,true);
			}else{
				float SecondValue = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(line2, (int)selfInfo.score, line1[line1.Length-1]);
				bar_count.value=1;
				bar_count2.value= SecondValue;
				NGUITools.SetActive(bar_lab_num2,true);
            }
        }

        /// <summary>
        /// Reuses existing rank rows, hiding them all first and reactivating one per entry, and
        /// adds rows only when the list outgrows them. Rows left from a longer earlier list stay
        /// hidden.
        /// </summary>
        private void UpdateRankList() {
            List<PCustomDataType.PPvpLdRank> ranks = Singleton<PVPLuanDouMode>.Instance.rankList;
            RankNone.SetActive(ranks.Count == 0);
            foreach (GameObject go in rankList.itemList) {
                go.SetActive(false);
            }
            for (int i = 0; i < ranks.Count; i++) {
                PVPLuanDouRankItem item = null;
                if (rankList.itemList.Count > i) {
                    item = rankList.itemList[i].GetComponent<PVPLuanDouRankItem>();
                    item.gameObject.SetActive(true);
                } else {
                    item = rankList.Add<PVPLuanDouRankItem>();
                }
                // Zero-pads indices 0 to 9 so a name sort puts "02" before "10", keeping name
                // order equal to rank order up to 99.
                item.name = i < 10 ? "0" + i : i.ToString();
                item.SetInfo(ranks[i]);
            }
            rankList.Reposition();
        }
		private void OnOpenRankReward(GameObject go){
			Singleton<PVPLuanDouRankRewardView>.Instance.OpenView();
		}
        private void OnStartFight(GameObject go) {
            Singleton<PVPLuanDouControl>.Instance.StartMatchTos();
        }

        /// <summary>
        /// Requests today's log and shows the delayed waiting view anchored on the log button; this
        /// view does not open the log itself.
        /// </summary>
        private void OnOpenLogView(GameObject go) {
            Singleton<PVPLuanDouControl>.Instance.RequestTodayLog();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btn_log);
        }
    }
}
