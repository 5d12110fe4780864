/*
 * Runs the main tower screen. Init binds the widgets, collects the floor markers under Items/Grid
 * sorted left to right and wires their clicks, then UpdateTowerStatus maps the current stage's
 * floors onto those markers and centres the strip on the current floor. All state is read from the
 * ClimbTowerMode singleton, and UpdateTowerStatus runs again whenever that mode raises
 * UPDATE_RESET_TIMES, which happens each time a tower status reply is applied. Markers call back
 * through UpdateCurLayer to refresh the floor name and level labels, and Destroy disposes every
 * marker's monster model.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMainView : BaseView<ClimbTowerMainView>
    {
        private const float delta = 50;

        private char[] layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };
        private const float gapLX = -1734.0f;
        private const float gapMX = -902.5f;
        private const float gapRX = -32.0f;
        private Button btnClose;
        private Button btnExchange;
        private Button btnRestart;
        private Button btnMopup;
        private Button btnReward;
        private UIScrollView scrContent;
        private UILabel txtRule;

        private UILabel labCurLayer;
        private UILabel labLvl;
        private UILabel labRemainCnt;
        private UILabel labCurHp;
        private UISlider hpBar;

        private ClimbTowerCenterOnChild climbTowerCenter;
        private List<ClimbTowerItem> itemList;

        private int moveCount = 0;
        private float targetPosX;

        private bool isInit;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// isInit stays false through the first UpdateTowerStatus, so the initial pass never calls
        /// OpenItem and passes true as CenterOn's second argument.
        /// </summary>
        public void Init()
        {
            isInit = false;
            itemList = new List<ClimbTowerItem>();
            btnClose = FindInChild<Button>("btn_close");
            btnExchange = FindInChild<Button>("btn_dhjl");
            btnRestart = FindInChild<Button>("btn_cxks");
            btnMopup = FindInChild<Button>("btn_yjsd");
            btnReward = FindInChild<Button>("btn_ljjl");

            scrContent = FindInChild<UIScrollView>("Items");
            labCurLayer = FindInChild<UILabel>("curLayer/label");
            labLvl = FindInChild<UILabel>("curLayer/lvl");
            labRemainCnt = FindInChild<UILabel>("remain");
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");
            txtRule = FindInChild<UILabel>("rule");
            NGUITools.FindInChild<UIWidgetContainer>(txtRule.gameObject, string.Empty).onClick = go =>
                    com.game.Public.Rules.RulesView.instance.ShowWindow(Assets.Scripts.com.game.consts.UIGuideConst.UI_GUIDE_CLIMB_TOWER, null);
            // The marker container gets a ClimbTowerCenterOnChild if it has none; its direct
            // children are the floor markers.
            climbTowerCenter = FindChild("Items/Grid").AddMissingComponent<ClimbTowerCenterOnChild>();

            InitItemList();
            btnClose.onClick = CloseOnClick;
            btnRestart.onClick = RestartOnClick;
            btnMopup.onClick = RestartOnPup;
            btnReward.onClick = ShowReward;
            btnExchange.onClick = ExchangeOnClick;

            UpdateTowerStatus();
            isInit = true;
        }

        private void InitItemList()
        {
            // Each child becomes a marker with a Button, the challenge click handler and the layer
            // callback.
            for (int i = 0; i < climbTowerCenter.transform.childCount; i++)
            {
                ClimbTowerItem cti = climbTowerCenter.transform.GetChild(i).gameObject.AddMissingComponent<ClimbTowerItem>();
                Button btn = cti.gameObject.AddMissingComponent<Button>();
                btn.onClick = ChallengeOnClick;
                cti.onLayer = UpdateCurLayer;
                itemList.Add(cti);
            }
            // Sorting by local x makes list index follow screen order from left to right, which is
            // the order UpdateTowerStatus assigns floors in.
            itemList.Sort(SortItem);
        }

        private void UpdateCurLayer(SysThroughVo tv)
        {
            labCurLayer.text = Singleton<ClimbTowerMode>.Instance.GetFullName(tv);
            // map_id goes through ToString and uint.Parse to reach the map table's key type.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(uint.Parse(tv.map_id.ToString()));
            labLvl.text = LanguageManager.GetWord("ClimbTowerMainView_900") + mapVo.lvl;
        }

        private int SortItem(ClimbTowerItem a, ClimbTowerItem b)
        {
            return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x);
        }

        private void CloseOnClick(UnityEngine.GameObject go)
        {
            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
        }

        private void RestartOnPup(UnityEngine.GameObject go)
        {
            Singleton<ClimbTowerMode>.Instance.Mopup();
        }


        private void RestartOnClick(UnityEngine.GameObject go)
        {
            // Both branches open an OK/Cancel confirm whose OK calls ResetTower; a positive Price
            // puts the cost into the text, otherwise the free-reset wording is used.
            if (Singleton<ClimbTowerMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_100") +
                                                    Singleton<ClimbTowerMode>.Instance.Price +
                                                    LanguageManager.GetWord("ClimbTowerMainView_200"),
                                                    "OK_CANCEL",
                    Singleton<ClimbTowerMode>.Instance.ResetTower, LanguageManager.GetWord("ClimbTowerMainView_300"),
                    null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_400"),
                                                    "OK_CANCEL",
                    Singleton<ClimbTowerMode>.Instance.ResetTower, LanguageManager.GetWord("ClimbTowerMainView_500"),
                    null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        private void ChallengeOnClick(UnityEngine.GameObject obj)
        {
            ClimbTowerItem cti = obj.GetComponent<ClimbTowerItem>();
            // Only the marker that Set flagged as the fight map opens the info view; clicks on
            // other floors do nothing.
            if (cti.IsFightMap)
            {
                Singleton<ClimbTowerInfoView>.Instance.ShowItem(cti);
            }
        }

        private void ShowReward(UnityEngine.GameObject go)
        {
            Singleton<ClimbTowerRewardView>.Instance.OpenView();
        }

        private void ExchangeOnClick(UnityEngine.GameObject go)
        {
            Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Conversion, com.game.consts.StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= UpdateHandle;
        }

        private void UpdateHandle(object sender, int type)
        {
            // Only reset-times updates refresh the screen; spirit-soul updates are ignored here.
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_RESET_TIMES == type)
            {
                UpdateTowerStatus();
            }
        }

        private int GetStageFromMapId(uint mapId)
        {
            // Falls back to stage 1 when the map id has no tower row.
            int stage = 1;
            SysThroughVo stv = BaseDataMgr.instance.GetTower(mapId);
            if (stv != null)
            {
                stage = stv.stage;
            }
            return stage;
        }

        private int GetStageMapId(int stage)
        {
            // Returns the id of the first row in table order with the given stage, or 0 when no
            // row matches.
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach (SysThroughVo val in towerList)
            {
                if (val.stage == stage)
                {
                    return val.id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Stores in ClimbTowerMode the spirit and soul points of the stage before the one
        /// containing startMapId: for stage 3 it sums the stage 2 rows, stopping early only if a
        /// stage 2 row has the id startMapId. Stage 1 leaves both totals at zero. The reward view
        /// displays these totals.
        /// </summary>
        private void CountSpirit(int startMapId)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            uint spirit = 0;
            uint soul = 0;
            int stage = GetStageFromMapId((uint)startMapId);
            if (stage > 1)
            {
                foreach (SysThroughVo val in towerList)
                {
                    if (val.stage != (stage - 1))
                    {
                        continue;
                    }
                    if (val.id == startMapId)
                    {
                        break;
                    }
                    spirit += (uint)val.spirit_point;
                    soul += (uint)val.soul_point;
                }
            }
            Singleton<ClimbTowerMode>.Instance.SpiritPoint = spirit;
            Singleton<ClimbTowerMode>.Instance.SpiritSoul = soul;
        }

        public override void Destroy()
        {
            base.Destroy();
            // Disposes each marker's monster model; the marker objects themselves remain.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
        }

        private void UpdateTowerStatus()
        {
            // Gains recorded by ClimbTowerMode on a floor change are shown once and then cleared,
            // so a later refresh does not repeat the message.
            if (Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_600") + Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
            }
            if (Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_700") + Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;
            }

            // Restart is offered when MaxId is 0 or the last cleared map has reached MaxId;
            // otherwise the sweep button takes its place.
            if (Singleton<ClimbTowerMode>.Instance.MaxId == 0 || Singleton<ClimbTowerMode>.Instance.LastMapId >= Singleton<ClimbTowerMode>.Instance.MaxId)
            {
                btnRestart.SetActive(true);
                btnMopup.SetActive(false);
            }
            else
            {
                btnRestart.SetActive(false);
                btnMopup.SetActive(true);
            }
            // Nothing below runs while MapId is 0, so markers, labels and HP keep their previous
            // values.
            if (Singleton<ClimbTowerMode>.Instance.MapId == 0)
            {
                return;
            }
            int stage = GetStageFromMapId(Singleton<ClimbTowerMode>.Instance.MapId);
            // startId begins at the stage's first floor and follows each row's next link, so
            // marker i shows the i-th floor of that chain; GetTower must return a row for every
            // marker.
            int startId = GetStageMapId(stage);

            CountSpirit(startId);

            Singleton<ClimbTowerMode>.Instance.CurStage = stage;
            bool cant = true;
            guideButton = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                ClimbTowerItem cti = itemList[i];
                // Each marker is reset before reassignment, so markers holding floors of a
                // following stage, which skip Set, stay dark and not open.
                cti.Init();
                SysThroughVo tv = BaseDataMgr.instance.GetTower((uint)startId);
                startId = (int)tv.next;
                // After the first pass, when the screen was opened with isUpdate set, the current
                // floor goes to OpenItem instead of Set; otherwise rows of this stage go through
                // Set and the current floor's marker is centred.
                if (isInit && tv.id == Singleton<ClimbTowerMode>.Instance.MapId && Singleton<ClimbTowerMode>.Instance.isUpdate)
                {
                    cant = false;
                    climbTowerCenter.OpenItem(cti, i, tv);
                    guideButton = cti.GetComponent<Button>();
                }
                else
                {
                    if (tv.stage == stage)
                    {
                        cti.Set(tv);
                    }
                    if (tv.id == Singleton<ClimbTowerMode>.Instance.MapId)
                    {
                        cant = false;
                        climbTowerCenter.CenterOn(cti.transform, !isInit);
                        guideButton = cti.GetComponent<Button>();
                    }
                }
            }
            // If no marker holds the current map, the strip centres on the last marker and that
            // marker's button becomes guideButton.
            if (cant)
            {
                climbTowerCenter.CenterOn(itemList[itemList.Count - 1].transform, !isInit);
                guideButton = itemList[itemList.Count - 1].gameObject.GetComponent<Button>();
            }

            labRemainCnt.text = LanguageManager.GetWord("ClimbTowerMainView_800") + Singleton<ClimbTowerMode>.Instance.ResetTimes;
            // HP shows tower HP over the character's HP; 300 of 1200 fills the bar to 0.25.
            labCurHp.text = Singleton<ClimbTowerMode>.Instance.Hp + "/" + MeVo.instance.Hp;
            hpBar.value = (float)Singleton<ClimbTowerMode>.Instance.Hp / (float)MeVo.instance.Hp;
            // A pending updateCallback runs once, is cleared, and the practice view is closed.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
                Singleton<com.game.module.PrimordialSpirit.PracticeMainView>.Instance.CloseView();
            }
        }
    }
}
