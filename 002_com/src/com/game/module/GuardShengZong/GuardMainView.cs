/*
 * Runs a three-slot guard panel: three fixed monster models shown beside three teammate slots,
 * plus a start-challenge button and a fast-fight (sweep) entry. Init binds the widgets and starts
 * async loading of the monsters. HandleAfterOpenView first fills the panel from GuardMode's cached
 * data and the bag count, then asks GuardMode for fresh data, which returns through the
 * dataUpdated event into UpdateGuardHandler. Teammate choices live in GuardMode.selectTeammates;
 * SelectRole writes a slot there and rebuilds that slot's role model. ShowModel hides or shows
 * every 3D model and the light effect together, around the rules window.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.effect;
using Com.Game.Module.CommonNewItemsAlert;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Waiting;
using Com.Game.Module.Copy;
using com.game.Public.Rules;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardMainView:BaseView<GuardMainView>
    {
        private Button btnClose;
        private Button btnBegin;
        /// <summary>
        /// Per-slot containers filled in Init in the order boss1..boss3, so list index i maps to
        /// child "all/boss{i+1}"; monsterBg, numImages, tzImages and roleNames share that index.
        /// </summary>
        private List<GameObject> monsterBg;
        private List<UISprite> numImages;
        private List<UISprite> tzImages;
        private List<UILabel> roleNames;
        private UILabel timeInfo;
        private GameObject effectBg;
        private UILabel txtRule;

        /// <summary>
        /// Per-slot teammate widgets filled in the order item1..item3; index i here is the same
        /// slot i used by the boss lists and by GuardMode.selectTeammates.
        /// </summary>
        private List<UILabel> teammateNames;
        private List<UILabel> teammateTips;
        private List<UISprite> teammateHeads;
        private List<Button> teammateButtons;

        /// <summary>
        /// Role models are indexed by teammate slot and may hold null for an empty slot; monster
        /// models are filled once in Init and kept for the view's life.
        /// </summary>
        private RoleDisplay[] RoleModels;
        private BaseDisplay[] MonsterModels;

        /// <summary>
        /// Parallel arrays indexed by monster slot: id, scale factor applied to the model's own
        /// model_radio, and Y rotation in degrees.
        /// </summary>
        private uint[] monsterIds={710001,710002,710003};
        private float[] monsterRates = { 1f, 0.625f, 0.72f};
        private float[] monsterRotations = { 160f, 120f, 300f };
        /// <summary>
        /// Y rotation in degrees for each teammate slot's role model, read by LoadRoleCallBack.
        /// </summary>
        private float[] playerRotations = { 300f, 210f, 140f };

        /// <summary>
        /// Shared by the monster load callbacks: each callback sets it to its own slot just before
        /// LoadMonsterCallback reads and increments it, so a model lands under its own slot
        /// whatever order the loads finish in.
        /// </summary>
        private int monsterIndex;
        private GameObject sweep;
        private GameObject sweepTip;
        private UISprite sweepBg;
        private Button btnSweep;
        private UILabel sweepInfo;

        private GameObject effectObj;


        public override string url
        {
            get { return "UI/GuardShengZong/GuardMainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 47; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("all/btn_close");
            btnClose.onClick = CloseOnClick;
            btnBegin = FindInChild<Button>("all/btn_kaisi");
            btnBegin.onClick = BeginOnClick;
            timeInfo = FindInChild<UILabel>("all/time");
            effectBg = FindChild("all/guard/Shd");
            txtRule = FindInChild<UILabel>("all/rule");
            sweep = FindChild("all/teammates/sweep");
            sweepTip = FindChild("all/teammates/sweeptip");
            btnSweep = FindInChild<Button>("all/teammates/sweep/btn_sweep");
            sweepInfo = FindInChild<UILabel>("all/teammates/sweep/info");
            sweepBg = FindInChild<UISprite>("all/teammates/sweep/sweepbg");
            // The sweep background shows the icon for goods item 100002, the same item
            // UpdateSweepInfo and SweepOnClick count in the bag.
            sweepBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sweepBg.spriteName = 100002u.ToString();
            sweepBg.SetDimensions(32, 28);
            btnSweep.onClick = SweepOnClick;

            // 初始化BOSS背景
            monsterBg = new List<GameObject>();
            numImages = new List<UISprite>();
            tzImages = new List<UISprite>();
            roleNames = new List<UILabel>();
            for (int i = 1; i <= 3; i++)
            {
                GameObject bossGo = FindChild("all/boss" + i);
                monsterBg.Add(NGUITools.FindChild(bossGo, "bossBg"));
                numImages.Add(NGUITools.FindInChild<UISprite>(bossGo, "num"));
                tzImages.Add(NGUITools.FindInChild<UISprite>(bossGo, "tz"));
                roleNames.Add(NGUITools.FindInChild<UILabel>(bossGo, "name"));
            }

            // 初始化队员
            teammateNames = new List<UILabel>();
            teammateTips = new List<UILabel>();
            teammateHeads = new List<UISprite>();
            teammateButtons = new List<Button>();
            for (int i = 1; i <= 3; i++)
            {
                GameObject playerGo = FindChild("all/teammates/item" + i);
                var headSprite = NGUITools.FindInChild<UISprite>(playerGo, "button/touxiang");
                teammateHeads.Add(headSprite);
                headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                teammateNames.Add(NGUITools.FindInChild<UILabel>(playerGo, "line/name"));
                teammateTips.Add(NGUITools.FindInChild<UILabel>(playerGo, "tip"));
                Button btn = NGUITools.FindInChild<Button>(playerGo, "button");
                btn.onClick = TeammateOnClick;
                teammateButtons.Add(btn);
            }

            RoleModels=new RoleDisplay[3];
            MonsterModels = new BaseDisplay[3];
            monsterIndex = 0;
            // Each monster gets its own copies of radio, rotation and index, so the lambda keeps
            // that iteration's values rather than the loop's final ones.
            for (int i = 0; i < monsterIds.Length; i++)
            {
                var monsterVo = new MonsterVo();
                monsterVo.Type = 400;
                monsterVo.monsterId = monsterIds[i];
                monsterVo.Name = "monster";
                monsterVo.CurHp = 100000;

                // Integer truncation applies: with a model_radio of 100 and rate 0.625 radio is
                // 62, and LoadMonsterCallback then scales to 60 × 62 × 0.01 = 37.2.
                int radio = (int)(monsterRates[i] * monsterVo.MonsterVO.model_radio);
                float rotation = monsterRotations[i];
                int index = i;
                monsterVo.ModelLoadCallBack = ((display) =>
                                               {
                                                   monsterIndex = index;
                                                   LoadMonsterCallback(display, radio, rotation);
                                               });
                // Loading is async; the display lands in MonsterModels at once, but it is placed
                // and scaled only when ModelLoadCallBack fires.
                BaseDisplay monsterDisplay = MonsterDisplay.CreateMonster(monsterVo);
                MonsterModels[i] = monsterDisplay;
            }

            // 帮助信息
            NGUITools.FindInChild<UIWidgetContainer>(txtRule.gameObject, string.Empty).onClick = (go) =>
                                                                                                 {
                                                                                                     RulesView.instance.ShowWindow(panelID, () =>
                                                                                                                                            {
                                                                                                                                                ShowModel(true);
                                                                                                                                            });
                                                                                                     ShowModel(false);
                                                                                                 };
        }

        protected override void HandleAfterOpenView()
        {
            // These three refreshes use data GuardMode already holds, so the panel is filled right
            // away; the Apply calls below request fresh data, which arrives later through
            // UpdateGuardHandler.
            UpdateTeammates();
            UpdateGuardInfo();
            UpdateSweepInfo();
            // 重新获取守卫信息
            Singleton<GuardMode>.Instance.ApplyGuradInfo();
            // 重新获取队友信息
            if (Singleton<GuardMode>.Instance.curPage == 0)
            {
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
            // 关闭战力变化界面
            Singleton<ExperienceView>.Instance.CloseView();

            // 重设光效特效
            GameObject oldEffect = NGUITools.FindChild(effectBg, "effect");
            if (oldEffect != null)
            {
                UnityEngine.Object.Destroy(oldEffect);
            }
            effectObj = null;

            string url = UrlUtils.GetMainEffectUrl("20032");
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                                                             {
                                                                 if (obj1 != null)
                                                                 {
                                                                     // The load is async and the view is destroyed on
                                                                     // close (isDestroy), so the callback stops if the
                                                                     // parent or panel no longer exists.
                                                                     if (effectBg == null || gameObject == null)
                                                                     {
                                                                         return;
                                                                     }

                                                                     GameObject effectObject = UnityEngine.Object.Instantiate(obj1) as GameObject;
                                                                     CommonEffectControler.DoGameObject(effectObject, url);
                                                                     // The clone stays inactive while it is reparented
                                                                     // and placed, and is switched on only once its
                                                                     // transform is set.
                                                                     effectObject.SetActive(false);
                                                                     effectObject.name = "effect";
                                                                     effectObject.transform.parent = effectBg.transform;
                                                                     effectObject.transform.localPosition = Vector3.zero;
                                                                     effectObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                                                                     effectObject.transform.localEulerAngles = Vector3.zero;
                                                                     effectObject.SetActive(true);
                                                                     NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("Viewport"));
                                                                     // A transform scale does not shrink particle start
                                                                     // size or speed, so each system's values are
                                                                     // multiplied by the same 0.1 to match the shrunken
                                                                     // effect.
                                                                     Vector3 scale = effectObject.transform.localScale;
                                                                     ParticleSystem[] pss = effectObject.GetComponentsInChildren<ParticleSystem>(true);
                                                                     foreach (var ps in pss)
                                                                     {
                                                                         ps.startSize *= scale.x;
                                                                         ps.startSpeed *= scale.x;
                                                                     }
                                                                     effectObj = effectObject;

                                                                     // If the teammate select window is already showing,
                                                                     // the new effect starts hidden.
                                                                     if(Singleton<GuardSelectView>.Instance.gameObject != null && Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy)
                                                                     {
                                                                         effectObj .SetActive(false);
                                                                     }
                                                                 }
                                                             }, null, true, true);
        }

        private void UpdateSweepInfo()
        {
            // Below level 48 only the tip is shown; from 48 up the sweep panel shows the bag count
            // of item 100002 against 10, in red under 10 and in green at 10 or more.
            if (MeVo.instance.Level >= 48)
            {
                sweep.SetActive(true);
                sweepTip.SetActive(false);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002u);
                if (count < 10)
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_400") + ColorUtils.GetColorText("[db0d0d]", count + "/10");
                }
                else
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_500") + ColorUtils.GetColorText("[03cc04]", count + "/10");
                }
            }
            else
            {
                sweep.SetActive(false);
                sweepTip.SetActive(true);
            }
        }

        /// <summary>
        /// Closing the main panel also closes the teammate select window it may have opened.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            Singleton<GuardSelectView>.Instance.CloseView();
        }

        /// <summary>
        /// Callback for a finished monster load. If the view has closed meanwhile the display is
        /// disposed and nothing else runs; otherwise it is parented under monsterBg[monsterIndex],
        /// which Init's lambda has just set to this monster's slot.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, int radio, float rotation)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            display.GoBase.transform.parent = monsterBg[monsterIndex++].transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = new Vector3(10, -40, 0);
            // Scale is 60 units times radio percent; radio 100 gives 60, radio 72 gives 43.2.
            display.GoBase.transform.localScale = new Vector3(60, 60, 60) * radio * 0.01f;
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);

            // The monster's AI controller is removed so the model only sits on the panel.
            MonsterAiController controller = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != controller)
            {
                UnityEngine.Object.Destroy(controller);
            }
        }

        /// <summary>
        /// Refreshes all three slots from GuardMode.selectTeammates; a null entry means the slot is
        /// empty.
        /// </summary>
        private void UpdateTeammates()
        {
            for (int i = 0; i < 3; i++)
            {
                UpdateTeammate(i, Singleton<GuardMode>.Instance.selectTeammates[i]);
            }
        }

        /// <summary>
        /// Shows slot i as empty (number image and "GuardMainView_100" plus i + 1, e.g. "…3" for i
        /// = 2, and its model disposed) or as filled with the teammate's name, job head sprite and
        /// a fresh role model.
        /// </summary>
        private void UpdateTeammate(int i, PCustomDataType.PDefendTeammate playerVo)
        {
            if (playerVo == null)
            {
                numImages[i].gameObject.SetActive(true);
                teammateNames[i].text = LanguageManager.GetWord("GuardMainView_100") + (i + 1);
                teammateTips[i].gameObject.SetActive(true);
                teammateHeads[i].gameObject.SetActive(false);
                roleNames[i].gameObject.SetActive(false);

                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
            }
            else
            {
                numImages[i].gameObject.SetActive(false);
                roleNames[i].gameObject.SetActive(true);
                // The same name goes to the teammate list label and to the label over the boss
                // slot.
                teammateNames[i].text = roleNames[i].text = playerVo.name;
                teammateTips[i].gameObject.SetActive(false);
                teammateHeads[i].gameObject.SetActive(true);
                teammateHeads[i].spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);

                // Any model already in the slot is disposed first, so changing a teammate never
                // leaves two models under the same slot.
                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
                // The model is parented at once and again in LoadRoleCallBack once loading
                // finishes; the callback also sets position, rotation and scale.
                RoleModels[i] = new RoleDisplay();
                RoleModels[i].CreateRole(playerVo.job, playerVo.weapon, playerVo.weaponStar, playerVo.fashion, playerVo.fashionStar, playerVo.wing, playerVo.wingAwakeLevel,
                                        (go) => { LoadRoleCallBack(go, i); });
                RoleModels[i].GoBase.transform.parent = tzImages[i].gameObject.transform;
            }
        }


        /// <summary>
        /// Called when slot index's role has loaded: places it under that slot's tz sprite at the
        /// origin, turned by playerRotations[index] and scaled to 55; its BoxCollider is turned
        /// off.
        /// </summary>
        public void LoadRoleCallBack(GameObject go, int index)
        {
            RoleModels[index].GoBase.transform.parent = tzImages[index].gameObject.transform;
            NGUITools.SetActive(RoleModels[index].GoBase, true);
            RoleModels[index].GoBase.transform.localPosition = new Vector3(0, 0, 0);
            RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(playerRotations[index], Vector3.up);
            RoleModels[index].GoBase.transform.localScale = new Vector3(55, 55, 55);
            RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
            RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Sends one fast fight for copy 40002 and opens the waiting view tied to the sweep button;
        /// the result comes back as UPDATE_GUARD_SWEEP in UpdateGuardHandler.
        /// </summary>
        private void ConfrimSweep()
        {
            Singleton<CopyPointMode>.Instance.ApplyFastFight(40002u, 1);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSweep);
        }

        private void SweepOnClick(GameObject go)
        {
            // With fewer than 10 of item 100002 the player is asked to confirm a diamond cost
            // before the sweep; with 10 or more it starts at once.
            var currentCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002u);
            if (currentCount < 10)
            {
                var name = BaseDataMgr.instance.getGoodsVo(100002u).name;
                string noEnoughDaimons = BaseDataMgr.instance.GetSysPriceVos(1100u).diam;
                // Cost = first integer parsed from the price entry's diam string × missing items;
                // a first value of 5 with 7 items held gives 5 × 3 = 15.
                string requireDaimons = StringUtils.GetStringToInt(noEnoughDaimons)[0].ToString();
                int needDiamonds = int.Parse(requireDaimons)*(10 - currentCount);
                string[] text =
                {
                    name.ToString(), needDiamonds.ToString()
                };
                var msg = string.Format(LanguageManager.GetWord("FastFightView_700"), text);
                ConfirmMgr.Instance.ShowCommonAlert2(msg, "DAMIN_SD", ConfrimSweep, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfrimSweep();
            }
            
        }

        /// <summary>
        /// Nothing happens outside the allowed entry time; inside it, an OK/Cancel prompt may come
        /// first, and only confirming sends the start request.
        /// </summary>
        private void BeginOnClick(GameObject go)
        {
            if (Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                if (Singleton<GuardMode>.Instance.CheckNeedTips())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuardMainView_200"), "OK_CANCEL", ConfirmBegin);
                }
                else
                {
                    ConfirmBegin();
                }
            }
        }

        private void ConfirmBegin()
        {
            Singleton<GuardMode>.Instance.ApplyStartChallenge();
        }

        /// <summary>
        /// Entry point for the teammate select window: writes the choice into GuardMode so it
        /// persists, then redraws just that slot.
        /// </summary>
        public void SelectRole(int index, PCustomDataType.PDefendTeammate playInfo)
        {
            Singleton<GuardMode>.Instance.selectTeammates[index] = playInfo;
            UpdateTeammate(index, Singleton<GuardMode>.Instance.selectTeammates[index]);
        }

        // 队员选择按钮
        private void TeammateOnClick(GameObject go)
        {
            bool canPass = Singleton<GuardMode>.Instance.CheckEnterTime();
            if (!canPass)
            {
                return;
            }
            // The loop stops at the clicked button's position, and that slot index is passed to
            // the select window.
            int index = 0;
            for (index = 0; index < teammateButtons.Count; index++)
            {
                if (go == teammateButtons[index].gameObject)
                {
                    break;
                }
            }
            Singleton<GuardSelectView>.Instance.OpenView(index);
        }

        /// <summary>
        /// Subscription and removal must stay paired so a closed view does not keep receiving
        /// GuardMode updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdateGuardHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdateGuardHandler;
        }

        /// <summary>
        /// Copy info redraws the time label; a sweep result redraws the sweep count, then queues
        /// every reward item and every extra reward into the new-items alert before addComplete
        /// shows them.
        /// </summary>
        private void UpdateGuardHandler(object sender, int code)
        {
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_COPY_INFO)
            {
                UpdateGuardInfo();
            }
            else if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_SWEEP)
            {
                UpdateSweepInfo();
                if (Singleton<GuardMode>.Instance.SweepMsg != null)
                {
                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.reward.Count; i++)
                    {
                        for (int j = 0; j < Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                        {
                            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].key, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].val);
                        }
                    }
                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.extraReward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].key, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].val);
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
            }
        }

        private void UpdateGuardInfo()
        {
            // Shows used/max times in green, e.g. "…2/5".
            timeInfo.text = LanguageManager.GetWord("GuardMainView_300") + "[03cc04]" + Singleton<GuardMode>.Instance.useTime + "/" + Singleton<GuardMode>.Instance.maxTime + "[-]";
        }

        /// <summary>
        /// Toggles every loaded role model, every monster model and the light effect; returns early
        /// if Init has not yet built the model arrays.
        /// </summary>
        public void ShowModel(bool value)
        {
            if (RoleModels == null || MonsterModels == null)
            {
                return;
            }

            for (int i = 0; i < RoleModels.Length; i++)
            {
                if (RoleModels[i]!=null)
                {
                    RoleModels[i].GoBase.SetActive(value);
                }
            }
            for (int i = 0; i < MonsterModels.Length; i++)
            {
                if (MonsterModels[i] != null)
                {
                    MonsterModels[i].GoBase.SetActive(value);
                }
            }
            if(effectObj != null)
                effectObj.SetActive(value);
 
        }
    }
}
