/*
 * Drives the screen for bosses of the eSTYPE_TODAY_WEAPON summon type, with a list of bosses on
 * the left and a panel for the selected one on the right. On open it asks SummonBossMode for data
 * and draws from what the mode already holds. A dataUpdated event with UPDATE_WEAPON_BOSS_INFO, or
 * a click on a list item, reruns UpdateBossList and then UpdateBossInfo. That order matters
 * because the list pass sets selectBoss, which the panel reads. selectSeqId is the shared
 * selection and is also stored as each item's GameObject name. The call button either summons a
 * boss or opens a group choice whose callback changes scene to the boss map.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using PCustomDataType;
using System;
using UnityEngine;
using Com.Game.Module.Trump;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossWeaponView : BaseView<SummonBossWeaponView>
    {
		private Button btnLog;
        public override string url
        {
            get { return "UI/SummonBoss/SummonBossWeaponView.assetbundle"; }
        }

		//grids
		private UIGrid gridBoss;
        private GameObject bossItem;
        /// <summary>
        /// Pool of list item objects. Index 0 is the template itself, so the first boss reuses it.
        /// Clones are added only when the list outgrows the pool and are never removed.
        /// </summary>
        private List<GameObject> bossObjs;

        /// <summary>
        /// Sequence id of the selected boss. 0 means none, and UpdateBossList replaces 0 with the
        /// first boss in the list.
        /// </summary>
        private UInt32 selectSeqId = 0;
        /// <summary>
        /// Server record for the selected boss, set only while UpdateBossList walks the list and
        /// finds selectSeqId. UpdateBossInfo and the enter check in CallOnClick read it.
        /// </summary>
        private PSummonBoss selectBoss = null;
        private GameObject modelBg;
        /// <summary>
        /// 3D boss model, created by UpdateBossInfo while this is null and reused while the selected
        /// boss's monster stays the same. Destroy disposes it.
        /// </summary>
        private BaseDisplay display = null;
        private uint displayMonsterId = 0;

        //items
        private ItemContainer itemCall;
        private ItemContainer itemCallFirst;

        private UILabel labItemReward;
        private UILabel labItemFirstReward;
        private UILabel labCost;
        private UISprite sprCost;

        private UILabel labBossName;
        private ItemContainer dropItem;

		//buttons
        private Button btnHurtRank;
        private Button btnCall;
        private Button btnClose;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy { get { return true; } }

        public override int panelID { get { return 56; } }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;

            modelBg = FindChild("right/juesebg");
            //左边Boss列表
            gridBoss = GetChild("left/ScrolView/grid").GetComponent<UIGrid>();
            bossItem = GetChild("left/ScrolView/grid/item");
            // The template stays hidden until UpdateBossList has a boss to put in it.
            bossItem.SetActive(false);
            bossObjs = new List<GameObject>();
            bossObjs.Add(bossItem);

			var scrollView = FindInChild<UIScrollView>("left/ScrolView");
			// Each grid reposition also resets the scroll view, so the list snaps back to its
			// start whenever items are shown or hidden.
			gridBoss.onReposition += scrollView.ResetPosition;
            gridBoss.Reposition();

            //右边
            var tempGo = FindChild("right/drop_item");
            // The three item slots get ItemContainer components at runtime and are initialised
            // here, before UpdateBossInfo fills them.
            dropItem = tempGo.AddComponent<ItemContainer>();
            dropItem.initContainer();

            tempGo = FindChild("right/btn_item");
            itemCall = tempGo.AddComponent<ItemContainer>();
            itemCall.initContainer();

            tempGo = FindChild("right/btn_item_first");
            itemCallFirst = tempGo.AddComponent<ItemContainer>();
            itemCallFirst.initContainer();

            labItemReward = FindInChild<UILabel>("right/get");
            labItemFirstReward = FindInChild<UILabel>("right/get_first2");
            labCost = FindInChild<UILabel>("right/btn_call/cost");
            sprCost = FindInChild<UISprite>("right/btn_call/cost_icon");

            labBossName = FindInChild<UILabel>("right/bossname");
			FindInChild<UILabel>("right/desc").text = LanguageManager.GetWord("SummonBossWeaponView_100");

			btnHurtRank = FindInChild<Button>("right/btn_hurt_rank");
            btnCall = FindInChild<Button>("right/btn_call");

			btnLog = FindInChild<Button>("left/log");

            btnHurtRank.onClick = HurtRankOnClick;
            btnLog.onClick = LogOnClick;
            btnCall.onClick = CallOnClick;

			FindInChild<UIWidgetContainer>("right/rule").onClick = (GameObject go) => {
				RulesView.instance.ShowWindow(panelID);
			};
        }

        protected override void HandleAfterOpenView()
        {
            ExperienceView.Instance.CloseView();

            // The request goes out first, but the two calls below draw from data SummonBossMode
            // already holds. A later reply is drawn through UpdateBossInfoHandler.
            SummonBossMode.Instance.RequestSummonBossInfo((byte)SummonType.eSTYPE_TODAY_WEAPON);

            // UpdateBossList must run first because it sets selectBoss, which UpdateBossInfo
            // reads.
            UpdateBossList();
            UpdateBossInfo();
        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        void HurtRankOnClick(GameObject go)
        {
            // selectSeqId can still be 0 here if no boss list has been drawn yet.
            SummonBossRankView.Instance.OpenView(selectSeqId);
        }

        void LogOnClick(GameObject go)
        {
			SummonBossHistoryView.Instance.OpenView((byte)SummonType.eSTYPE_TODAY_WEAPON);
        }

        void CallOnClick(GameObject go)
        {
            // Nothing is selected until a boss list has been drawn.
            if (selectSeqId == 0)
                return;

            // The action is chosen by comparing the button's current label with a localized word,
            // so the label text written in UpdateBossInfo acts as the button's mode.
            if (btnCall.label.text == LanguageManager.GetWord("SummonBossWeaponView_200"))
            {
                SummonBossMode.Instance.DoSummonBoss(selectSeqId);
            }
            else
            {
                // Entering needs at least one remaining entry. Otherwise only an error message is
                // shown.
                if (selectBoss.restEnterTimes > 0)
                {
					// The scene change waits for the player's choice in LingBaoGroupPanel, which
					// then calls choiceTrumpBack.
					LingBaoGroupPanel.Instance.ShowPanel(TRUMP_GROUP_TYPE.Temp,choiceTrumpBack);

					
                }
                else
                {
					MessageManager.ShowError(LanguageManager.GetWord("SummonBossWeaponView_300"));
                }
            }
        }

		private void choiceTrumpBack(LingBaoGroupVO vo){
			// The chosen group in vo is not read here. Only the selected boss's config decides
			// which map to load.
			SysSummonBossVo sysBossInfo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(selectSeqId);

			MapMode.Instance.changeScene((uint)sysBossInfo.map);

		}

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so the view stops reacting to dataUpdated once the
            // handler is removed.
            SummonBossMode.Instance.dataUpdated += UpdateBossInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            SummonBossMode.Instance.dataUpdated -= UpdateBossInfoHandler;
        }

        void UpdateBossInfoHandler(object sender, int code)
        {
            // Other update codes from the shared SummonBossMode are ignored.
            if (code == SummonBossMode.Instance.UPDATE_WEAPON_BOSS_INFO)
            {
                UpdateBossList();
                UpdateBossInfo();
            }
        }

        void BossItemOnClick(GameObject go)
        {
            // Item names hold the seqId written in UpdateBossList, so parsing the name recovers
            // the clicked boss. Both updates rerun so the highlight and the right panel follow the
            // new selection.
            selectSeqId = uint.Parse(go.name);
            UpdateBossList();
            UpdateBossInfo();
        }

        void UpdateBossList()
        {
            List<PSummonBoss> allPbossList = SummonBossMode.Instance.GetSummonBoss((byte)SummonType.eSTYPE_TODAY_WEAPON);
            // With no data, the list and the selection stay as they are.
            if (allPbossList == null || allPbossList.Count == 0)
                return;

            if (selectSeqId == 0)
                selectSeqId = allPbossList[0].seqId;

            // Example: a pool of 1 with 4 bosses gives 3 clones. A pool of 4 with 2 bosses makes
            // no clones, and the extra two are hidden below.
            int oriCount = bossObjs.Count;
            int count = allPbossList.Count;
            for (int i = 0; i < count - oriCount; i++)
            {
                GameObject go = GameObject.Instantiate(bossItem) as GameObject;
                // Clones sit under the grid with a neutral transform and on the NGUI layer, so the
                // grid lays them out like the template.
                go.transform.parent = bossItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = new Vector3(1, 1, 1);

                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                bossObjs.Add(go);
            }

            for (int i = 0; i < bossObjs.Count; i++)
            {
                if (i < count)
                {
                    bossObjs[i].SetActive(true);
                    // The handler and name are reassigned on every pass because an object may show
                    // a different boss after the list changes.
                    bossObjs[i].GetComponent<Button>().onClick = BossItemOnClick;
                    bossObjs[i].name = allPbossList[i].seqId.ToString();

                    UISprite sprBg = NGUITools.FindInChild<UISprite>(bossObjs[i], "bg");
                    // The selected row gets a green background and the others dark red. selectBoss
                    // is refreshed here from the latest list.
                    if (allPbossList[i].seqId == selectSeqId)
                    {
                        selectBoss = allPbossList[i];
                        sprBg.color = new Color(11 / 255.0f, 75 / 255.0f, 19 / 255.0f, 255 / 255.0f);
                    }
                    else
                    {
                        sprBg.color = new Color(60 / 255.0f, 11 / 255.0f, 12 / 255.0f, 255 / 255.0f);
                    }

                    SysSummonBossVo sysBoss = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(allPbossList[i].seqId);
                    SysMonsterVo sysMonster = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)sysBoss.monster);
                    // AddMissingComponent lets repeated passes reuse the same head container
                    // instead of stacking components.
                    MonsterContainer headContainer = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(bossObjs[i], "wanjia_touxiang/touxiang"));
                    headContainer.Init();
                    UIAtlas headAtlas = AtlasManager.Instance.GetAtlas("MonsterHeadAtlas");
                    UISprite sprHead = headContainer.FindInChild<UISprite>("icon");
                    sprHead.atlas = headAtlas;
                    headContainer.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    headContainer.setMonster((uint)sysBoss.monster, ViewLayer.TopUILabyer, false);
                    NGUITools.FindInChild<UILabel>(bossObjs[i], "wanjia_touxiang/lv").text = sysMonster.lvl.ToString();
                    NGUITools.FindInChild<UILabel>(bossObjs[i], "name").text = sysMonster.name.ToString();

                    UILabel labBossState = NGUITools.FindInChild<UILabel>(bossObjs[i], "bossstate");
                    UILabel labCallSate = NGUITools.FindInChild<UILabel>(bossObjs[i], "callstate");
                    // States outside 1 to 4 leave the label's previous text and colour unchanged.
                    switch (allPbossList[i].bossState)
                    {
                        case 1:
                            labBossState.text = LanguageManager.GetWord("SummonBossWeaponView_400");
                            labBossState.color = new Color(255/255.0f, 222/255.0f, 0/255.0f, 255 / 255.0f);
                            break;
                        case 2:
                            labBossState.text = LanguageManager.GetWord("SummonBossWeaponView_500");
                            labBossState.color = new Color(255/255.0f, 222/255.0f, 0/255.0f, 255 / 255.0f);
                            break;
                        case 3:
                            labBossState.text = LanguageManager.GetWord("SummonBossWeaponView_600");
                            labBossState.color = Color.red;
                            break;
                        case 4:
                            labBossState.text = LanguageManager.GetWord("SummonBossWeaponView_700");
                            labBossState.color = Color.red;
                            break;
                    }

                    // Example with a window from 12:30 to 14:00. At 13:10 the first test (12 < 13
                    // < 14) gives 2, and at 12:40 the second test gives 2. At 14:05 none of the
                    // first tests hold, and eMin 0 < 5 gives 3. At 10:00 the value stays 1.
                    // Minutes are only compared within the begin or end hour.
                    byte compareTime = 1;//1.当前未在这个时间段 2.当前在这个时间段 3.当前时间已过
                    DateTime serverTime = TimeUtil.GetServerDateTime();
                    if ((allPbossList[i].bHour < serverTime.Hour && allPbossList[i].eHour > serverTime.Hour) ||
                        (allPbossList[i].bHour == serverTime.Hour && allPbossList[i].bMin < serverTime.Minute &&
                         (allPbossList[i].eHour > serverTime.Hour || allPbossList[i].eMin >= serverTime.Minute)) ||
                        (allPbossList[i].eHour == serverTime.Hour && allPbossList[i].eMin >= serverTime.Minute))
                    {
                        compareTime = 2;
                    }
                    else if (allPbossList[i].eHour < serverTime.Hour || (allPbossList[i].eHour == serverTime.Hour && allPbossList[i].eMin < serverTime.Minute))
                    {
                        compareTime = 3;
                    }

                    // State 1 overrides the colour set above with green. It shows a first-summon
                    // text when todayFirst is 1, and otherwise a remaining-count text with
                    // restSummonTimes.
                    if (allPbossList[i].bossState == 1)
                    {
                        labBossState.color = new Color(16/255.0f, 223/255.0f, 65/255.0f, 255 / 255.0f);
                        labCallSate.text = LanguageManager.GetWord("SummonBossWeaponView_800");
                        if (allPbossList[i].todayFirst == 1)
                            labCallSate.text += LanguageManager.GetWord("SummonBossWeaponView_900");
                        else
                            labCallSate.text += LanguageManager.GetWord("SummonBossWeaponView_1000") + allPbossList[i].restSummonTimes + "）";
                    }
                    else if(compareTime > 1)
                    {
                        // For other states, compareTime 2 or 3 and compareTime 1 pick different
                        // localized prefixes. summonType 1 shows the full begin-end range, and
                        // other types show only the begin time with a suffix.
                        if (allPbossList[i].summonType == 1)
                            labCallSate.text = LanguageManager.GetWord("SummonBossWeaponView_1100") + SummonBossMode.PaddingZero(allPbossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].bMin.ToString(), 2) + "-" + SummonBossMode.PaddingZero(allPbossList[i].eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].eMin.ToString(), 2);
                        else
                            labCallSate.text = LanguageManager.GetWord("SummonBossWeaponView_1200") + SummonBossMode.PaddingZero(allPbossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].bMin.ToString(), 2) + LanguageManager.GetWord("SummonBossWeaponView_1300");
                    }
                    else
                    {
                        if (allPbossList[i].summonType == 1)
                            labCallSate.text = LanguageManager.GetWord("SummonBossWeaponView_1400") + SummonBossMode.PaddingZero(allPbossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].bMin.ToString(), 2) + "-" + SummonBossMode.PaddingZero(allPbossList[i].eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].eMin.ToString(), 2);
                        else
                            labCallSate.text = LanguageManager.GetWord("SummonBossWeaponView_1500") + SummonBossMode.PaddingZero(allPbossList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(allPbossList[i].bMin.ToString(), 2) + LanguageManager.GetWord("SummonBossWeaponView_1600");
                    }
                }
                else
                {
                    // Pool objects beyond the boss count are hidden rather than destroyed.
                    bossObjs[i].SetActive(false);
                }
            }

            // Repositioning here also triggers the scroll reset wired in Init.
            gridBoss.Reposition();
        }

        void UpdateBossInfo()
        {
            // There is nothing to show until UpdateBossList has set a selection.
            if (selectBoss == null)
                return;
            SysSummonBossVo sysBossInfo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(selectBoss.seqId);
            // monsterVo is filled on every call but only used to create the display while display
            // is null.
            MonsterVo monsterVo = new MonsterVo();
            monsterVo.Type = 400;
            monsterVo.monsterId = Convert.ToUInt32(sysBossInfo.monster);

            SysMonsterVo sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)sysBossInfo.monster);
            labBossName.text = sysMonsterVo.name;

            if (display != null && displayMonsterId != monsterVo.monsterId)
            {
                display.Dispose();
                display = null;
            }

            if (display == null)
            {
                displayMonsterId = monsterVo.monsterId;
                monsterVo.Name = "monster";
                monsterVo.CurHp = 100000;
                // The callback passes model_radio as LoadMonsterCallback's second argument, where
                // it scales the model as a percentage.
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) => { LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio); };
                display = MonsterDisplay.CreateMonster(monsterVo);
                // The model is parked under modelBg until loading finishes and LoadMonsterCallback
                // moves it.
                display.GoBase.transform.parent = modelBg.transform;
            }

            DateTime serverTime = TimeUtil.GetServerDateTime();
            // State 2 shows the enter text with restEnterTimes and hides the cost icon. State 1
            // inside the time window shows the summon text with summon_price. Anything else shows
            // a third text, still with the price.
            if (selectBoss.bossState == 2)
            {
                btnCall.SetActive(true);
                btnCall.label.text = LanguageManager.GetWord("SummonBossWeaponView_1700");
                NGUITools.SetActive(sprCost, false);
                labCost.text = LanguageManager.GetWord("SummonBossWeaponView_1800") + selectBoss.restEnterTimes + LanguageManager.GetWord("SummonBossWeaponView_1900");
            }
            else
            {
                // Same window test that yields compareTime 2 in UpdateBossList.
                if (selectBoss.bossState == 1 &&
                    ((selectBoss.bHour < serverTime.Hour && selectBoss.eHour > serverTime.Hour) ||
                    (selectBoss.bHour == serverTime.Hour && selectBoss.bMin < serverTime.Minute &&
                     (selectBoss.eHour > serverTime.Hour || selectBoss.eMin >= serverTime.Minute)) ||
                    (selectBoss.eHour == serverTime.Hour && selectBoss.eMin >= serverTime.Minute)))
                {
                    btnCall.SetActive(true);
                    btnCall.label.text = LanguageManager.GetWord("SummonBossWeaponView_2000");
                    labCost.text = sysBossInfo.summon_price.ToString();
                    NGUITools.SetActive(sprCost, true);
                }
                else
                {
                    btnCall.label.text = LanguageManager.GetWord("SummonBossWeaponView_2100");
                    labCost.text = sysBossInfo.summon_price.ToString();
                    NGUITools.SetActive(sprCost, true);
                    btnCall.SetActive(true);
                }
            }

            // A positive id fills the drop slot, and 0 or less shows the empty icon.
            int itemSeqId = SummonBossMode.Instance.GetDropReward(selectBoss.seqId);
            if (itemSeqId > 0)
            {
                ItemManager.Instance.InitItem(dropItem, (uint)itemSeqId, ItemType.BaseGoods);
                dropItem.setGoods((uint)itemSeqId);
            }
            else
            {
                ItemManager.Instance.InitItem(dropItem, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }

            int itemSeqId_2 = 0; int itemNum = 0;
            // The false call fills itemCall and labItemReward, and the true call below fills
            // itemCallFirst and labItemFirstReward. Both reuse the same out variables, and each
            // label is written even when the count is 0.
            SummonBossMode.Instance.GetBossReward(selectBoss.seqId, false, out itemSeqId_2, out itemNum);
            labItemReward.text = LanguageManager.GetWord("SummonBossWeaponView_2200") + itemNum + LanguageManager.GetWord("SummonBossWeaponView_2300");
            // A zero id or count shows the empty icon instead of a goods slot.
            if (itemSeqId_2 == 0 || itemNum == 0)
            {
                ItemManager.Instance.InitItem(itemCall, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }
            else
            {
                ItemManager.Instance.InitItem(itemCall, (uint)itemSeqId_2, ItemType.BaseGoods);
                itemCall.setGoods((uint)itemSeqId_2);
                itemCall.setItemCount((uint)itemNum);
            }

            SummonBossMode.Instance.GetBossReward(selectBoss.seqId, true, out itemSeqId_2, out itemNum);
            labItemFirstReward.text = LanguageManager.GetWord("SummonBossWeaponView_2400") + itemNum + LanguageManager.GetWord("SummonBossWeaponView_2500");
            if (itemSeqId_2 == 0 || itemNum == 0)
            {
                ItemManager.Instance.InitItem(itemCallFirst, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }
            else
            {
                ItemManager.Instance.InitItem(itemCallFirst, (uint)itemSeqId_2, ItemType.BaseGoods);
                itemCallFirst.setGoods((uint)itemSeqId_2);
                itemCallFirst.setItemCount((uint)itemNum);
            }
        }

        void LoadMonsterCallback(BaseDisplay display, int monsterId)
        {
            // If the view closed while the model was loading, the model is disposed instead of
            // being attached to a closed screen.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            display.GoBase.transform.parent = FindChild("right/modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));

            display.GoBase.transform.localPosition = Vector3.zero;
            // Scale is 90 times the radio value over 100: model_radio 100 gives 90, and 150 gives
            // 135.
            display.GoBase.transform.localScale = new Vector3(90, 90, 90) * (float)monsterId * 0.01f;
            display.ChangeDire(3);

            // Removing the AI controller keeps the preview model from running monster behaviour.
            MonsterAiController aiCtrl = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != aiCtrl)
                GameObject.Destroy(aiCtrl);
        }

        public override void Destroy()
        {
            base.Destroy();
            // Disposes the model display, which is otherwise kept between refreshes.
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }

		private void air(GameObject go)
		{
			RulesView.instance.ShowWindow(panelID);
		}
    }
}
