/*
 * Drives a tabbed equipment panel: a strengthen page built from this prefab's own controls, plus
 * rune, polish, mark and refine pages run by singleton sub-views whose GameObjects are bound to
 * child nodes in Init. A tab toggle fires TabViewOnClick, which checks whether the function is
 * open and hands the tab to setClickNavState; that method shows one page, closes the others and
 * reparents the shared EquipList under the active page. Choosing an equipment while the strengthen
 * tab is active runs onEquipClicked. It fills the labels and material slots and sets the mode,
 * shortfall and cost fields that the button handlers read before they call AlchemyControl. Public
 * update methods re-run onEquipClicked when given the id of the equipment on show.
 * RegisterUpdateHandler and CancelUpdateHandler add and remove the same five handlers as a pair.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
namespace Assets.Scripts.com.game.module.Alchemy
{
    /// <summary>
    /// Most state lives in fields that onEquipClicked rewrites for the selected equipment. The
    /// button handlers and the gold and success-rate handlers only read those fields, so they act
    /// on whatever was selected last.
    /// </summary>
    class AlchemyView : BaseView<AlchemyView> 
    {
        #region member variables
        private UILabel txtTitle;
        public Button btnClose;

        private UIToggle chkEquipment;
        public UIToggle chkRune;
        public UIToggle chkPolish;
        public UIToggle chkMark;
        public UIToggle chkRefine;

        private UIWidgetContainer rules;

        private GameObject hhhd_rune;
        private GameObject hhhd_qianghua;
        private GameObject hhhd_mark;

        /// <summary>
        /// The values skip 2. Nothing in this file converts these values to numbers; the code only
        /// compares them by name against currentClickNavID.
        /// </summary>
        public enum NAVIGATION_TYPE : int
        {
            NAV_ALCHEMY = 1,
            NAV_FUWEN = 3,
            NAV_POLISH  = 4,
            NAV_MARK = 5,
            NAV_REFINE = 6
        }

        //装备强化界面元素
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;

        /// <summary>
        /// True while the selected equipment is below its strengthen cap, so btnCer and btnStren10
        /// send strengthen requests. False at the cap, where btnUpgrade takes over and doEquipStren
        /// sends an upgrade. updateGoldHandler and updateAlchemyEquipSuccessRate also branch on it.
        /// </summary>
        private bool _isStrenMode = true;
        private GameObject objEquipmentIntensify;
        private ItemContainer material1Container;
        private ItemContainer material2Container;
        private ItemContainer mainColorGoodsContainer;
        private UISprite equipIcon;
        private UILabel lblPropValue;
        private UILabel lblLevelAndName;
        private UILabel lblMaterial1Count;
        private UILabel lblMaterial2Count;
        public Button btnCer;
        public Button btnStren10;
        public Button btnUpgrade;
        private UILabel topTip;
        private Button btnColor;
        private UILabel lblTipValue;
        private UILabel lblTipColor;
        private UILabel lblColorFull;

        private GameObject colorUpGo;

        private UISlider colorProgressBar;
        private UILabel lblProgressValue;

        private UILabel lblEquipTotalPower;

        /// <summary>
        /// The equipment shown on the strengthen page. It is null until one is chosen, and Reset
        /// and HandleBeforeCloseView set it back to null.
        /// </summary>
        private ItemContainer currentStrenItemContainer;

        /// <summary>
        /// The strengthen table row for the next level, set only in strengthen mode.
        /// updateAlchemyEquipSuccessRate needs it to print the base success rate.
        /// </summary>
        private SysStrenthVo _currentStenthVo;
        private ItemContainer currentColorItemContainer;
        /// <summary>
        /// Extra success percentage last received through updateAlchemyEquipSuccessRate. It is
        /// printed next to the base rate.
        /// </summary>
        private uint currentSuccessRate;
        /// <summary>
        /// True when the next strengthen level would exceed the number of rows in the strengthen
        /// table. doEquipStren then shows a message instead of sending a request.
        /// </summary>
        private bool _isFullAlchemyLevel;
        /// <summary>
        /// Each flag is true when the bag holds fewer of the matching material than required. The
        /// click handlers then open GoodsGuideToGetView for that goods id instead of sending a
        /// request.
        /// </summary>
        private bool _isGoodsLuck1;
        private bool _isGoodsLuck2;
        private bool _isGoodsLuck3;

        /// <summary>
        /// Goods ids passed to GoodsGuideToGetView when the matching flag above is set.
        /// </summary>
        private uint goodsIdLuck1;
        private uint goodsIdLuck2;
        private uint goodsIdLuck3;
        /// <summary>
        /// Silver cost of the next strengthen, read from the table column for the equipment's
        /// position. doEquipStren checks it with GoodsConst.isGoldEnough and updateGoldHandler
        /// compares it with MeVo gold.
        /// </summary>
        private int currentGoldConsume;

        /// <summary>
        /// Time.time after which Update next refreshes the strengthen tab marker.
        /// </summary>
        private float nextShowTipsTime;

        /// <summary>
        /// Id and required count of the second upgrade material, kept so that updateGoldHandler can
        /// recolour its label without parsing the material string again.
        /// </summary>
        private uint material2Count;
        private uint material2Id;

        #endregion


        #region override properties

        public override string url
        {
            get { return "UI/Alchemy/Alchemy.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// EquipList is detached first when it sits under objEquipmentIntensify, so the shared list
        /// is no longer inside this view's hierarchy when base.Destroy runs. The sub-view
        /// singletons are cleared after that.
        /// </summary>
        public override void Destroy()
        {
            if (Singleton<EquipList>.Instance.gameObject != null
                && Singleton<EquipList>.Instance.gameObject.transform.parent != null
                && Singleton<EquipList>.Instance.gameObject.transform.parent.gameObject == objEquipmentIntensify)
            {
                Singleton<EquipList>.Instance.gameObject.transform.parent =null;
            }

            base.Destroy();

            Singleton<EquipmentUpAlert>.Instance.Clear();
            Singleton<PolishView>.Instance.Clear();
            Singleton<RuneView>.Instance.Clear();
            Singleton<MarkView>.Instance.Clear();
        }
        /// <summary>
        /// The upgrade alert shares this prefab, so it is closed before the base view closes.
        /// </summary>
        public override void CloseView()
        {
            Singleton<EquipmentUpAlert>.Instance.CloseView();
            base.CloseView();
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return (int)PanelIdEnum.Material; }
        }

        #endregion


        #region override methods

        /// <summary>
        /// Sub-view GameObjects are bound before any tab can open them. chkEquipment.value is set
        /// before the onChange handlers are attached at the end of this method.
        /// </summary>
        protected override void Init()
        {

            #region
            txtTitle = FindInChild<UILabel>("bg/title_bg/title");

            btnClose = FindInChild<Button>("btn_close");
            // EquipList is shared with the sub-views and opened by this view, so it is closed
            // explicitly together with this view.
            btnClose.onClick += (go) =>
            {
                Singleton<EquipList>.Instance.CloseView();
                CloseView();
            };

            rules = FindInChild<UIWidgetContainer>("rule");
            // Shows a rules window only on the mark and refine tabs. setClickNavState makes the
            // rules widget visible only on those two tabs.
            rules.onClick = (_) =>
            {
                if (currentClickNavID == NAVIGATION_TYPE.NAV_MARK) RulesView.instance.ShowWindow((int)ModuleEnum.Mark, null);
                else if (currentClickNavID == NAVIGATION_TYPE.NAV_REFINE) RulesView.instance.ShowWindow((int)ModuleEnum.Refine, null);
            };
            rules.SetActive(false);

            chkEquipment = FindInChild<UIToggle>("function/chb_menu_zhuangbei");
            chkRune = FindInChild<UIToggle>("function/chb_menu_Fuwen");
            chkPolish = FindInChild<UIToggle>("function/chb_menu_xilian");
            chkMark = FindInChild<UIToggle>("function/chb_menu_mark");
            chkRefine = FindInChild<UIToggle>("function/chb_menu_refine");

            // The mark and refine tabs are hidden unless GameConfig reports their function as
            // open.
            chkMark.SetActive(GameConfig.isFuncOpen((int)ModuleEnum.Mark));
            chkRefine.SetActive(GameConfig.isFuncOpen((int)ModuleEnum.Refine));

            // Each of the three tabs has a "hhhd" child that Update, HandleAfterOpenView and the
            // data handlers switch on and off. All three start hidden.
            hhhd_qianghua = NGUITools.FindChild(chkEquipment.gameObject, "hhhd");
            hhhd_rune = NGUITools.FindChild(chkRune.gameObject, "hhhd");
            hhhd_mark = NGUITools.FindChild(chkMark.gameObject, "hhhd");

            hhhd_qianghua.SetActive(false);
            hhhd_rune.SetActive(false);
            hhhd_mark.SetActive(false);
            #endregion

            #region equip strength
            lblPropValue = FindInChild<UILabel>("EquipmentIntensify/right/propValue");
            lblLevelAndName = FindInChild<UILabel>("EquipmentIntensify/right/levelAndName");
            lblMaterial1Count = FindInChild<UILabel>("EquipmentIntensify/right/material1_count");
            lblMaterial2Count = FindInChild<UILabel>("EquipmentIntensify/right/material2_count");

            btnCer = FindInChild<Button>("EquipmentIntensify/right/btn_cer");
            // btnCer and btnUpgrade share one handler, because doEquipStren branches on
            // _isStrenMode to either strengthen or upgrade.
            btnCer.onClick = onCerClicked;

            btnUpgrade = FindInChild<Button>("EquipmentIntensify/right/btn_upgrade");
            btnUpgrade.onClick = onCerClicked;

            topTip = FindInChild<UILabel>("EquipmentIntensify/right/topTip");
            NGUITools.SetActive(topTip, false);

            btnStren10 = FindInChild<Button>("EquipmentIntensify/right/btn_stren_10");
            btnStren10.onClick += onStren10Clicked;

            btnColor = FindInChild<Button>("EquipmentIntensify/right/colorUp/btn_color");
            btnColor.onClick = onColorClicked;

            lblTipValue = FindInChild<UILabel>("EquipmentIntensify/right/tip");
            lblTipColor = FindInChild<UILabel>("EquipmentIntensify/right/colorUp/colortip");
            lblColorFull = FindInChild<UILabel>("EquipmentIntensify/right/colorFull");
            NGUITools.SetActive(lblColorFull, false);
            colorUpGo = FindChild("EquipmentIntensify/right/colorUp");
            colorUpGo.SetActive(true);
            objEquipmentIntensify = FindChild("EquipmentIntensify");

            // The sub-view singletons take their GameObjects from children of this prefab. They
            // start inactive until setClickNavState opens one.
            Singleton<EquipmentUpAlert>.Instance.gameObject = FindChild("EquipmentUpAlert");
            Singleton<EquipmentUpAlert>.Instance.gameObject.SetActive(false);

            Singleton<PolishView>.Instance.gameObject = FindChild("Polish");
            Singleton<PolishView>.Instance.gameObject.SetActive(false);

            Singleton<RuneView>.Instance.gameObject = FindChild("Rune");
            Singleton<RuneView>.Instance.gameObject.SetActive(false);

            Singleton<MarkView>.Instance.gameObject = FindChild("Mark");
            Singleton<MarkView>.Instance.gameObject.SetActive(false);

            Singleton<RefineView>.Instance.gameObject = FindChild("Refine");
            Singleton<RefineView>.Instance.gameObject.SetActive(false);

            GameObject itemGO = null;
           
            itemGO = FindChild("EquipmentIntensify/right/material1");
            material1Container = NGUITools.AddMissingComponent<ItemContainer>(itemGO);
            itemGO = FindChild("EquipmentIntensify/right/material2");
            material2Container = NGUITools.AddMissingComponent<ItemContainer>(itemGO);
            itemGO = FindChild("EquipmentIntensify/right/colorUp/colorGood");
            mainColorGoodsContainer = NGUITools.AddMissingComponent<ItemContainer>(itemGO);

            equipIcon = FindInChild<UISprite>("EquipmentIntensify/right/equipIcon");
            colorProgressBar = FindInChild<UISlider>("EquipmentIntensify/right/colorUp/psb_gundongtiao");
            lblProgressValue = FindInChild<UILabel>("EquipmentIntensify/right/colorUp/psb_gundongtiao/value");

            lblEquipTotalPower = FindInChild<UILabel>("EquipmentIntensify/right/total_power");

            // Each material slot is initialised and then shown with the empty icon until an
            // equipment is selected.
            material1Container.initContainer();
            material2Container.initContainer();
            mainColorGoodsContainer.initContainer();

            Singleton<ItemManager>.Instance.InitItem(material1Container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);
            Singleton<ItemManager>.Instance.InitItem(material2Container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);
            Singleton<ItemManager>.Instance.InitItem(mainColorGoodsContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);

            objEquipmentIntensify.SetActive(true);
            chkEquipment.value = true;
            #endregion

            #region event handle
            EventDelegate.Add(chkEquipment.onChange, TabViewOnClick);
            EventDelegate.Add(chkRune.onChange, TabViewOnClick);
            EventDelegate.Add(chkPolish.onChange, TabViewOnClick);
            EventDelegate.Add(chkMark.onChange, TabViewOnClick);
            EventDelegate.Add(chkRefine.onChange, TabViewOnClick);
            #endregion
            Reset();
        }

        /// <summary>
        /// The null check skips everything until Init has found the labels. After that, Reset
        /// blanks every strengthen-page text, empties the progress bar and drops the current
        /// selection.
        /// </summary>
        public void Reset()
        {
            if (lblLevelAndName != null)
            {
                lblLevelAndName.text = string.Empty;
                lblPropValue.text = string.Empty;
                lblMaterial1Count.text = string.Empty;
                lblMaterial2Count.text = string.Empty;
                lblTipValue.text = string.Empty;
                lblTipColor.text = string.Empty;
                colorProgressBar.value = 0f;
                lblProgressValue.text = string.Empty;
                lblEquipTotalPower.text = string.Empty;
                currentStrenItemContainer = null;
            }
        }

        /// <summary>
        /// Waits one frame and then turns the toggle on. Its onChange handler then runs
        /// TabViewOnClick for the remembered tab.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes every sub-view and the shared EquipList, and drops the selection, so that the
        /// next open starts from a fresh selection.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            currentStrenItemContainer = null;
            Singleton<EquipList>.Instance.CloseView();
            Singleton<PolishView>.Instance.CloseView();
            Singleton<RuneView>.Instance.CloseView();
            Singleton<MarkView>.Instance.CloseView();
            Singleton<RefineView>.Instance.CloseView();
        }
     

        /// <summary>
        /// onChange fires for the toggle being turned off as well as the one being turned on; only
        /// the one being turned on does any work. When CheckOpenState fails, currentClickNavID
        /// keeps its old value but b is still set. For example, clicking a locked polish tab while
        /// on the strengthen tab calls setClickNavState(NAV_ALCHEMY), which turns chkEquipment back
        /// on.
        /// </summary>
        private void TabViewOnClick()
        {
            bool b = false;
            UIToggle o = UIToggle.current;
            if (o.Equals(chkEquipment))
            {
                if (UIToggle.current.value) { currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY; b = true; }
            }
            else if (o.Equals(chkPolish))
            {
                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenEnum.equipPolish,true))
                    {
                        currentClickNavID = NAVIGATION_TYPE.NAV_POLISH;
                    }
                    b = true;
                }
            }
            else if (o.Equals(chkRune))
            {
                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenEnum.equipBless,true))
                    {
                        currentClickNavID = NAVIGATION_TYPE.NAV_FUWEN;
                    }
                    b = true;
                }
            }
            else if (o.Equals(chkMark))
            {
                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenEnum.equipMark,true))
                    {
                        currentClickNavID = NAVIGATION_TYPE.NAV_MARK;
                    }
                    b = true;
                }
            }
            else if (o.Equals(chkRefine))
            {
                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenEnum.equipRefining, true))
                    {
                        currentClickNavID = NAVIGATION_TYPE.NAV_REFINE;
                    }
                    b = true;
                }
            }
            if (b) setClickNavState(currentClickNavID);
        }

        /// <summary>
        /// Each branch turns its own toggle on, so the toggles match currentClickNavID even when a
        /// locked tab was clicked. It then closes the other sub-views, opens its own page and sets
        /// the title.
        /// </summary>
        private void setClickNavState(NAVIGATION_TYPE type)
        {
            switch (type)
            {
                case NAVIGATION_TYPE.NAV_ALCHEMY:
                    chkEquipment.value = true;
                    objEquipmentIntensify.SetActive(true);

                    Singleton<PolishView>.Instance.CloseView();
                    Singleton<RuneView>.Instance.CloseView();
                    Singleton<MarkView>.Instance.CloseView();
                    Singleton<RefineView>.Instance.CloseView();

                    // The list is only reparented and opened when it is closed or sits under
                    // another page, so re-selecting the same tab does not reopen it. It is
                    // unregistered from ViewManager before opening; this view closes it itself.
                    if (!Singleton<EquipList>.Instance.IsOpened
                        || Singleton<EquipList>.Instance.parent != objEquipmentIntensify.transform)
                    {
                        Singleton<EquipList>.Instance.setParent(objEquipmentIntensify.transform, EquipList.OpenMode.AlchemyViewMode);
                        ViewManager.UnRegister(Singleton<EquipList>.Instance);
                        Singleton<EquipList>.Instance.OpenView();
                    }
                    // The strengthen page picks its first equipment here. Polish uses its own
                    // setFirstSelectEquipment, and refine picks none.
                    setFirstSelectEquipment();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_100");
                    break;
                case NAVIGATION_TYPE.NAV_FUWEN:
                    chkRune.value = true;
                    // The rune branch, like the mark branch, leaves EquipList under whichever
                    // parent it had last.
                    objEquipmentIntensify.SetActive(false);

                    Singleton<PolishView>.Instance.CloseView();
                    Singleton<RuneView>.Instance.CloseView();
                    Singleton<MarkView>.Instance.CloseView();
                    Singleton<RefineView>.Instance.CloseView();

                    Singleton<RuneView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_200");
                    break;
                case NAVIGATION_TYPE.NAV_POLISH:
                    chkPolish.value = true;
                    objEquipmentIntensify.SetActive(false);

                    Singleton<RuneView>.Instance.CloseView();
                    Singleton<PolishView>.Instance.OpenView();
                    Singleton<MarkView>.Instance.CloseView();
                    Singleton<RefineView>.Instance.CloseView();

                    // Same reparent rule as the strengthen branch, but with PolishView's
                    // GameObject as the parent and PolishMode as the open mode.
                    if (!Singleton<EquipList>.Instance.IsOpened
                        || Singleton<EquipList>.Instance.parent != Singleton<PolishView>.Instance.gameObject.transform)
                    {
                        Singleton<EquipList>.Instance.setParent(Singleton<PolishView>.Instance.gameObject.transform, EquipList.OpenMode.PolishMode);
                        ViewManager.UnRegister(Singleton<EquipList>.Instance);
                        Singleton<EquipList>.Instance.OpenView();
                    }
                    Singleton<PolishView>.Instance.setFirstSelectEquipment();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_300");
                    break;
                case NAVIGATION_TYPE.NAV_MARK:
                    chkMark.value = true;
                    objEquipmentIntensify.SetActive(false);

                    Singleton<RuneView>.Instance.CloseView();
                    Singleton<PolishView>.Instance.CloseView();
                    Singleton<RefineView>.Instance.CloseView();

                    Singleton<MarkView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2100");
                    break;
                case NAVIGATION_TYPE.NAV_REFINE:
                    chkRefine.value = true;
                    objEquipmentIntensify.SetActive(false);

                    Singleton<RuneView>.Instance.CloseView();
                    Singleton<PolishView>.Instance.CloseView();
                    Singleton<MarkView>.Instance.CloseView();

                    Singleton<RefineView>.Instance.OpenView();
                    // RefineView is opened before EquipList is moved under its GameObject in
                    // RefineMode.
                    if (!Singleton<EquipList>.Instance.IsOpened
                        || Singleton<EquipList>.Instance.parent != Singleton<RefineView>.Instance.gameObject.transform)
                    {
                        Singleton<EquipList>.Instance.setParent(Singleton<RefineView>.Instance.gameObject.transform, EquipList.OpenMode.RefineMode);
                        ViewManager.UnRegister(Singleton<EquipList>.Instance);
                        Singleton<EquipList>.Instance.OpenView();
                    }

                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2400");
                    break;
            }
            // The rules widget is visible only where its onClick has a window to show.
            if (type == NAVIGATION_TYPE.NAV_MARK || type == NAVIGATION_TYPE.NAV_REFINE) rules.SetActive(true);
            else rules.SetActive(false); 
        }

        /// <summary>
        /// Every branch starts the coroutine on chkEquipment's MonoBehaviour; only the toggle
        /// passed in differs. As a public field, currentClickNavID can be set before the view opens
        /// to choose which tab is restored.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            lblEquipTotalPower.text = LanguageManager.GetWord("AlchemyView_400") + Singleton<EquipList>.Instance.getEquipmentsTotalPower().ToString();

            switch (currentClickNavID)
            {
                case NAVIGATION_TYPE.NAV_ALCHEMY:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkEquipment));
                    break;
                case NAVIGATION_TYPE.NAV_FUWEN:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkRune));
                    break;
                case NAVIGATION_TYPE.NAV_POLISH:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkPolish));
                    break;
                case NAVIGATION_TYPE.NAV_MARK:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkMark));
                    break;
                case NAVIGATION_TYPE.NAV_REFINE:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkRefine));
                    break;
            }

            hhhd_rune.SetActive(Singleton<RuneMode>.Instance.checkNeedTips());
            hhhd_mark.SetActive(Singleton<MarkMode>.Instance.isMarkFree);
        }

        /// <summary>
        /// Refreshes the strengthen tab marker at most once a second. For example, at Time.time
        /// 10.3 with nextShowTipsTime 10.0, the marker is updated and the next refresh waits until
        /// 11.3.
        /// </summary>
        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;
                hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.ShowTips);
            }
            
        }
    
        /// <summary>
        /// Every handler added here is removed in CancelUpdateHandler, which must stay in step with
        /// this list.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            EquipList.AlchemyEquipSelected += onEquipClicked;
            EquipList.EquipListLoadFinished += onEquipListLoadFinished;
            Singleton<RuneMode>.Instance.dataUpdated += UpdateRuneHandler;
            Singleton<RoleMode>.Instance.dataUpdated += updateGoldHandler;
            Singleton<MarkMode>.Instance.dataUpdated += UpdateMarkHandler;
        }

        public override void CancelUpdateHandler()
        {
            EquipList.AlchemyEquipSelected -= onEquipClicked;
            EquipList.EquipListLoadFinished -= onEquipListLoadFinished;
            Singleton<RuneMode>.Instance.dataUpdated -= UpdateRuneHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= updateGoldHandler;
            Singleton<MarkMode>.Instance.dataUpdated -= UpdateMarkHandler;
        }

        /// <summary>
        /// Only the read update code changes the mark tab marker; other codes are ignored.
        /// </summary>
        void UpdateMarkHandler(object sender,int code)
        {
            if (code == Singleton<MarkMode>.Instance.UPDATE_CODE_READ)
            {
                hhhd_mark.SetActive(Singleton<MarkMode>.Instance.isMarkFree);
            }
        }

        /// <summary>
        /// Only the red-tips update code recomputes the rune tab marker.
        /// </summary>
        void UpdateRuneHandler(object sender, int code)
        {
            if (code == Singleton<RuneMode>.Instance.UPDATE_RED_TIPS)
            {
                hhhd_rune.SetActive(Singleton<RuneMode>.Instance.checkNeedTips());
            }
        }

        /// <summary>
        /// On a fortune change, the second material label is turned red when short and set to the
        /// other colour otherwise. In strengthen mode that label shows the silver cost, so gold is
        /// compared with currentGoldConsume. In upgrade mode the bag count of material2Id is
        /// compared with material2Count.
        /// </summary>
        public void updateGoldHandler(object sender ,int code)
        {
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                if (_isStrenMode ? MeVo.instance.gold < currentGoldConsume : Singleton<GoodsMode>.Instance.getGoodsCountInBag(material2Id) < material2Count) lblMaterial2Count.color = new Color(254.0F / 255, 0, 0, 1);
                else lblMaterial2Count.color = new Color(185.0F / 255, 170.0F/255, 156.0F /255);
            }
        }

        //打开强化界面初始化选中状态
        private void setFirstSelectEquipment()
        {
            // When RoleView is open, EquipList's current selection wins. Otherwise the previous
            // currentStrenItemContainer is kept, and the first equipment is used only when there
            // is none. An empty container stops before anything is selected.
            if (Singleton<RoleView>.Instance.IsOpened) currentStrenItemContainer = Singleton<EquipList>.Instance.currentSelectedItem;
            if (currentStrenItemContainer == null) currentStrenItemContainer = Singleton<EquipList>.Instance.GetFirstEquip();
            if (currentStrenItemContainer != null)
            {
                if (currentStrenItemContainer.isEmpty()) return;
                Singleton<EquipList>.Instance.SetSelectItem(currentStrenItemContainer);
                onEquipClicked(currentStrenItemContainer);
            }
        }
        private void onCerClicked(GameObject go)
        {
            doEquipStren(go, 1);
        } 
        /// <summary>
        /// The VIP grade needed for ten strengthens is enforced only in NORMAL function mode. Other
        /// modes go straight to doEquipStren.
        /// </summary>
        private void onStren10Clicked(GameObject go)
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.NORMAL)
            {
                int needVip = BaseDataMgr.instance.GetVIPLowestGrade(FunctionOpenEnum.alchemyStrengExtra);
                if (MeVo.instance.vip < needVip)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("AlchemyView_2200"), needVip),
                        MessageManager.ShowType.NORMAL);
                    return;
                }
            }
            doEquipStren(go, 10);
        }
        /// <summary>
        /// n is the strengthen count passed to startStren, and n &gt; 1 makes the waiting view
        /// anchor on btnStren10 rather than btnCer. In upgrade mode there is no gold check, and
        /// when both materials are short the guide opens for material one.
        /// </summary>
        private void doEquipStren(GameObject go, byte n)
        {
            if (currentStrenItemContainer != null && !currentStrenItemContainer.isEmpty() )
            {
                if (_isStrenMode)
                {
                    if (_isFullAlchemyLevel)
                    {
                        MessageManager.Show(LanguageManager.GetWord("AlchemyView_500"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        if (!GoodsConst.isGoldEnough(currentGoldConsume,null)) return;

                        // In strengthen mode the first material is always goods 100001, the same
                        // id onEquipClicked puts in material1Container.
                        if (_isGoodsLuck1) { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100001); }
                        else
                        {
                            Singleton<AlchemyControl>.Instance.startStren(currentStrenItemContainer.Id,n);
                            Singleton<WaitingView>.Instance.DelayOpenView(n > 1 ? btnStren10 : btnCer);
                        };
                    }

                }
                else
                {
                    if (_isGoodsLuck1||_isGoodsLuck2) { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(_isGoodsLuck1 ? goodsIdLuck1 : goodsIdLuck2); }
                    else {Singleton<AlchemyControl>.Instance.equipUpgrade(currentStrenItemContainer.Id); }
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_600"), MessageManager.ShowType.NORMAL);
            }
        }
        /// <summary>
        /// Needs a selected, non-empty equipment and a colour material in mainColorGoodsContainer.
        /// If the bag is short of that material, the guide opens instead of sending equipColor.
        /// </summary>
        private void onColorClicked(GameObject go)
        {
            if (currentStrenItemContainer != null && !currentStrenItemContainer.isEmpty()
                && !mainColorGoodsContainer.isEmpty())
            {
                if (_isGoodsLuck3) { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsIdLuck3); }
                else
                {
                    Singleton<AlchemyControl>.Instance.equipColor(currentStrenItemContainer.Id);
                    Singleton<WaitingView>.Instance.DelayOpenView(btnColor);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_700"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Auto-selects the first equipment only on the strengthen tab and only when the list has
        /// no selection yet, so a selection the player already made is kept.
        /// </summary>
        private void onEquipListLoadFinished(GameObject go)
        {
            if (currentClickNavID != NAVIGATION_TYPE.NAV_ALCHEMY) return;
            if (Singleton<EquipList>.Instance.currentSelectedItem == null)
            {
                ItemContainer item = Singleton<EquipList>.Instance.GetFirstEquip();
                if (item != null)
                {
                    if (item.isEmpty()) return;
                    Singleton<EquipList>.Instance.SetSelectItem(item);
                    onEquipClicked(item);
                }
            }
        }

        /// <summary>
        /// Re-runs onEquipClicked on the current equipment so that the bag counts and colours are
        /// recomputed.
        /// </summary>
        public void updateMeterialCount()
        {
            if (currentStrenItemContainer != null) onEquipClicked(currentStrenItemContainer);
        }

        /// <summary>
        /// The first effect is loaded asynchronously and parented to the view root. Any child
        /// already named "30002" is destroyed first, so repeated calls leave one instance. The
        /// second effect is attached to equipIcon; both are put on the TopUI layer.
        /// </summary>
        public void AddAlchemyEquipEffect()
        {
            if (gameObject == null && !IsOpened) return;
            string url = UrlUtils.GetUIEffectUrl("30002");
            AssetManager.Instance.LoadAsset<GameObject>(url, (go) =>
            {
                if (gameObject == null) return;
                GameObject temp = NGUITools.FindChild(gameObject, "30002");
                if (temp != null)
                {
                    GameObject.Destroy(temp);
                    temp = null;
                }
                GameObject effectGo = GameObject.Instantiate(go) as GameObject;
                CommonEffectControler.DoGameObject(effectGo, url);
                effectGo.name = "30002";
                effectGo.transform.parent = gameObject.transform;
                effectGo.transform.localPosition = Vector3.zero;
                NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("TopUI"));
            });
            EffectMgr.Instance.CreateUIEffect("30041", Vector3.zero, null, true, (obj) =>
            {
                if (gameObject == null && !IsOpened) return;
                obj.transform.parent = equipIcon.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            });
        }

        //强化升级返回更新
        public void updateAlchemyEquip(uint id)
        {
            // Only refreshes when the id matches the equipment on show. It then asks
            // AlchemyControl for that equipment's success rate, which
            // updateAlchemyEquipSuccessRate later takes along with the id.
            if (gameObject == null && !IsOpened) return;
            if (currentStrenItemContainer != null && currentStrenItemContainer.GoodsInfo != null && currentStrenItemContainer.GoodsInfo.id == id)
            {
                onEquipClicked(currentStrenItemContainer);
                Singleton<AlchemyControl>.Instance.getStrenSuccessRate(id);
            }
        }
        /// <summary>
        /// Applies only when the id matches and a strengthen row is known, and the label is
        /// rewritten only in strengthen mode. A rate of 5 appends " + 5%"; a rate of 0 appends
        /// nothing.
        /// </summary>
        public void updateAlchemyEquipSuccessRate(uint id, uint rate)
        {
            if (_currentStenthVo != null
                && currentStrenItemContainer != null && currentStrenItemContainer.GoodsInfo != null && currentStrenItemContainer.GoodsInfo.id == id)
            {
                currentSuccessRate = rate;
                if (_isStrenMode) lblTipValue.text = string.Format(LanguageManager.GetWord("AlchemyView_800"), _currentStenthVo.success / 100, currentSuccessRate>0 ? " + " + currentSuccessRate +"%":string.Empty);
            }
        }

        /// <summary>
        /// Refreshes the page through onEquipClicked when the id matches currentColorItemContainer.
        /// </summary>
        public void updateColorEquip(uint id)
        {
            if (currentColorItemContainer != null && currentColorItemContainer.GoodsInfo != null && currentColorItemContainer.GoodsInfo.id == id)
            {
                onEquipClicked(currentColorItemContainer);
            }
        }
        /// <summary>
        /// Turns a whole percentage into a multiplier, for example 120 becomes 1.2. It is used with
        /// the colour row's effect to scale stat values.
        /// </summary>
        private float getRate(int percent)
        {
            return percent / 100f;
        }

        /// <summary>
        /// 强化装备选择
        /// </summary>
        private void onEquipClicked(ItemContainer item)
        {
            // Selections made while another tab is active are ignored.
            if (currentClickNavID != NAVIGATION_TYPE.NAV_ALCHEMY)
            {
                return;
            }

            // Equipment in the armor, arm or jewelry position is rejected with its own message
            // before currentStrenItemContainer changes, so the previous selection stays on show.
            if (item.EquipVo != null && item.EquipVo.pos == (int)BagTypeEnum.armor_idx)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_900"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (item.EquipVo != null && item.EquipVo.pos == (int)BagTypeEnum.arm_idx)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_1000"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (item.EquipVo != null && item.EquipVo.pos == (int)BagTypeEnum.jewelry_idx)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_1100"), MessageManager.ShowType.NORMAL);
                return;
            }

            lblEquipTotalPower.text = LanguageManager.GetWord("AlchemyView_1200") + Singleton<EquipList>.Instance.getEquipmentsTotalPower().ToString();

            currentStrenItemContainer = item;
            if (item != null)
            {
                // The first equip entry of the goods carries the colour and strengthen level used
                // below.
                PCustomDataType.PEquip equip = item.GoodsInfo.equip[0];
                // An equipment with a strengthen cap of 0 cannot be worked on. Slots are emptied,
                // their press handlers removed, all action buttons hidden, and the method returns
                // before any mode flag changes.
                if (item.EquipVo.max_stren == 0)
                {
                    lblLevelAndName.text = ColorUtils.GetEquipColor(equip.color, item.EquipVo.name);
                    material1Container.onPress = null;
                    material2Container.onPress = null;
                    mainColorGoodsContainer.onPress = null;

                    Singleton<ItemManager>.Instance.InitItem(material1Container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    Singleton<ItemManager>.Instance.InitItem(material2Container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    Singleton<ItemManager>.Instance.InitItem(mainColorGoodsContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);

                    lblPropValue.text = LanguageManager.GetWord("AlchemyView_1300");
                    lblTipColor.text = LanguageManager.GetWord("AlchemyView_1400");

                    NGUITools.SetActive(lblMaterial1Count, false);
                    NGUITools.SetActive(lblMaterial2Count, false);
                    colorProgressBar.value = 0f;
                    lblProgressValue.text = null;
                    btnCer.SetActive(false);
                    btnUpgrade.SetActive(false);
                    btnColor.SetActive(false);
                    btnStren10.SetActive(false);
                    return;
                }
                NGUITools.SetActive(lblMaterial1Count, true);
                NGUITools.SetActive(lblMaterial2Count, true);
                btnColor.SetActive(true);
                lblLevelAndName.text = string.Format("{0} {1}", ColorUtils.GetEquipColor(equip.color, item.EquipVo.name), ColorUtils.GetColorText("[FED600]", "+" + equip.stren));
                // The colour value counts from 1 while the style array counts from 0, so colour 3
                // reads QUALITY_COLOR_STYLE[2].
                lblLevelAndName.color = GoodsConst.QUALITY_COLOR_STYLE[item.EquipVo.color-1];
                equipIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                equipIcon.spriteName = item.EquipVo.icon.ToString();
                equipIcon.MakePixelPerfect();

                // A zero-based index into the per-position lists of the strengthen table. For
                // example, pos 2 picks the second entry of solid and silver.
                int pos = item.EquipVo.pos - 1;
                // The first number of stren_type selects which stat, att, def or hp, the page
                // displays.
                int attType = StringUtils.GetStringToInt(item.EquipVo.stren_type)[0];
                string attTypeName = PlayerConst.getPropertyNameById((PropertyConst)attType);
                int baseAtt = 0, step = 0;

                // The colour row gives the goods id and count needed to raise the colour. With 3
                // in the bag and 10 needed, the bar is 0.3, the label reads "3/10" and
                // _isGoodsLuck3 is true. A count of 0 gives a bar of 0 and avoids dividing by
                // zero.
                SysColorVo currentsysColorVo = BaseDataMgr.instance.getColorVo(equip.color);
                uint id = (uint)currentsysColorVo.item;  
                int activeNum = currentsysColorVo.number;
                mainColorGoodsContainer.setGoods(id, 0, true);
                Singleton<ItemManager>.Instance.InitItem(mainColorGoodsContainer, id, ItemType.BaseGoods);
                Singleton<TipsManager>.Instance.openTipsByGoodsId(id, mainColorGoodsContainer, PopupRule.A_AutoRule);
                int topCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
                float value = activeNum == 0 ? 0 : topCount / (activeNum * 1f);
                colorProgressBar.value = value;
                lblProgressValue.text = string.Format("{0}/{1}", topCount, activeNum == 0 ? 0 : activeNum);
                _isGoodsLuck3 = topCount < activeNum;
                goodsIdLuck3 = id;

                int curEffect = currentsysColorVo.effect - 100;

                SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(currentStrenItemContainer.GoodsInfo.goodsId);
                SysColorVo nextsysColorVo = BaseDataMgr.instance.getColorVo((equip.color + 1u));
                // No row for colour + 1 means the colour is at its top. The colour-up group is
                // hidden and the current bonus is shown instead.
                if (nextsysColorVo  == null)
                {
                    //无下一阶装备
                    colorUpGo.SetActive(false);
                    NGUITools.SetActive(lblColorFull, true);
                    lblColorFull.text = string.Format(LanguageManager.GetWord("AlchemyView_2300"),(currentsysColorVo.effect - 100));
                }
                else
                {
                    colorUpGo.SetActive(true);
                    NGUITools.SetActive(lblColorFull, false);
                    // The bonus is effect minus 100. With a current effect of 120 and a next
                    // effect of 130, this reads 20% followed by a green " +10%".
                    lblTipColor.text = LanguageManager.GetWord("AlchemyView_1500") + (currentsysColorVo.effect - 100) + "%" 
                        + string.Format("[03cc04]{0}[-]",(string.Format(" +{0}%",(nextsysColorVo.effect - currentsysColorVo.effect))));
                }
                // Each stat string gives the base value first and the per-level step second. A
                // stat type other than these three leaves both at 0.
                switch (attType)
                {
                    case (int)PropertyConst.att:
                        int[] a = StringUtils.GetStringToInt(item.EquipVo.att);
                        baseAtt = a[0];
                        step = a[1];
                        break;
                    case (int)PropertyConst.def:
                        int[] d = StringUtils.GetStringToInt(item.EquipVo.def);
                        baseAtt = d[0];
                        step = d[1];
                        break;
                    case (int)PropertyConst.hp:
                        int[] b = StringUtils.GetStringToInt(item.EquipVo.hp);
                        baseAtt = b[0];
                        step = b[1];
                        break;
                }

                NGUITools.SetActive(topTip, false);
                material1Container.SetActive(true);
                material2Container.SetActive(true);

                // At a non-zero level equal to the cap, the page switches to upgrade mode and
                // btnUpgrade replaces the two strengthen buttons.
                if (equip.stren != 0 && item.EquipVo.max_stren == equip.stren)
                {
                    btnCer.SetActive(false);
                    btnStren10.SetActive(false);
                    btnUpgrade.SetActive(true);
                    lblTipValue.text = LanguageManager.GetWord("AlchemyView_1900");

                    _isStrenMode = false;

                    //从表格取升星升级消耗
                    if (item.EquipVo.material == "[]")
                    {
                        // A material string of "[]" means there is nothing to upgrade into. The
                        // material slots and the upgrade button are hidden, topTip is shown, and
                        // the method returns.
                        material1Container.SetActive(false);
                        material2Container.SetActive(false);
                        NGUITools.SetActive(topTip, true);
                        btnUpgrade.SetActive(false);
                        lblPropValue.text = string.Empty;
                        lblMaterial1Count.text = string.Empty;
                        lblMaterial2Count.text = string.Empty;
                        return;
                    }

                    // The key is the id of the equipment this one upgrades into. The first pair is
                    // material one's id and count, the second pair material two's; at least two
                    // pairs are read.
                    StringUtils.SingleKeyAndKeyPairArrayData r = StringUtils.GetSingleKeyAndKeyPairArrayString(item.EquipVo.material);
                    uint equipLevelUpID = Convert.ToUInt32(r.key);
                    uint material1 = Convert.ToUInt32(r.kvList[0].Key);
                    material2Id = Convert.ToUInt32(r.kvList[1].Key);
                    uint goodMaterial1Count = Convert.ToUInt32(r.kvList[0].Value);
                    material2Count = Convert.ToUInt32(r.kvList[1].Value);

                    Singleton<ItemManager>.Instance.InitItem(material1Container, Convert.ToUInt32(material1), ItemType.Equip);
                    Singleton<ItemManager>.Instance.InitItem(material2Container, Convert.ToUInt32(material2Id), ItemType.Equip);
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(Convert.ToUInt32(material1), material1Container, PopupRule.A_AutoRule);
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(Convert.ToUInt32(material2Id), material2Container, PopupRule.A_AutoRule);

                    // The target equipment's stat row is read the same way as the current one, so
                    // the gain can be shown.
                    SysEquipVo tempEquip = BaseDataMgr.instance.getEquipVo(equipLevelUpID);
                    attType = StringUtils.GetStringToInt(tempEquip.stren_type)[0];
                    int tempBaseValue = 0, tempStep = 0;
                    switch (attType)
                    {
                        case (int)PropertyConst.att:
                            int[] a = StringUtils.GetStringToInt(tempEquip.att);
                            tempBaseValue = a[0];
                            tempStep = a[1];
                            break;
                        case (int)PropertyConst.def:
                            int[] d = StringUtils.GetStringToInt(tempEquip.def);
                            tempBaseValue = d[0];
                            tempStep = d[1];
                            break;
                        case (int)PropertyConst.hp:
                            int[] b = StringUtils.GetStringToInt(tempEquip.hp);
                            tempBaseValue = b[0];
                            tempStep = b[1];
                            break;
                    }

                    // Current value is (base + step * level) * effect / 100, and the target value
                    // is its base * effect / 100. For example, base 100, step 10, level 20 and
                    // effect 120 give 360; a target base of 400 gives 480, shown as "+ 120".
                    int baseValue = (int)((baseAtt + step * equip.stren) * getRate(currentsysColorVo.effect));
                    int upValue = (int)(tempBaseValue * getRate(currentsysColorVo.effect));
                    lblPropValue.text = string.Format("{0} {1} + {2}", attTypeName, baseValue, upValue-baseValue);
                    lblMaterial1Count.text = string.Format("{0}/{1}", Singleton<GoodsMode>.Instance.getGoodsCountInBag(material1), goodMaterial1Count);
                    lblMaterial2Count.text = string.Format("{0}/{1}", Singleton<GoodsMode>.Instance.getGoodsCountInBag(material2Id), material2Count);

                    // Each shortfall sets its flag and id and turns the count label red; otherwise
                    // the flag is cleared and the other colour is used.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(material1) < goodMaterial1Count) 
                    {
                        _isGoodsLuck1 = true;
                        goodsIdLuck1 = material1;
                        lblMaterial1Count.color = new Color(254.0F / 255, 0, 0, 1);
                    }
                    else 
                    {
                        _isGoodsLuck1 = false;
                        lblMaterial1Count.color = new Color(185.0F / 255, 170.0F / 255, 156.0F / 255);
                    }
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(material2Id) < material2Count) 
                    {
                        _isGoodsLuck2 = true;
                        goodsIdLuck2 = material2Id;
                        lblMaterial2Count.color = new Color(254.0F / 255, 0, 0, 1);
                    }
                    else 
                    {
                        _isGoodsLuck2 = false;
                        lblMaterial2Count.color = new Color(185.0F / 255, 170.0F / 255,156.0F / 255);
                    }
                }
                else
                {
                    btnCer.SetActive(true);
                    btnStren10.SetActive(true);
                    btnUpgrade.SetActive(false);
                    // Below the cap the page is in strengthen mode, with btnCer and btnStren10
                    // active.
                    _isStrenMode = true;

                    // The strengthen table's row count is the level cap, and stren is the next
                    // level. Level 30 with 30 rows gives 31 > 30, so the level is full.
                    Dictionary<uint,object> strenDic = BaseDataMgr.instance.GetDicByType<SysStrenthVo>();
                    int stren = equip.stren + 1;
                    _isFullAlchemyLevel = stren > strenDic.Count;

                    NGUITools.SetActive(lblMaterial1Count, !_isFullAlchemyLevel);
                    NGUITools.SetActive(lblMaterial2Count, !_isFullAlchemyLevel);

                    if (_isFullAlchemyLevel)
                    {
                        // When full, only the current value is shown: (base + step * current
                        // level) * effect / 100.
                        lblPropValue.text = string.Format("{0} {1}", attTypeName, (int)((baseAtt + step * (stren - 1)) * getRate(currentsysColorVo.effect)));
                        return;
                    }
                    // Row for the next level. Its success value is divided by 100 for display,
                    // next to the extra rate kept in currentSuccessRate.
                    SysStrenthVo sysStrenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)stren);
                    _currentStenthVo = sysStrenthVo;
                    lblTipValue.text = string.Format(LanguageManager.GetWord("AlchemyView_2000"),sysStrenthVo.success /100, currentSuccessRate);
                   
                    // Strengthen always uses goods 100001 as material one, and goods 900002 fills
                    // the second slot beside the silver cost.
                    Singleton<ItemManager>.Instance.InitItem(material1Container, 100001, ItemType.BaseGoods);
                    Singleton<ItemManager>.Instance.InitItem(material2Container, 900002, ItemType.BaseGoods);
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(100001, material1Container, PopupRule.A_AutoRule);
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(900002, material2Container, PopupRule.A_AutoRule);

                    // solid and silver hold one value per equipment position, indexed by pos.
                    int material1Count = StringUtils.GetStringToInt(sysStrenthVo.solid)[pos];
                    int silverCount = StringUtils.GetStringToInt(sysStrenthVo.silver)[pos];
                    currentGoldConsume = silverCount;

                    // Shows the current value plus the per-level gain. For example, base 100, step
                    // 10, next level 6 and effect 120 give current (100 + 50) * 1.2 = 180 and gain
                    // 12.
                    lblPropValue.text = string.Format("{0} {1} + {2}", attTypeName, (int)((baseAtt + step * (stren - 1)) * getRate(currentsysColorVo.effect)), (int)(step * getRate(currentsysColorVo.effect)));
                    lblMaterial1Count.text = string.Format("{0}/{1}", Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001), material1Count);
                    // Only the silver cost is printed here, with no bag count; its colour depends
                    // on MeVo gold below.
                    lblMaterial2Count.text = string.Format("{0}", silverCount);

                    // A shortfall of material one sets _isGoodsLuck1, so doEquipStren opens the
                    // guide for goods 100001 instead of strengthening.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) < material1Count) 
                    { 
                        _isGoodsLuck1 = true;
                        lblMaterial1Count.color = new Color(254.0F / 255, 0, 0, 1);
                    }
                    else 
                    {
                        _isGoodsLuck1 = false;
                        lblMaterial1Count.color = new Color(185.0F / 255, 170.0F / 255, 156.0F / 255);
                    }
                    
                    // Red when gold is below the silver cost, the other colour otherwise;
                    // updateGoldHandler repeats this check on every fortune update.
                    if (MeVo.instance.gold < silverCount) lblMaterial2Count.color = new Color(254.0F / 255, 0, 0, 1);
                    else lblMaterial2Count.color = new Color(185.0F / 255, 170.0F / 255, 156.0F / 255);
                }
            }
        }

        #endregion
    }
}
