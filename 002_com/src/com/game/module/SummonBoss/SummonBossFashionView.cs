/*
 * Shows the fashion-type summon bosses as a clickable list on the left and, on the right, the
 * selected boss's name, 3D model, drop and reward items, and either fight or bid controls
 * depending on its state. On open it requests boss info from SummonBossMode and draws whatever is
 * already cached; later `dataUpdated` events redraw the list and details. UpdateBossList must run
 * before UpdateBossInfo, because the list pass is what sets `selectBoss` from `selectSeqId`. While
 * the selected boss is in the not-summoned state, Update refreshes a bid countdown label once per
 * second. The boss model is created asynchronously and disposed when the boss changes or the view
 * is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.vo;
using com.game.data;
using System;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.Trump;
using com.game.module.map;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossFashionView : BaseView<SummonBossFashionView>
    {
        /// <summary>
        /// Opens the summon history view for boss type 2.
        /// </summary>
        private Button btnLog;
        /// <summary>
        /// The grid is repositioned after each list refresh, and each reposition also resets the
        /// scroll view.
        /// </summary>
        private UIGrid gridBoss;
        private GameObject bossItem;
        /// <summary>
        /// Row pool whose first entry is the scene's template row itself. It only grows; surplus
        /// rows are hidden rather than destroyed.
        /// </summary>
        private List<GameObject> bossObjs;
        /// <summary>
        /// Sequence id of the selected boss. Zero means nothing is selected yet, and UpdateBossList
        /// then picks the first boss.
        /// </summary>
        private uint selectSeqId;
        /// <summary>
        /// Entry from SummonBossMode's list matching `selectSeqId`, assigned during UpdateBossList.
        /// It stays null until a non-empty list has been drawn.
        /// </summary>
        private PSummonBoss selectBoss;

        private GameObject modelBg;
        /// <summary>
        /// Current boss model, plus the monster id it was built for, so the model is only rebuilt
        /// when that id changes.
        /// </summary>
        private BaseDisplay display;
        private uint displayMonsterId;
        private ItemContainer itemCall;
        private ItemContainer itemCallFirst;
        private UILabel labItemReward;
        private UILabel labItemFirstReward;
        private UILabel labBossName;
        private ItemContainer dropItem;

        private Button btnHurtRank;
        private Button btnFight;
        private Button btnBid;
        private Button btnClose;
        private GameObject bidObj;
        private GameObject fightObj;
        private UILabel labBidInfo;
        private UILabel labCost;

        /// <summary>
        /// Bid popup wrapper; its price is refreshed on both the fashion-info and the auction
        /// update codes.
        /// </summary>
        public FashionBidView bidView;
        /// <summary>
        /// Time.time at which Update may next refresh the countdown. Zero forces a refresh on the
        /// next frame.
        /// </summary>
        private float nextCheckBidTime = 0;
        /// <summary>
        /// Countdown in minutes derived from the boss's eHour and eMin, shown through
        /// TimeUtil.GetTimeMmss.
        /// </summary>
        private float bidCountdown = 0;
        /// <summary>
        /// True only while the selected boss is in the not-summoned state. It gates the per-second
        /// countdown in Update.
        /// </summary>
        private bool bBiding = false;

        /// <summary>
        /// Asset bundle path for this view's prefab.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/SummonBoss/SummonBossFashionView.assetbundle";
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Panel id also passed to the rules window opened from the "right/rule" widget.
        /// </summary>
        public override int panelID
        {
            get
            {
          return (int)SysRuleVo.UIPanelId.UIPanel_SummonBoss;
   }
        }

        /// <summary>
        /// Looks up every widget once, wires the buttons, and sets up the three item containers at
        /// their display scales (drop 0.5, reward and first reward 0.8). It also resets bid state.
        /// </summary>
        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;

            modelBg = FindChild("right/juesebg");

            gridBoss = NGUITools.FindInChild<UIGrid>(gameObject, "left/ScrolView/grid");
            bossItem = NGUITools.FindChild(gameObject, "left/ScrolView/grid/item");
            // The template is hidden until UpdateBossList has data to show in it.
            bossItem.SetActive(false);
            bossObjs = new List<GameObject>();
            bossObjs.Add(bossItem);
            UIScrollView scrollView = FindInChild<UIScrollView>("left/ScrolView");
            gridBoss.onReposition += scrollView.ResetPosition;
            gridBoss.Reposition();

            GameObject dropItemGo = FindChild("right/drop_item_50%");
            dropItem = NGUITools.AddMissingComponent<ItemContainer>(dropItemGo);
            dropItem.initContainer();
            dropItem.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            dropItemGo = FindChild("right/btn_item");
            itemCall = NGUITools.AddMissingComponent<ItemContainer>(dropItemGo);
            itemCall.initContainer();
            itemCall.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            dropItemGo = FindChild("right/btn_item_first");
            itemCallFirst = NGUITools.AddMissingComponent<ItemContainer>(dropItemGo);
            itemCallFirst.initContainer();
            itemCallFirst.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            labItemReward = FindInChild<UILabel>("right/get1");
            labItemFirstReward = FindInChild<UILabel>("right/get_first2");


            labCost = FindInChild<UILabel>("right/fight/cost");
            NGUITools.SetActive(labCost, true);
            labBidInfo = FindInChild<UILabel>("right/bid/desc");

            labBossName = FindInChild<UILabel>("right/name");
            // Description text plus a highlighted second phrase, wrapped in an NGUI color tag.
            FindInChild<UILabel>("right/desc").text = LanguageManager.GetWord("SummonBossFashionView_200") + string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("SummonBossFashionView_300"));
            fightObj = FindChild("right/fight");
            bidObj = FindChild("right/bid");

            btnHurtRank = FindInChild<Button>("right/btn_hurtrank");
            btnFight = FindInChild<Button>("right/fight/btn_fight");
            btnBid = FindInChild<Button>("right/bid/btn_bid");
            btnLog = FindInChild<Button>("left/log");

            btnHurtRank.onClick = HurtRankOnClick;
            btnLog.onClick = LogOnClick;
            btnFight.onClick = FightOnClick;
            btnBid.onClick = BidOnClick;

            FindInChild<UIWidgetContainer>("right/rule").onClick = delegate (GameObject go)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };

            bidView = new FashionBidView(FindChild("right/bidView"));
            bidCountdown = 0;
            bBiding = false;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void HurtRankOnClick(GameObject go)
        {
            Singleton<SummonBossRankView>.Instance.OpenView(selectSeqId);
        }

        private void LogOnClick(GameObject go)
        {
            Singleton<SummonBossHistoryView>.Instance.OpenView(2);
        }

        /// <summary>
        /// Requires a selection and remaining entries. If both hold, it opens the trump group
        /// panel, whose choice callback enters the boss map.
        /// </summary>
        private void FightOnClick(GameObject go)
        {
            if (selectSeqId == 0)
            {
                return;
            }
            // When no entries remain, an error message is shown instead of the panel.
            if (selectBoss.restEnterTimes > 0)
            {
                Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.Temp, choiceTrumpBack);
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("SummonBossFashionView_400"));
            }
        }

        /// <summary>
        /// Called with the chosen group, which is not used here. It changes scene to the selected
        /// boss's configured map.
        /// </summary>
        private void choiceTrumpBack(LingBaoGroupVO vo)
        {
            SysSummonBossVo sysBossVo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(selectSeqId);
            Singleton<MapMode>.Instance.changeScene((uint)sysBossVo.map, false, 5f, 1.8f);
        }

        /// <summary>
        /// Opens the bid popup only for a boss with bossState 1 that the player has not bid on yet.
        /// A positive myAuctionPrice counts as an existing bid.
        /// </summary>
        private void BidOnClick(GameObject go)
        {
            if (selectBoss == null)
            {
                return;
            }
            if (selectBoss.bossState != 1)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SummonBossFashionView_500"));
                return;
            }
            if (selectBoss.myAuctionPrice > 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SummonBossFashionView_600"));
                return;
            }
            bidView.OpenView(selectBoss);
        }

        /// <summary>
        /// Closes ExperienceView, then requests fresh data. It draws the cached data right away;
        /// the server's reply arrives later through UpdateBossInfoHandler.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<SummonBossMode>.Instance.RequestSummonBossInfo(SummonBossMode.BossTypeFashion);
            UpdateBossList();
            UpdateBossInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SummonBossMode>.Instance.dataUpdated += UpdateBossInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SummonBossMode>.Instance.dataUpdated -= UpdateBossInfoHandler;
        }

        /// <summary>
        /// Code UPDATE_FASHION_BOSS_INFO redraws the list and details. UPDATE_AUCTION_BOSS only
        /// refreshes the bid price, and only if the bid popup is open. Any other code is ignored.
        /// </summary>
        private void UpdateBossInfoHandler(object sender, int code)
        {
            if (code == Singleton<SummonBossMode>.Instance.UPDATE_FASHION_BOSS_INFO)
            {
                UpdateBossList();
                UpdateBossInfo();
                if (bidView.IsOpen())
                {
                    bidView.UpdatePrice();
                }
            }
            else if (code == Singleton<SummonBossMode>.Instance.UPDATE_AUCTION_BOSS)
            {
                if (bidView.IsOpen())
                {
                    bidView.UpdatePrice();
                }
            }
        }

        /// <summary>
        /// Each row's name holds its boss's seqId, set in UpdateBossList, and is parsed back here.
        /// Clearing the timers makes Update recompute the countdown for the new boss on the next
        /// frame.
        /// </summary>
        private void BossItemOnClick(GameObject go)
        {
            selectSeqId = uint.Parse(go.name);
            nextCheckBidTime = 0;
            bidCountdown = 0;
            UpdateBossList();
            UpdateBossInfo();
        }

        /// <summary>
        /// Draws one row per boss. It stops early, leaving the rows as they were, when the list is
        /// null or empty. It marks the row whose seqId matches `selectSeqId` as selected (green
        /// background) and stores that entry in `selectBoss`. All other rows get a dark red
        /// background. It also fills each row's head icon, level, name, state text and summon-time
        /// text.
        /// </summary>
        private void UpdateBossList()
        {
            List<PSummonBoss> hotBossList = Singleton<SummonBossMode>.Instance.GetSummonBoss(SummonBossMode.BossTypeFashion);

            if (hotBossList == null || hotBossList.Count == 0)
            {
                return;
            }
            if (selectSeqId == 0)
            {
                selectSeqId = hotBossList[0].seqId;
            }
            int bossNum = bossObjs.Count;
            int hotBossNum = hotBossList.Count;
            // Adds only the missing rows. For example, with 1 pooled row and 3 bosses, it
            // instantiates 2 copies under the template's parent.
            for (int i = 0; i < hotBossNum - bossNum; i++)
            {
                GameObject go = Instantiate(bossItem) as GameObject;
                go.transform.parent = bossItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                bossObjs.Add(go);
            }
            for (int i = 0; i < bossObjs.Count; i++)
            {
                if (i < hotBossNum)
                {
                    bossObjs[i].SetActive(true);
                    (bossObjs[i].GetComponent<Button>()).onClick = BossItemOnClick;
                    bossObjs[i].name = hotBossList[i].seqId.ToString();

                    UISprite name = NGUITools.FindInChild<UISprite>(bossObjs[i], "bg");
                    if (hotBossList[i].seqId == selectSeqId)
                    {
                        selectBoss = hotBossList[i];
                        name.color = new Color(11f / 255, 75f / 255, 19f / 255, 255f / 255);
                    }
                    else
                    {
                        name.color = new Color(60f / 255, 11f / 255, 12f / 255, 255f / 255);
                    }
                    SysSummonBossVo sysBossVo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(hotBossList[i].seqId);
                    SysMonsterVo monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)sysBossVo.monster);
                    MonsterContainer mc = null;
                    // The head icon uses a MonsterContainer added on first use, with its icon
                    // sprite pointed at MonsterHeadAtlas.
                    mc = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(bossObjs[i], "wanjia_touxiang/touxiang"));
                    mc.Init();
                    UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    UISprite sprite = mc.FindInChild<UISprite>("icon");
                    sprite.atlas = atlas;

                    mc.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    mc.setMonster((uint)sysBossVo.monster, ViewLayer.TopUILabyer, false);
                    NGUITools.FindInChild<UILabel>(bossObjs[i], "wanjia_touxiang/lv").text = monsterData.lvl.ToString();
                    NGUITools.FindInChild<UILabel>(bossObjs[i], "name").text = monsterData.name.ToString();
                    DateTime curTime = TimeUtil.GetServerDateTime();

                    UILabel bossState = NGUITools.FindInChild<UILabel>(bossObjs[i], "bossstate");
                    UILabel callState = NGUITools.FindInChild<UILabel>(bossObjs[i], "callstate");
                    // A state value outside the four known constants leaves the label text and
                    // color unchanged.
                    switch (hotBossList[i].bossState)
                    {
                        case SummonBossMode.BossStateNotSummon:
                            bossState.text = LanguageManager.GetWord("SummonBossFashionView_700");
                            bossState.color = new Color(255f / 255, 222f / 255, 0f / 255, 1);
                            break;
                        case SummonBossMode.BossStateAlive:
                            bossState.text = LanguageManager.GetWord("SummonBossFashionView_800");
                            bossState.color = new Color(255f / 255, 222f / 255, 0f / 255, 1);
                            break;
                        case SummonBossMode.BossStateFlee:
                            bossState.text = LanguageManager.GetWord("SummonBossFashionView_900");
                            bossState.color = Color.red;
                            break;
                        case SummonBossMode.BossStateKilled:
                            bossState.text = LanguageManager.GetWord("SummonBossFashionView_1000");
                            bossState.color = Color.red;
                            break;
                        default:
                            break;
                    }
                    // Summon-window classification from server time: 1 is the default, 2 is inside
                    // the window, and 3 is past its end. Example with a 10:30–12:00 window: at
                    // 11:15 the first clause gives 2; at 12:05 the end hour matches and eMin 0 is
                    // less than 5, giving 3; at 09:00 it stays 1.
                    byte isSummonTime = (byte)1;
                    if (hotBossList[i].bHour < curTime.Hour && hotBossList[i].eHour > curTime.Hour
                        || (hotBossList[i].bHour == curTime.Hour && hotBossList[i].bMin < curTime.Minute)
                        || (hotBossList[i].eHour == curTime.Hour && hotBossList[i].eMin >= curTime.Minute))
                    {
                        isSummonTime = (byte)2;
                    }
                    else if ((hotBossList[i].eHour < curTime.Hour) || (hotBossList[i].eHour == curTime.Hour && hotBossList[i].eMin < curTime.Minute))
                    {
                        isSummonTime = (byte)3;
                    }

                    // Not-summoned bosses override the state color with green. Their summon text
                    // then adds one of two phrases, chosen by whether the player has bid
                    // (myAuctionPrice non-zero).
                    if (hotBossList[i].bossState == SummonBossMode.BossStateNotSummon)
                    {
                        bossState.color = new Color(16f / 255, 223f / 255, 65f / 255, 1);
                        callState.text = LanguageManager.GetWord("SummonBossFashionView_1100");
                        if (hotBossList[i].myAuctionPrice == 0)
                        {
                            callState.text += LanguageManager.GetWord("SummonBossFashionView_1200");
                        }
                        else
                        {
                            callState.text += LanguageManager.GetWord("SummonBossFashionView_1300");
                        }
                    }
                    else if (isSummonTime > (byte)1)
                    {
                        if (hotBossList[i].summonType == 1)
                        {
                            callState.text = LanguageManager.GetWord("SummonBossFashionView_1400") + SummonBossMode.PaddingZero(hotBossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].bMin.ToString(), 2) + "-" + SummonBossMode.PaddingZero(hotBossList[i].eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].eMin.ToString(), 2);
                        }
                        else
                        {
                            callState.text = LanguageManager.GetWord("SummonBossFashionView_1500") + SummonBossMode.PaddingZero(hotBossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].bMin.ToString(), 2) + LanguageManager.GetWord("SummonBossFashionView_1600");
                        }
                    }
                    else if (hotBossList[i].summonType == 1)
                    {
                        callState.text = LanguageManager.GetWord("SummonBossFashionView_1700") + SummonBossMode.PaddingZero(hotBossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].bMin.ToString(), 2) + "-" + SummonBossMode.PaddingZero(hotBossList[i].eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].eMin.ToString(), 2);
                    }
                    else
                    {
                        callState.text = LanguageManager.GetWord("SummonBossFashionView_1800") + SummonBossMode.PaddingZero(hotBossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(hotBossList[i].bMin.ToString(), 2) + LanguageManager.GetWord("SummonBossFashionView_1900");
                    }

                }
                else
                {
                    bossObjs[i].SetActive(false);
                }
            }
            gridBoss.Reposition();
        }

        /// <summary>
        /// Fills the right panel for `selectBoss` and does nothing while it is null. It rebuilds
        /// the model only when the monster id differs from `displayMonsterId`. It shows the fight
        /// controls with remaining entries for an alive boss, bid controls with countdown text for
        /// a not-summoned one, and bid controls without the countdown otherwise.
        /// </summary>
        private void UpdateBossInfo()
        {
            if (selectBoss == null)
            {
                return;
            }
            SysSummonBossVo sysBossVo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(selectBoss.seqId);

            MonsterVo monsterVo = new MonsterVo();
            monsterVo.Type = 400;
            monsterVo.monsterId = System.Convert.ToUInt32(sysBossVo.monster);

            SysMonsterVo monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)sysBossVo.monster);
            labBossName.text = monsterData.name;
            if (display != null && displayMonsterId != System.Convert.ToUInt32(sysBossVo.monster))
            {
                display.Dispose();
                display = null;
            }
            if (display == null)
            {
                displayMonsterId = System.Convert.ToUInt32(sysBossVo.monster);
                monsterVo.Name = "monster";
                monsterVo.CurHp = 100000;
                // The callback receives the configured model_radio, used as a scale percentage in
                // LoadMonsterCallback.
                monsterVo.ModelLoadCallBack = delegate (BaseDisplay dp)
                {
                    LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio);
                };


                display = MonsterDisplay.CreateMonster(monsterVo);
                // The model starts under the model background and is moved to
                // "right/modelContianer" once loading completes.
                display.GoBase.transform.parent = modelBg.transform;
            }

            DateTime curTime = TimeUtil.GetServerDateTime();

            // Cleared on every refresh, so the countdown only runs while the selected boss is
            // still not summoned.
            bBiding = false;
            if (selectBoss.bossState == SummonBossMode.BossStateAlive)
            {
                fightObj.SetActive(true);
                bidObj.SetActive(false);
                labCost.text = LanguageManager.GetWord("SummonBossFashionView_2000") + selectBoss.restEnterTimes + LanguageManager.GetWord("SummonBossFashionView_2100");
            }
            else if (selectBoss.bossState == SummonBossMode.BossStateNotSummon)
            {
                fightObj.SetActive(false);
                bidObj.SetActive(true);
                bBiding = true;
                NGUITools.SetActive(labBidInfo, true);
            }
            else
            {
                fightObj.SetActive(false);
                bidObj.SetActive(true);
                NGUITools.SetActive(labBidInfo, false);
            }
            // A reward id of zero or less shows the empty icon in the drop slot.
            int rewardId = Singleton<SummonBossMode>.Instance.GetDropReward(selectBoss.seqId);
            if (rewardId > 0)
            {
                Singleton<ItemManager>.Instance.InitItem(dropItem, (uint)rewardId, ItemType.BaseGoods);
                dropItem.setGoods((uint)rewardId, 0u, true);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(dropItem, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }

            int itemID, itemNum;
            // The call with false fills the normal reward slot and a label with the boss's end
            // time and item count. The later call with true fills the first reward slot. Either
            // slot shows the empty icon when the item id or count is zero.
            Singleton<SummonBossMode>.Instance.GetBossReward(selectBoss.seqId, false, out itemID, out itemNum);
            labItemReward.text = LanguageManager.GetWord("SummonBossFashionView_2200") + SummonBossMode.PaddingZero(selectBoss.eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(selectBoss.eMin.ToString(), 2) + LanguageManager.GetWord("SummonBossFashionView_2300") + itemNum + LanguageManager.GetWord("SummonBossFashionView_2400");
            if (itemID == 0 || itemNum == 0)
            {
                Singleton<ItemManager>.Instance.InitItem(itemCall, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(itemCall, (uint)itemID, ItemType.BaseGoods);
                itemCall.setGoods((uint)itemID, 0u, true);
                itemCall.setItemCount((uint)itemNum, true, false);
            }
            Singleton<SummonBossMode>.Instance.GetBossReward(selectBoss.seqId, true, out itemID, out itemNum);
            labItemFirstReward.text = LanguageManager.GetWord("SummonBossFashionView_2500") + itemNum + LanguageManager.GetWord("SummonBossFashionView_2600");

            if (itemID == 0 || itemNum == 0)
            {
                Singleton<ItemManager>.Instance.InitItem(itemCallFirst, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(itemCallFirst, (uint)itemID, ItemType.BaseGoods);
                itemCallFirst.setGoods((uint)itemID, 0u, true);
                itemCallFirst.setItemCount((uint)itemNum, true, false);
            }
        }

        /// <summary>
        /// Once per second while bidding, it sets the countdown to eHour*60+eMin, then decrements
        /// the boss's stored eMin, borrowing from eHour at zero. For example, 1:00 gives 60 and
        /// leaves eHour 0, eMin 59. When the total reaches zero, bidding stops; the label is still
        /// written that one last time.
        /// </summary>
        public override void Update()
        {
            if (bBiding && selectBoss != null && Time.time >= nextCheckBidTime)
            {
                nextCheckBidTime = Time.time + 1;
                bidCountdown = selectBoss.eHour * 60 + selectBoss.eMin;
                if (bidCountdown <= 0)
                {
                    bBiding = false;
                }
                else
                {

                    if (selectBoss.eMin > 0)
                    {
                        selectBoss.eMin--;
                    }
                    else if (selectBoss.eHour > 0)
                    {
                        selectBoss.eHour--;
                        selectBoss.eMin = 59;
                    }
                }
                labBidInfo.text = LanguageManager.GetWord("SummonBossFashionView_2700") + string.Format("[03cc04]{0}[-]", TimeUtil.GetTimeMmss((int)bidCountdown));
            }
        }

        /// <summary>
        /// If the view closed before loading finished, the model is discarded. Otherwise it is
        /// placed on the Viewport layer, facing down, at scale 90 × the second argument × 0.01 (100
        /// gives 90). Its AI controller is removed so it stays in place.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, int monsterId)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            display.GoBase.transform.parent = FindChild("right/modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            display.GoBase.transform.localScale = new Vector3(90, 90, 90) * monsterId * 0.01f;
            display.ChangeDire((int)Direction2D.Down);

            com.u3d.bases.controller.MonsterAiController aiCtrl = display.Controller.gameObject.GetComponent<com.u3d.bases.controller.MonsterAiController>();
            if (null != aiCtrl)
            {
                GameObject.Destroy(aiCtrl);
            }
        }

        /// <summary>
        /// Disposes the boss model after the base teardown, so it is not left behind once the view
        /// is gone.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }
    }
}
