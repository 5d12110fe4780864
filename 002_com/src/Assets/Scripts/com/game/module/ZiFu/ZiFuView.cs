/*
 * Drives the refining screen from ZiFuMode.zifuInfo. Init builds one ItemContainer per slot,
 * common slots plus gem slots, and keeps them in holeGoList in grid order. Opening the view asks
 * ZiFuControl for data. ZiFuMode's dataUpdated event then redraws the whole screen for code 1, or
 * only the countdown for code 2. The two left buttons change meaning with the run state: start
 * either begins a run or edits the defense lineup, and refresh either rerolls rewards, finishes
 * early for gems or collects. Every action is sent through ZiFuControl, and the screen only
 * changes once the mode reports new data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Trump;
using Proto;
using PCustomDataType;


namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuView : BaseView<ZiFuView>
    {
        /// <summary>
        /// Gem figure beside the refresh button. It is hidden in the finished state and shown again
        /// on every full redraw.
        /// </summary>
        private UILabel txtDiam;
        private UILabel txtHoleNum;
        private UILabel txtItemCount;
        private UIGrid grid;
        private GameObject gridItemTemplate;

        private GameObject refreshGo;
        private Button btnStart;
        private Button btnRefresh;
        private Button btnRecord;
        private Button btnRob;
        private Button btn_buyNum;

        private UILabel txtLv;
        private UILabel txtExp;
        private UILabel txtLeftCount;
        private UILabel txtTime;
        private UISlider expSlider;
        private UISlider timeSlider;
        private ItemContainer expIC;
        private ItemContainer goldIC;
        /// <summary>
        /// Shown or hidden every frame by Update, from ZiFuMode.showDefenseTips.
        /// </summary>
        private GameObject defenseTipsGo;

        /// <summary>
        /// Slot containers in grid order, filled once in Init. updateGrid pairs index i here with
        /// posList[i], so the length of this list caps how many slots can be drawn.
        /// </summary>
        private List<ItemContainer> holeGoList = new List<ItemContainer>();

        public ZiFuView()
        {

        }

        public override string url
        {
            get { return "UI/ZiFu/ZiFuView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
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
            // The same id is passed to RulesView in Init when the rule widget is clicked.
            get { return 108; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go1) { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject go2)
            {
                RulesView.instance.ShowWindow(108, null);
            };

            btnRecord = FindInChild<Button>("right/record");
            defenseTipsGo = FindChild("right/record/tips");
            defenseTipsGo.SetActive(false);
            btnRob = FindInChild<Button>("right/btn_rob");
            txtLeftCount = FindInChild<UILabel>("right/desc/txt");
            txtTime = FindInChild<UILabel>("right/slider/time");
            timeSlider = FindInChild<UISlider>("right/slider");
            btn_buyNum = FindInChild<Button>("btn_buyNum");



            refreshGo = FindChild("left/refresh");
            txtLv = FindInChild<UILabel>("left/name");
            expSlider = FindInChild<UISlider>("left/slider");
            txtExp = FindInChild<UILabel>("left/slider/num");
            btnStart = FindInChild<Button>("left/btn_start");
            btnRefresh = FindInChild<Button>("left/refresh/btn_refresh");
            txtDiam = FindInChild<UILabel>("left/refresh/num");
            txtHoleNum = FindInChild<UILabel>("left/holenum");
            txtItemCount = FindInChild<UILabel>("left/title");
            txtItemCount.color = UnityEngine.Color.white;

            grid = FindInChild<UIGrid>("left/Grid");
            gridItemTemplate = FindChild("left/Grid/0");

            // The two base-reward containers keep a fixed item id and show zero until
            // showDanluInfo writes the real reward counts.
            expIC = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/baseAward/exp")).initContainer();
            expIC.setGoods(900023, 0, true);
            expIC.updateGoodsSprite();

            goldIC = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/baseAward/gold")).initContainer();
            goldIC.setGoods(900002, 0, true);
            goldIC.updateGoodsSprite();

            GameObject go;

            // Reuses children already in the grid, including the template named 0, and clones the
            // template for any extra slots. For example, with 4 common slots, 2 gem slots and 3
            // existing children, indexes 3 to 5 are cloned.
            for (int i = 0; i < Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + Singleton<ZiFuMode>.Instance.ZiFuDiamHoleCount ; i++)
            {
                if (i >= grid.transform.childCount)
                {
                    go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    // NGUITools.AddChild resets the scale to one, so the template's scale is
                    // copied back.
                    go.transform.localScale = gridItemTemplate.transform.localScale;
                }
                else
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                // Names are only provisional here, because updateGrid renames every slot on each
                // draw.
                go.name = i.ToString();
                holeGoList.Add(NGUITools.AddMissingComponent<ItemContainer>(go).initContainer());
            }
            // Lays out the cloned children. Without this call they would stay at the grid origin,
            // where AddChild places them.
            grid.Reposition();

            btnStart.onClick = onBtnStartClick;
            btnRefresh.onClick = onBtnRefreshClick;
            btnRecord.onClick = onBtnRecordClick;
            btnRob.onClick = onBtnRobClick;
            btn_buyNum.onClick = onBuyNum;
        }

        /// <summary>
        /// Requests fresh data only when the base open has actually left the view opened.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            if (IsOpened)
            {
                Singleton<ZiFuControl>.Instance.getZifuInfo();
            }
        }

        /// <summary>
        /// Draws from the data the mode already holds, so the screen is filled before any new reply
        /// arrives.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ZiFuControl>.Instance.requestPetGroupData();
            showDanluInfo();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so the handler does not stay attached to the mode
        /// singleton after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Events from other senders and any other code are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_1)
                {
                    showDanluInfo();
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_2)
                {
                    showDanluTime();
                }
            }
        }

        /// <summary>
        /// Polls the flag every frame instead of waiting for an update event, so the tip follows
        /// showDefenseTips as soon as it changes.
        /// </summary>
        public override void Update()
        {
            defenseTipsGo.SetActive(Singleton<ZiFuMode>.Instance.showDefenseTips);
        }

        /// <summary>
        /// Returns when there is no data yet, or when Init has not yet bound the label. In state 1
        /// with no time left, no branch matches, so the previous text and bar value stay.
        /// </summary>
        private void showDanluTime()
        {
            if (Singleton<ZiFuMode>.Instance.zifuInfo == null || txtTime == null)
            {
                return;
            }

            if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 1 && Singleton<ZiFuMode>.Instance.refineLeftTime > 0)
            {
                txtTime.text = String.Format("[FED600]{0}[-]",
                    String.Format(LanguageManager.GetWord("ZiFuView_2000"), TimeUtil.GetTimeHhmmss((int)Singleton<ZiFuMode>.Instance.refineLeftTime)));
                // Fills the bar against 7200. For example, 1800 seconds left gives 1 - 1800/7200 =
                // 0.75.
                timeSlider.value = 1f - (float)Singleton<ZiFuMode>.Instance.refineLeftTime / 7200f;
            }
            else if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 2)
            {
                txtTime.text = String.Format("[FED600]{0}[-]", LanguageManager.GetWord("ZiFuCopyTipsView_100"));
                timeSlider.value = 1f;
            }
            else if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 0)
            {
                txtTime.text = String.Format("[FED600]{0}[-]", LanguageManager.GetWord("ZiFuView_2100"));
                timeSlider.value = 0f;
            }
        }

        /// <summary>
        /// Stops before touching any widget when no growth row exists for the current level.
        /// </summary>
        public void showDanluInfo()
        {
            ZifuInfoMsg_60_1 danluInfo = Singleton<ZiFuMode>.Instance.zifuInfo;
            SysZifuGrowUpVo growUpVo = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(danluInfo.lvl);
            if (growUpVo == null)
            {
                return;
            }
            txtLv.text = String.Format(LanguageManager.GetWord("ZiFuView_1700"), danluInfo.lvl);
            // For example, an exp of 30 against a row needing 120 gives a slider value of 0.25 and
            // the text 30/120.
            expSlider.value = danluInfo.exp * 1.0f / growUpVo.exp;
            txtExp.text = String.Format("{0}/{1}", danluInfo.exp, growUpVo.exp);
            // Filled posList entries are shown against the total slot count.
            txtHoleNum.text = String.Format(LanguageManager.GetWord("ZiFuView_400"), danluInfo.posList.Count,
                Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + Singleton<ZiFuMode>.Instance.ZiFuDiamHoleCount);
            expIC.setItemCount(danluInfo.expReward, true, false);
            goldIC.setItemCount(danluInfo.goldReward, true, false);
            // A reward below the level row's base value is shown in red, otherwise in white.
            expIC.labelNumber.color = danluInfo.expReward < growUpVo.exp_reward ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;
            goldIC.labelNumber.color = danluInfo.goldReward < growUpVo.gold_reward ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;
            // Remaining runs and raids are each computed as max minus used, then joined into one
            // label.
            txtLeftCount.text = String.Format(LanguageManager.GetWord("ZiFuView_1800"),
                danluInfo.refineMax - danluInfo.refineNum)+
                String.Format(LanguageManager.GetWord("ZiFuView_1900"),
                danluInfo.attackMax - danluInfo.attackNum);
            // Re-enabled first because the finished case hides the label. Without this it would
            // stay hidden after a collect.
            NGUITools.SetActive(txtDiam, true);
            // The state picks both button labels and the gem figure: the reroll cost from the
            // message when free, the level row's cost when working, and nothing when finished.
            switch ((ZiFuState)danluInfo.state)
            {
                case ZiFuState.free:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_500");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_2200");
                    txtDiam.text = danluInfo.refreshCost.ToString();
                    break;
                case ZiFuState.working:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2300");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_900");
                    txtDiam.text = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(danluInfo.lvl).cost.ToString();
                    break;
                case ZiFuState.finished:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2400");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_1000");
                    NGUITools.SetActive(txtDiam, false);
                    break;
            }
            showDanluTime();
            // The effect object named 30053 under the refresh button's background is hidden, then
            // shown again only in state 2. It is loaded once and toggled afterwards, so repeated
            // redraws do not stack copies.
            GameObject background = NGUITools.FindChild(btnRefresh.gameObject, "background");
            GameObject effGo = NGUITools.FindChild(background, "30053");
            if (effGo != null)
            {
                effGo.SetActive(false);
            }
            if (danluInfo.state == 2)
            {
                if (effGo == null)
                {
                    loadEffect(background);
                }
                else
                {
                    effGo.SetActive(true);
                }
            }
            updateGrid();
        }

        /// <summary>
        /// Each pass first resets the lock, lock text and collider, so nothing from an earlier draw
        /// remains. Slot i shows posList[i] when that entry exists. Otherwise the slot is empty: a
        /// common slot with its unlock text until the common count is used up, and a clickable gem
        /// lock after that.
        /// </summary>
        private void updateGrid()
        {
            List<PZifuPos> datas = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
            ItemContainer itemContainer;
            PZifuPos data;
            int commonIndex = 0;
            int diamIndex = 0;
            GameObject objLock;
            UILabel labelLockDesc;
            BoxCollider collider;
            int count = 0;

            for (int i = 0; i < holeGoList.Count; i++)
            {
                itemContainer = holeGoList[i];
                objLock = itemContainer.FindChild("lock");
                labelLockDesc = itemContainer.FindInChild<UILabel>("lockdesc");
                objLock.SetActive(false);
                labelLockDesc.text = string.Empty;
                collider = itemContainer.GetComponent<BoxCollider>();
                collider.enabled = false;
                if (i < datas.Count)
                {
                    data = datas[i];
                    // Gem slots take their running gem index as their name, which onDiamUnLockHole
                    // parses. Common slots are all named item.
                    if (data.type == 1)
                    {
                        itemContainer.name = "item";
                        commonIndex++;
                    }
                    else if (data.type == 2)
                    {
                        itemContainer.name = diamIndex.ToString();
                        diamIndex++;
                    }
                    // Only the first entry of data is shown. Its collider is enabled so the item
                    // can be tapped, state 0 entries are counted, and state 1 entries are drawn
                    // from the gray atlas.
                    if (data.data.Count > 0)
                    {
                        uint goodsId = data.data[0].key;
                        uint goodsCount = data.data[0].val;
                        itemContainer.setGoods(goodsId, 0, true);
                        itemContainer.updateGoodsSprite();
                        itemContainer.setItemCount(goodsCount, true, false);
                        collider.enabled = true;
                        if (data.state == 0)
                        {
                            count++;
                        }
                        itemContainer.spriteIcon.atlas =
                            Singleton<AtlasManager>.Instance.GetAtlas(data.state == 1
                                                               ? "CommonIcon_Gray"
                                                               : "CommonIcon");
                    }
                    else
                    {
                        itemContainer.Clear();
                    }
                }
                else
                {
                    itemContainer.Clear();
                    // Locked common slot: the unlock row with id commonIndex + 1 supplies the
                    // value shown, so the third common slot reads row 3.
                    if (commonIndex < Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount)
                    {
                        itemContainer.name = "item";
                        labelLockDesc.text = string.Empty;
                        SysZifuUnlockVo dateVo = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)(commonIndex + 1));
                        labelLockDesc.text = String.Format(LanguageManager.GetWord("ZiFuView_1200"), dateVo.value);
                        commonIndex++;
                    }
                    else
                    {
                        // Locked gem slot: tapping it opens the unlock prompt.
                        itemContainer.name = diamIndex.ToString();
                        diamIndex++;
                        objLock.SetActive(true);
                        collider.enabled = true;
                        itemContainer.onClick = onDiamUnLockHole;
                    }
                }
            }
            txtItemCount.color = ColorConst.BLUE_COLOR;
            // For example, 5 placed rewards of which 3 are in state 0 read (3/5).
            txtItemCount.text = LanguageManager.GetWord("ZiFuView_2500")+"（" + count + "/" + datas.Count + "）：";
        }

        private int sortPosData(PZifuPos a, PZifuPos b)
        {
            return b.data.Count - a.data.Count;
        }

        /// <summary>
        /// The load is asynchronous. The callback does nothing if the parent is gone or the view
        /// has closed in the meantime.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string url = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
            {
                if (parent == null || !IsOpened)
                {
                    return;
                }
                if (obj != null)
                {
                    // Any copy already under the parent is destroyed, so two overlapping loads
                    // still leave a single effect.
                    GameObject tempObj = NGUITools.FindChild(parent, "30053");
                    if (tempObj != null)
                    {
                        GameObject.Destroy(tempObj);
                        tempObj = null;
                    }
                    GameObject itemGo = GameObject.Instantiate(obj as GameObject) as GameObject;
                    CommonEffectControler.DoGameObject(itemGo, url);
                    // The effect goes on Viewport when the parent is on the NGUI layer, and on
                    // TopUI otherwise.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(itemGo, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(itemGo, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    itemGo.SetActive(false);
                    itemGo.name = "30053";
                    // Setting transform.parent keeps world scale, so the prefab's local scale is
                    // saved first and written back afterwards.
                    Vector3 tempScal = itemGo.transform.localScale;
                    itemGo.transform.parent = parent.transform;
                    itemGo.transform.localPosition = Vector3.zero;
                    itemGo.transform.localScale = tempScal;
                    itemGo.transform.localEulerAngles = Vector3.zero;
                    itemGo.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Unlocks every gem slot up to the tapped one in one request. Unlock rows continue
        /// numbering after the common slots. The tapped slot's row is therefore common count + its
        /// name + 1, and the rows after common count + already-opened gem slots still need paying.
        /// For example, with 4 common slots, 1 gem slot open and a tap on the slot named 2: idStart
        /// is 5, idEnd is 7, rows 6 and 7 are summed, and 2 is sent.
        /// </summary>
        private void onDiamUnLockHole(GameObject go)
        {
            List<PZifuPos> datas = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
            int diamCount = 0;//点过的ID
            foreach (PZifuPos pos in datas)
            {
                if (pos.type == 2)
                {
                    diamCount++;
                }
            }
            int idEnd = Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + int.Parse(go.name) + 1;
            int idStart = Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + diamCount;
            if (idEnd <= idStart)
            {
                return;
            }
            int diamByUnLock = 0;
            for (int i = idStart + 1; i <= idEnd; i++)
            {
                SysZifuUnlockVo unLockInfo = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)i);
                diamByUnLock += unLockInfo.value;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(String.Format(LanguageManager.GetWord("ZiFuView_1400"),
                diamByUnLock, idEnd - idStart), "OK_CANCEL",
                delegate
                {
                    // The slot count is sent cast to a byte.
                    Singleton<ZiFuControl>.Instance.SendUnLockHole((byte)(idEnd - idStart));
                });
        }

        /// <summary>
        /// In state 0, a run is started, but only while runs remain. States 1 and 2 only open the
        /// panel to edit the defense lineup, and any other state does nothing.
        /// </summary>
        private void onBtnStartClick(GameObject go)
        {
            ZifuInfoMsg_60_1 info = Singleton<ZiFuMode>.Instance.zifuInfo;
            if (info.state == 0)
            {
                if (Singleton<ZiFuMode>.Instance.zifuInfo.refineMax -
                    Singleton<ZiFuMode>.Instance.zifuInfo.refineNum <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ZiFuView_1600"));
                    return;
                }

                LingBaoGroupVO GroupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.ZiFuDefense];
                // 如果上一次阵容中有出战宠物
                if (GroupVO.CheckContainPet())
                {
                    choiceTrumpBack(null);
                }
                else
                {
                    Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.ZiFuDefense, choiceTrumpBack);
                }
                return;
            }
            if (info.state == 1 || info.state == 2)
            {
                Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.ZiFuDefense, choiceTrumpBack2);
                return;
            }
        }

        /// <summary>
        /// Ignores its argument and reads the saved ZiFuDefense lineup from the mode. This lets it
        /// be called directly with null or used as the panel callback.
        /// </summary>
        private void choiceTrumpBack(LingBaoGroupVO vo)
        {
            List<PTrumpSet> petVistList = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);

            Singleton<ZiFuControl>.Instance.SendStartRefine(petVistList);
        }

        /// <summary>
        /// Saves the edited lineup without starting a run.
        /// </summary>
        private void choiceTrumpBack2(LingBaoGroupVO vo)
        {
            List<PTrumpSet> petVistList = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);

            Singleton<LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.ZiFuDefense);
        }

        /// <summary>
        /// The action depends on the state: 0 rerolls the rewards, 1 finishes the run early for the
        /// level row's gem cost after a prompt, and 2 collects the reward.
        /// </summary>
        private void onBtnRefreshClick(GameObject go)
        {
            ZifuInfoMsg_60_1 info = Singleton<ZiFuMode>.Instance.zifuInfo;
            if (info.state == 0)
            {
                List<PZifuPos> datas = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
                // The prompt field of unlock row 1 lists item ids. If any slot's first reward is
                // one of them, the player must confirm before the reroll, and the loop stops at
                // the first match. If none match, the reroll is sent directly.
                int[] ids = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>(1).prompt);
                foreach (PZifuPos pos in datas)
                {
                    if (pos.data.Count > 0 && Array.IndexOf(ids, (int)pos.data[0].key) != -1 )
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pos.data[0].key);
                        ConfirmMgr.Instance.ShowOkCancelAlert(String.Format(LanguageManager.GetWord("ZiFuView_2600"),
                            itemVo.name, pos.data[0].val),
                            "OK_CANCEL", delegate { Singleton<ZiFuControl>.Instance.SendRefreshAward(); });
                        return;
                    }
                }
                Singleton<ZiFuControl>.Instance.SendRefreshAward();
            }
            else if (info.state == 1)
            {
                int needCount = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>(info.lvl).cost;
                ConfirmMgr.Instance.ShowOkCancelAlert(
                    String.Format(LanguageManager.GetWord("ZiFuView_1500"),
                                  String.Format("[FED600]{0}[-]", needCount)),
                    "OK_CANCEL", delegate { Singleton<ZiFuControl>.Instance.SendFinishRefine(); });
            }
            else if (info.state == 2)
            {
                Singleton<ZiFuControl>.Instance.SendGetReward();
            }

        }

        private void onBtnRecordClick(GameObject go)
        {
            Singleton<ZiFuLogView>.Instance.OpenView();
        }

        private void onBtnRobClick(GameObject go)
        {
            Singleton<ZiFuAttackView>.Instance.OpenView();
        }

        /// <summary>
        /// The price row's diam field is split on commas and only the first value is shown in the
        /// prompt. BuyAttackNum is called without a price.
        /// </summary>
        private void onBuyNum(GameObject go)
        {
            string[] values = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetDataById<SysPriceVo>(4603).diam, ',');
            int diam = int.Parse(values[0]);
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ZiFuView_2700") + diam +
                LanguageManager.GetWord("ZiFuView_2800"), "OK_CANCEL", delegate { Singleton<ZiFuControl>.Instance.BuyAttackNum(); });

            return;
        }
    }
}
