/*
 * Builds the main screen's bottom-right function bar and keeps it current. Init finds the buttons
 * and wires each one to close all views and open a module view. Update refreshes the red dots and
 * the experience bar once per second from module state. Which buttons show depends on how far the
 * current main task has got compared with guide records. Opened buttons are laid out leftward from
 * rightX, and the background slides right by the width of the hidden ones. While a guide flies a
 * button in, the new positions are handed to GuideView.Instance.moveButtons instead of being
 * applied at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.module.Task;
using com.game.module.DailyGoal;
using com.game.module.marry;
using com.game.module.Mail;
using com.game.module.test;
using com.game.module.PrimordialSpirit;
using com.game.module.Mall;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Guild;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Assets.Scripts.com.game.module.Alchemy.Medicine;
using Com.Game.Module.GoldSilverIsland;
using Com.Game.Module.GoldHit;
using Com.Game.Module.Trump;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;


namespace com.game.module.main
{
    public class MainBottomRightView : BaseView<MainBottomRightView>
    {
        /// <summary>
        /// X of the first opened button in _allButtons; each later opened button is placed further
        /// left from here.
        /// </summary>
        public const float rightX = 243f;
        public bool IsOpen = true;
        public System.Action BeforeClickKongzhiButton;

        public Button btnMrfl;
        public Button btnBeibao;
        public Button btnZongpai;
        public Button btnYuanshen;
        public Button btnFabao;
        public Button btnMount;
        public Button btnLianbaolu;
        public Button btnShangCheng;

        public UIToggle ckb_kongzhi;

        bool isOpenHandle = false;

        UIPlayTween[] kongzhiPlays;
        UITweener kongzhiTween;

        UISprite hhhd_Mrfl;
        UISprite hhhd_Zongpai;
        UISprite hhhd_Yuanshen;
        UISprite hhhd_Fabao;
        UISprite hhhd_Mount;
        UISprite hhhd_Lianbaolu;
        UISprite hhhd_ShangCheng;
        UISlider slExp;
        UILabel labExp;

        /// <summary>
        /// Fixed order in which buttons are laid out, starting from the right edge.
        /// </summary>
        List<Button> _allButtons;
        /// <summary>
        /// Rebuilt on every UpdateButtonOpenStatus call; it holds the subset of _allButtons that is
        /// currently unlocked.
        /// </summary>
        List<Button> _openedButtons;
        /// <summary>
        /// Maps a button to a SysGuideVo id whose condition names the task that unlocks it; buttons
        /// missing here are always open.
        /// </summary>
        Dictionary<Button, int> _buttonGuideRelation;

        private GameObject funcBg;
        /// <summary>
        /// Background x read once in Init; every layout starts from this value, so repeated layouts
        /// do not pile up offsets.
        /// </summary>
        private float startFuncBgX;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            slExp = FindInChild<UISlider>("exp");
            labExp = FindInChild<UILabel>("exp/Label");
            btnMrfl = FindInChild<Button>("btn_richang");
            btnBeibao = FindInChild<Button>("btn_beibao");
            btnZongpai = FindInChild<Button>("btn_zongpai");
            btnYuanshen = FindInChild<Button>("btn_yuanshen");
            btnFabao = FindInChild<Button>("btn_fabao");
          btnMount =   FindInChild<Button>("btn_mount");
            btnLianbaolu = FindInChild<Button>("btn_lianbaolu");
            btnShangCheng = FindInChild<Button>("btn_shangcheng");
            funcBg = this.FindChild("bg");
            // Must follow the funcBg lookup, and must run before InitButtonOpen, which lays out
            // from this value.
            startFuncBgX = this.funcBg.transform.localPosition.x;
            btnMrfl.onClick = MrifOnClick;
            btnBeibao.onClick = BagOnClick;
            btnZongpai.onClick = GongHuiOnClick;
            btnYuanshen.onClick = YuanshenOnClick;
            btnFabao.onClick = FabaoOnClick;
            btnMount.onClick=MountOnClick;
            btnLianbaolu.onClick = AlchemyOnClick;
            btnShangCheng.onClick = ShangChengOnClick;
            Singleton<GoldSilverIslandMode>.Instance.StartTips();
            Singleton<GoldHitMode>.Instance.StartTips();
            hhhd_Mrfl = NGUITools.FindInChild<UISprite>(btnMrfl.gameObject, "hhhd");
            hhhd_Zongpai = NGUITools.FindInChild<UISprite>(btnZongpai.gameObject, "hhhd");
            hhhd_Yuanshen = NGUITools.FindInChild<UISprite>(btnYuanshen.gameObject, "hhhd");
            hhhd_Fabao = NGUITools.FindInChild<UISprite>(btnFabao.gameObject, "hhhd");
            hhhd_Mount = NGUITools.FindInChild<UISprite>(btnMount.gameObject, "hhhd");
            hhhd_Lianbaolu = NGUITools.FindInChild<UISprite>(btnLianbaolu.gameObject, "hhhd");
            hhhd_ShangCheng = NGUITools.FindInChild<UISprite>(btnShangCheng.gameObject, "hhhd");

            // All red dots start hidden; the first Update tick sets their real state.
            NGUITools.SetActive(hhhd_Mrfl, false);
            NGUITools.SetActive(hhhd_Zongpai, false);
            NGUITools.SetActive(hhhd_Yuanshen, false);
            NGUITools.SetActive(hhhd_Fabao, false);
            NGUITools.SetActive(hhhd_Lianbaolu, false);
            NGUITools.SetActive(hhhd_ShangCheng, false);
            NGUITools.SetActive(hhhd_Mount, false);
            // Runs last because it needs every button field already assigned.
            InitButtonOpen();
        }

        private float nextShowTipsTime;
        public override void Update()
        {
            // nextShowTipsTime starts at 0, so the first frame refreshes; after that it refreshes
            // at most once per second.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                // Below level 15 these four dots are not touched, so they stay in whatever state
                // Init or SetButtonPosition left them (hidden).
                if (MeVo.instance.Level >= 15)
                {
                    NGUITools.SetActive(hhhd_Mrfl, DailyGoalMode.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(24, false));
                    NGUITools.SetActive(hhhd_Zongpai, Singleton<GuildMode>.Instance.ShowTips);
                    NGUITools.SetActive(hhhd_Yuanshen, Singleton<PrimordialSpiritModel>.Instance.ShowTips || Singleton<MedicineMode>.Instance.ShowTips);
                    // The shop dot shows while guide flag 41 is not yet set, or while the mall
                    // reports a VIP red point.
                    NGUITools.SetActive(hhhd_ShangCheng, !GuideManager.Instance.GetGuideFlag(41) || Singleton<MallMode>.Instance.VipRedPoint);
                }
                NGUITools.SetActive(hhhd_Lianbaolu, Singleton<AlchemyMode>.Instance.ShowTips || Singleton<MarkMode>.Instance.isMarkFree);
                NGUITools.SetActive(hhhd_Fabao, Singleton<TrumpMode>.Instance.ShowTips);
                // Fill ratio, for example exp 250 of expFull 1000 gives 0.25; the division is done
                // in float, so an expFull of zero gives no exception.
                float vv = (float)MeVo.instance.exp / MeVo.instance.expFull;
                // The slider is written only when the ratio differs from what it already shows.
                if (slExp.value != vv)
                {
                    slExp.value = vv;
                }
                labExp.text = MeVo.instance.exp + "/" + MeVo.instance.expFull;
            }
        }

        protected override void HandleAfterOpenView()
        {
            DailyGoalMode.Instance.GetInfoFromSever();
            DailyGoalMode.Instance.GetGrowInfoFromSever();
            Singleton<MedicineMode>.Instance.GetMedicineList();
            // On maps of type 7 and on marriage maps the whole bar is hidden after opening.
            if (AppMap.Instance.mapParser.MapVo.type == 7)
            {
                this.gameObject.SetActive(false);
            }
            if (AppMap.Instance.mapParser.IsMarryMap)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Does nothing while ckb_kongzhi is null; otherwise the toggle's value is written only
        /// when it differs from direction.
        /// </summary>
        public void ShriftBottomRight(bool direction)
        {
            if (ckb_kongzhi != null)
                if (ckb_kongzhi.value != direction)
                    ckb_kongzhi.value = direction;
        }

        #region 按钮开启

        void InitButtonOpen()
        {
            _openedButtons = new List<Button>();
            // Shop, bag and daily buttons have no guide entry, so CalculateOpenedButton always
            // counts them as opened.
            _allButtons = new List<Button> { btnShangCheng, btnYuanshen, btnBeibao, btnLianbaolu,btnMount, btnFabao, btnZongpai, btnMrfl };
            _buttonGuideRelation = new Dictionary<Button, int>();
            _buttonGuideRelation.Add(btnLianbaolu, 1);
            _buttonGuideRelation.Add(btnFabao, 26);
            _buttonGuideRelation.Add(btnYuanshen, 4);
            _buttonGuideRelation.Add(btnZongpai, 33);
            _buttonGuideRelation.Add(btnMount, 47);
            UpdateButtonOpenStatus();
        }

        /// <summary>
        /// flyBtn is a button a guide is flying in; passing null applies every position
        /// immediately. Nothing happens while there is no current main task.
        /// </summary>
        public void UpdateButtonOpenStatus(Button flyBtn = null)
        {
            if (Singleton<TaskModel>.Instance.CurrentMainTaskVo == null || this.gameObject == null)
                return;
            CalculateOpenedButton();
            SetButtonPosition(flyBtn);
        }

        void CalculateOpenedButton()
        {
            _openedButtons.Clear();
            var taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            // Progress key is taskId * 10 + trigger type, for example task 1203 with trigger 2
            // gives 12032.
            var taskOpenSell = (int)taskVo.TaskId * 10 + TaskUtil.GetTaskTriggerType(taskVo);
            for (int i = 0; i < _allButtons.Count; i++)
            {
                if (_buttonGuideRelation.ContainsKey(_allButtons[i]))
                {
                    var guideVo = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[_allButtons[i]]);
                    // The first element of the guide's condition is the unlocking task id; the
                    // guide's key is built the same way as taskOpenSell.
                    var condition = StringUtils.GetArrayStringToInt(guideVo.condition);
                    var taskId = condition[0]; //开启任务ID
                    var openSell = guideVo.trigger_type + taskId * 10;
                    // Strictly greater, so a button stays closed while the current key equals the
                    // guide's. For example, a guide for task 1200 with trigger 1 gives 12001, and
                    // 12032 > 12001 opens it.
                    if (taskOpenSell > openSell)
                        _openedButtons.Add(_allButtons[i]);
                }
                else
                {
                    _openedButtons.Add(_allButtons[i]);
                }
            }
        }

        void SetButtonPosition(Button flyBtn = null)
        {
            // position is the left edge of the last placed slot; each opened button steps it
            // further left.
            var position = rightX;
            var bgX = startFuncBgX;
            var index = 0;
            foreach (var btn in _allButtons)
            {
                UISprite nameUI = NGUITools.FindInChild<UISprite>(btn.gameObject, "name");
                if (_openedButtons.Contains(btn))
                {
                    var btnPos = btn.transform.localPosition;
                    if (flyBtn == null)
                    {
                        btn.SetActive(true);
                        // The first opened button keeps its prefab position. For example, if it is
                        // 60 wide, position becomes 243 - (30 + 18) = 195. A next button 80 wide
                        // is then centred at 195 - 40 = 155, and position becomes 155 - (40 + 18)
                        // = 97.
                        if (index > 0)
                        {
                            position -= nameUI.width / 2;
                            btnPos.x = position;
                            btn.transform.localPosition = btnPos;
                        }
                    }
                    else
                    {
                        // The button being flown in is kept hidden here, while all other opened
                        // buttons are shown.
                        btn.SetActive(flyBtn != btn);
                        if (index > 0)
                        {
                            position -= nameUI.width / 2;
                            if (btnPos.x != position)
                            {
                                btnPos.x = position;
                                if (flyBtn == btn)//飞入的直接先设置好位置
                                    btn.transform.localPosition = btnPos;
                                else                                         //其它按钮是消失的新出现的一起通过动画处理 
                                {
                                    // The indexer overwrites an earlier pending target, so only
                                    // the latest layout target is kept for each button.
                                    if (GuideView.Instance.moveButtons.ContainsKey(btn.gameObject))
                                        GuideView.Instance.moveButtons[btn.gameObject] = btnPos;
                                    else
                                        GuideView.Instance.moveButtons.Add(btn.gameObject, btnPos);
                                }
                            }
                        }
                    }
                    position -= (nameUI.width / 2 + 18);
                    index++;
                }
                else
                {
                    btn.SetActive(false);
                    // Each hidden button pushes the background right by its name width plus the
                    // same 18-unit gap used between buttons.
                    bgX += nameUI.width + 18;
                }

                // Every button's red dot is hidden after a relayout; Update shows it again within
                // a second if needed.
                UISprite hhhd_UISprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "hhhd");
                if (hhhd_UISprite != null)
                    NGUITools.SetActive(hhhd_UISprite, false);
            }
            //背景飞出
            Vector3 bgPos = funcBg.transform.localPosition;
            if (bgPos.x != bgX)
            {
                bgPos.x = bgX;
                // Without a fly-in, the background moves immediately; otherwise its target is
                // queued with the button moves.
                if (flyBtn == null)
                    funcBg.transform.localPosition = bgPos;
                else
                    GuideView.Instance.moveButtons.Add(funcBg, bgPos);
            }
        }

        #endregion

        void MrifOnClick(GameObject go)
        {
            // Each click handler first closes all open views, then opens its own target.
            ViewManager.CloseAllView(false, null);
            UIGuideConst.openByUIGuideID(58, null);
        }

        void BagOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<GoodsView>.Instance.OpenView();
        }

        void GongHuiOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<GuildView>.Instance.OpenView();
        }

        void YuanshenOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
        }

        void FabaoOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<TrumpView>.Instance.OpenView();
        }

        void MountOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
              MountView.Instance.OpenView();
        }

        void ShangChengOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            MallShopView.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.Limit);
        }

        void AlchemyOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            AlchemyView.Instance.OpenView();
        }

        void PaiHangOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            TopListView.Instance.OpenView();
        }

        void YingXiongBOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            ArenaView.Instance.OpenArenaMainView();
        }

        /// <summary>
        /// Subscribes the same handlers that CancelUpdateHandler removes; the two lists must stay
        /// paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<GoldSilverIslandMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<GoldHitMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<ArenaMode>.Instance.dataUpdated += UpdateArena;
            MeVo.instance.DataUpdated += MeVODataHandle;
            Singleton<SkillMode>.Instance.dataUpdated += MeVODataHandle;
            Singleton<RoleMode>.Instance.dataUpdated += RoleUpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<GoldSilverIslandMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<GoldHitMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<ArenaMode>.Instance.dataUpdated -= UpdateArena;
            MeVo.instance.DataUpdated -= MeVODataHandle;
            Singleton<SkillMode>.Instance.dataUpdated -= MeVODataHandle;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleUpdateHandle;
        }
        void RoleUpdateHandle(object sender, int code)
        {
             // On a player level-up, the medicine tips are checked again.
             if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
           {
                 Singleton<MedicineMode>.Instance.checkMedicineTips();
            }
        }

        void MeVODataHandle(object sender, int code)
        {
            // On a VIP level change, the mall's VIP state is reset and its red point recomputed;
            // that red point feeds the shop dot in Update.
            if (MeVo.DataVIPLevelUpdate == code)
            {
                Singleton<MallMode>.Instance.IsOpenVIP = false;
                Singleton<MallMode>.Instance.CheckVipRedPoint();
            }
        }

        void SetControlButtonTips()
        {
        }
        void UpdateArena(object sender, int code)
        {
            if (code == Singleton<ArenaMode>.Instance.UPDATE_RED_POINT)
            {
            }
        }
    }
}
