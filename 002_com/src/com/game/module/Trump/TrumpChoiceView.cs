/*
 * Shows a screen where the player picks one pet and a list of other trumps to take into a fight,
 * then runs a caller-supplied callback when the start button is pressed. show stores the choice
 * type and callback and opens the view. Two toggles switch between the owned lists (Lingbao and
 * Fabao grids) and the rented list, and SetTrumpsInfo rebuilds these from TrumpMode and
 * TrumpChoiceMode. The selection is held in fightPetId and fightIdList: clicks change it through
 * OnMyTrumpClick or onFightTrumpClick, and updateFightTrumps redraws the four preview slots, the
 * total fight value, the pet model and the active suit icons from it. DataUpdated re-renders the
 * current list when TrumpChoiceMode reports new data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;
using Proto;
using com.u3d.bases.debug;
using com.game.consts;
using com.game.Public.UICommon;
using Com.Game.Module.Tips;
using com.game.manager;
using com.game.data;
using com.u3d.bases.display;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Manager;
using com.u3d.bases.display.character;
using com.game.module.Guide;
using com.game.module.map;
using com.game.module.tiangong;
using com.game.Public.Message;
using com.game.sound;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 宠物战斗选择 界面
    /// </summary>
    class TrumpChoiceView : BaseView<TrumpChoiceView>
    {
        /// <summary>
        /// Matches the four preview slots named "1" to "4" that Init collects into FightTrumpObjs.
        /// </summary>
        public const int FIGHT_TRUMP_MAX = 4;

        /// <summary>
        /// Set by show before OpenView. initLanguage picks the start button text from it, and
        /// DataUpdated compares incoming codes against it.
        /// </summary>
        public TrumpChoiceType type;

        /// <summary>
        /// Popup for one suit, shown while a suit slot is held down in onSuitPress and hidden on
        /// release.
        /// </summary>
        private TrumpSuitTips suitTips;
        private TrumpTotalAttrTips totalAttrTips;

        public Button CloseButton;      //关闭
        /// <summary>
        /// current is the toggle whose list is on screen and is compared by reference in
        /// updateToggle. It stays null until a toggle first switches on.
        /// </summary>
        private UIToggle current, all, cz; //宠物全部 超值礼包宠物

        private UIGrid gridLingbao, gridFabao, gridFabaoRent;    //宠物列表

        private UILabel txtFightVaule; //宠物总战力

        private Button btnPrevView;     //宠物属性预览

        public Button btnFight;         //开始战斗

        public Button btnGuideFabao;    //法宝chognzhuang指引按钮
        

        /// <summary>
        /// Element 0 of each of these three lists is the template item from the prefab.
        /// SetTrumpInfo clones it for extra entries, and clearTrumps only hides items, so clones
        /// are reused on the next rebuild.
        /// </summary>
        private List<GameObject> LingbaoObjs;     //灵宠图标
        private List<GameObject> FabaoObjs;       //法宝图标
        private List<GameObject> FabaoRentObjs;   //租赁法宝图标

        private GameObject LingbaoPanel;        //灵宠列表切换
        private GameObject FabaoPanel;       //法宝列表切换
        private GameObject FabaoRentPanel;   //租赁法宝切换
        private GameObject modelContianer;      //灵宠模型容器

        private SpinWithMouse modelSpin;        //角色显示 转动

        private GameObject noneRentTrumpObj;      // 租赁法宝为空提示
        private GameObject noneTrumpObj;      // 法宝为空提示

        /// <summary>
        /// The four preview slots. Slot i shows fightIdList[i], or an empty icon when the list is
        /// shorter.
        /// </summary>
        private List<GameObject> FightTrumpObjs;     //已出战灵宠、法宝图标
        private GameObject fightLingbaoObj;     //已出战灵宠、法宝图标
        private List<GameObject> TrumpSuitObjs;     //宠物套装图标


        /// <summary>
        /// Ids of the selected non-pet trumps, owned or rented, in the order they were picked. That
        /// order fixes which preview slot each one uses.
        /// </summary>
        private List<uint> fightIdList;     //法宝ID 列表
        /// <summary>
        /// Id of the single selected pet, meaning a trump whose SysTrump.control is true. 0 means
        /// no pet is selected.
        /// </summary>
        private uint fightPetId;            //灵宠ID 列表

        /// <summary>
        /// Active suits for the current selection, refilled by updateSuits. Suit slot i maps to
        /// suits[i].
        /// </summary>
        private List<SysTrumpSuit> suits;

        private UIAtlas propAtlas, skillAtlas;

        public CallBack callBack;  //回调 - 开始战斗

        private PetDisplay petDisplay;
        private TrumpVo trumpModelVo;
        /// <summary>
        /// Id of the pet whose model is loaded or loading into petDisplay. 0 means none, which
        /// forces the next load.
        /// </summary>
        private uint curTrumpId;

        private GameObject activeName;          //展出宠物的属性文本

        private List<uint> deadIdList = new List<uint>();
        /// <summary>
        /// Sum of fight values for the filled preview slots plus the pet, recomputed from zero in
        /// updateFightTrumps.
        /// </summary>
        private uint trumpTotalfight;

        public delegate void CallBack();
        /// <summary>
        /// The overrides below each return a constant: the asset bundle path, the middle view
        /// layer, the city view type and three flags set to true.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpChoice.assetbundle";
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

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Looks up every widget by its path in the prefab and wires the handlers. The item names,
        /// slot names and initial panel states set here are relied on by the rest of the class.
        /// </summary>
        protected override void Init()
        {
            LingbaoObjs = new List<GameObject>();
            FabaoObjs = new List<GameObject>();
            FabaoRentObjs = new List<GameObject>();
            FightTrumpObjs = new List<GameObject>();
            TrumpSuitObjs = new List<GameObject>();

            fightIdList = new List<uint>();
            suits = new List<SysTrumpSuit>();

            // The suit popup wraps the "tipsTaozhuang" child. TrumpSuitView is given the
            // "suitView" child and starts hidden until onSuitClick opens it.
            suitTips = new TrumpSuitTips(NGUITools.FindChild(gameObject, "tipsTaozhuang"));

            Singleton<TrumpSuitView>.Instance.gameObject = FindChild("suitView");
            Singleton<TrumpSuitView>.Instance.gameObject.SetActive(false);

            all = NGUITools.FindInChild<UIToggle>(gameObject, "function/btn_menu_1");
            cz = NGUITools.FindInChild<UIToggle>(gameObject, "function/btn_menu_2");

            // Both toggles share one handler, which tells them apart through UIToggle.current.
            all.onStateChange = OnToggleChange;
            cz.onStateChange = OnToggleChange;

            CloseButton = NGUITools.FindInChild<Button>(gameObject, "xianchong/btn_close");
            CloseButton.onClick = OnCloseClick;

            LingbaoPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao");
            gridLingbao = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/lingbao/ScrolView/grid");
            // The existing grid item becomes the template that SetTrumpInfo clones for the second
            // and later entries.
            LingbaoObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao/ScrolView/grid/item"));
            var lingbaoScrollView = FindInChild<UIScrollView>("xianchong/xinxi/lingbao/ScrolView");
            // Each Reposition of a grid resets its scroll view, so a rebuilt list starts at the
            // top.
            gridLingbao.onReposition += lingbaoScrollView.ResetPosition;

            //宠物模型
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "xianchong/xinxi/lingbao_info/juesebg");
            modelContianer = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao_info/modelContianer");

            FabaoPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao");
            gridFabao = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/fabao/ScrolView/grid");
            FabaoObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao/ScrolView/grid/item"));
            var fabaoScrollView = FindInChild<UIScrollView>("xianchong/xinxi/fabao/ScrolView");
            gridFabao.onReposition += fabaoScrollView.ResetPosition;

            FabaoRentPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent");
            gridFabaoRent = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/fabaorent/ScrolView/grid");
            FabaoRentObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent/ScrolView/grid/item"));
            var petRentScrollView = FindInChild<UIScrollView>("xianchong/xinxi/fabaorent/ScrolView");
            gridFabaoRent.onReposition += petRentScrollView.ResetPosition;

            txtFightVaule = NGUITools.FindInChild<UILabel>(gameObject, "xianchong/yulan/zhanli");

            // Starting panel state matches the "all" toggle: the two owned lists are visible and
            // the rented list is hidden.
            LingbaoPanel.SetActive(true);
            FabaoPanel.SetActive(true);
            FabaoRentPanel.SetActive(false);

            noneRentTrumpObj = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent/none");
            noneRentTrumpObj.SetActive(false);
            noneTrumpObj = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao/none");
            noneTrumpObj.SetActive(false);

            // Slot objects must be named "1" to "4", because onFightTrumpClick parses the name and
            // subtracts one to get the fightIdList index.
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/1"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/2"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/3"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/4"));

            activeName = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao_info/name");
            activeName.SetActive(false);

            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                FightTrumpObjs[i].GetComponent<Button>().onClick = onFightTrumpClick;
            }

            // Suit slots must be named "1" to "3" for the same reason: onSuitPress and onSuitClick
            // turn the name into an index into suits.
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/1"));
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/2"));
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/3"));
            for (int i = 0; i < TrumpSuitObjs.Count; i++)
            {
                Button bt = TrumpSuitObjs[i].GetComponent<Button>();
                bt.onPress = onSuitPress;
                bt.onClick = onSuitClick;
            }

            btnPrevView = NGUITools.FindInChild<Button>(gameObject, "xianchong/yulan/btn_yulan");
            btnPrevView.onClick = onTotalAttrClick;
            // Hidden until updateFightTrumps finds a pet or at least one trump selected.
            btnPrevView.SetActive(false);

            btnFight = NGUITools.FindInChild<Button>(gameObject, "xianchong/xinxi/btn_fight");
            btnFight.onClick = onStartClick;
            // Clearing curTrumpId makes the first call to loadTrumpModel always create a model.
            curTrumpId = 0;
            petDisplay = null;
            // Reads this.type, so show must have set the type before Init runs.
            initLanguage();
        }

        /// <summary>
        /// Does nothing when the same pet is requested again. Otherwise it disposes the old display
        /// and starts loading a new one. trumpModelVo must already point at the pet, because
        /// ShowModelInfo assigns it just before calling here.
        /// </summary>
        private void loadTrumpModel(uint trumpId)
        {
            if (curTrumpId == trumpId)
                return;
            curTrumpId = trumpId;

            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            // Subscribe before CreatePet, so the callback is in place if loading finishes during
            // the call.
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);

        }

        /// <summary>
        /// Runs when the model finishes loading. It unsubscribes so later loads of the same vo do
        /// not call back here. If the view has closed in the meantime, the new display is disposed
        /// instead of being placed.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            petDisplay = (PetDisplay)go;
            petDisplay.GetVo().ModelLoadCallBack -= onTrumpModelLoadBack;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            setModel();
        }

        /// <summary>
        /// Places the loaded model inside modelContianer. The model is turned 180 degrees about the
        /// vertical axis and scaled by the table's model_radio times TrumpView's per-id display
        /// scale. For example, model_radio 1.2 with a display scale of 0.5 gives a uniform scale of
        /// 0.6.
        /// </summary>
        private void setModel()
        {


            // The spin widget rotates the model's first child at speed 3.
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3f;

            float scale = TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);

            petDisplay.GoBase.transform.parent = modelContianer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * scale, trumpModelVo.SysTrump.model_radio * scale, trumpModelVo.SysTrump.model_radio * scale);
            // Moves the whole model onto the "Mode" layer and disables its box collider.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;

        }

        /// <summary>
        /// The three types OnArenaDef, OnPvpDuel and OnTeamCopy label the start button with the
        /// confirm text. Every other type uses the fight text.
        /// </summary>
        private void initLanguage()
        {
            if (this.type == TrumpChoiceType.OnArenaDef || this.type == TrumpChoiceType.OnPvpDuel
                || this.type == TrumpChoiceType.OnTeamCopy)
            {
                btnFight.label.text = LanguageManager.GetWord("ConfirmView.Ok");	//确定
            }
            else
            {
                btnFight.label.text = LanguageManager.GetWord("TrumpChoiceView.Fight");	//战斗

            }
        }

        /// <summary>
        /// Public entry point: store the callback and type first, then open the view, because Init
        /// and DataUpdated read type.
        /// </summary>
        public void show(TrumpChoiceType type, CallBack callback)
        {
            callBack = callback;
            this.type = type;
            OpenView();
        }

        /// <summary>
        /// UIToggle reports both switching off and switching on, so only the on state is handled.
        /// Choosing cz also asks TrumpChoiceControl to send request 38_15.
        /// </summary>
        private void OnToggleChange(bool state)
        {
            if (state)
            {
                updateToggle(UIToggle.current);
                if (cz == UIToggle.current)
                {
                    Singleton<TrumpChoiceControl>.Instance.SendRequest38_15();
                }
            }
        }

        /// <summary>
        /// Switches panels and rebuilds the list only when the toggle actually changes, unless
        /// force is set. DataUpdated uses force to redraw the list already on screen. A toggle that
        /// is neither all nor cz, or a null current, does nothing.
        /// </summary>
        private void updateToggle(UIToggle t, bool force = false)
        {
            if (t == all)
            {
                if (force || current != all)
                {
                    current = all;
                    LingbaoPanel.SetActive(true);
                    FabaoPanel.SetActive(true);
                    FabaoRentPanel.SetActive(false);
                    SetTrumpsInfo(0);
                }
            }
            else if (t == cz)
            {
                if (force || current != cz)
                {
                    current = cz;
                    LingbaoPanel.SetActive(false);
                    FabaoPanel.SetActive(false);
                    FabaoRentPanel.SetActive(true);
                    SetTrumpsInfo(2);
                }
            }
        }

        /// <summary>
        /// 宠物列表
        /// </summary>
        private void SetTrumpsInfo(int petType = 0)
        {
            // An open guide view is closed because the items it may point at are about to be
            // rebuilt.
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<GuideView>.Instance.CloseView();
            }
            //清空东西
            clearTrumps();
            int trumpCount = 0;
            if (petType == 2)//租赁
            {
                // Worked out once before the loop. If a rented trump is already selected, every
                // rented icon is grayed after SetTrumpInfo has set its own selection state,
                // because only one rented trump can be picked at a time.
                bool hasRent = hadRentTrump();
                for (int i = 0; i < Singleton<TrumpChoiceMode>.Instance.rentList.Count; i++)
                {
                    SysTrumpVo sys = BaseDataMgr.instance.GetDataById<SysTrumpVo>(Singleton<TrumpChoiceMode>.Instance.rentList[i].trumpId);
                    SetTrumpInfo(FabaoRentObjs, gridFabaoRent, Singleton<TrumpChoiceMode>.Instance.rentList[i], trumpCount, sys.title, true);
                    if (hasRent)
                    {
                        setIconGray(FabaoRentObjs[trumpCount], true);
                    }
                    trumpCount++;
                }
                //设置是否为空
                noneRentTrumpObj.SetActive(trumpCount <= 0);
                gridFabaoRent.Reposition();
                return;
            }
           

            //处理法宝和灵宠的显示
            int fabaoCount = 0;
            int lingbaoCount = 0;
            foreach (TrumpVo vo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (vo.SysTrump.control == true)
                {
                    SetTrumpInfo(LingbaoObjs, gridLingbao, vo.pTrump, lingbaoCount, vo.SysTrump.title, true);
                    lingbaoCount++;
                }
                else
                {
                    if(Singleton<TianGongMode>.Instance.checkHaveTrump(vo.trumpId)) //如果法宝是闲置的 只能在天宫展示 此处忽略
                        continue;
                    SetTrumpInfo(FabaoObjs, gridFabao, vo.pTrump, fabaoCount, vo.SysTrump.title, true);
                    fabaoCount++;
                }
            }

            //设置是否为空
            noneTrumpObj.SetActive(fabaoCount <= 0);

            gridLingbao.Reposition();
            gridFabao.Reposition();
        }


        /// <summary>
        /// Skips the guide while a guide is already showing or a scene change is in progress.
        /// </summary>
        private void CheckShowGuide()
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            SetGuideFabao();
        }

        //设置冲装引导
        private void SetGuideFabao()
        {
            btnGuideFabao = null;
            bool haveGet = false;
            int petSize = 0;

            Button btnGuideFabaozhen = null;
            Button btnGuideFabaoshou = null;
            if (FabaoObjs.Count < 10)//大于10个法宝以后不再有引导
            {
                for (int i = 0; i < FabaoObjs.Count; i++)
                {
                    if (FabaoObjs[i] != null && FabaoObjs[i].activeInHierarchy)
                    {
                        uint id = uint.Parse(FabaoObjs[i].name);
                    }
                }
            }


            if (petSize < 5)
            {
                //如果之前获得过，或者当前按钮为空，设为法宝按钮
                if (haveGet || btnGuideFabaozhen == null)
                {
                    btnGuideFabao = btnGuideFabaoshou;
                }
                else//对灵宠和法宝的选择
                {
                    btnGuideFabao = btnGuideFabaozhen;
                }
            }
        }


        /// <summary>
        /// Fills item number num of a list. num must be at most TrumpObjs.Count; callers pass 0, 1,
        /// 2 and so on, so a missing item is always added at exactly index num. The item is renamed
        /// to the trump's unique id, which click handlers and ShowSelectIcon later parse or
        /// compare. An item is marked selected when its id is in fightIdList or equals fightPetId.
        /// </summary>
        private void SetTrumpInfo(List<GameObject> TrumpObjs, UIGrid grid, PTrump trump, int num, int title, bool own)
        {
            SysTrumpVo sysvo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
            if (TrumpObjs.Count > num)
            {
                TrumpObjs[num].SetActive(true);
            }
            else
            {
                TrumpObjs.Add(NGUITools.AddChild(grid.gameObject, TrumpObjs[0]));
            }

            TrumpObjs[num].name = trump.id.ToString();
            TrumpObjs[num].GetComponent<Button>().onClick = OnMyTrumpClick;

            Singleton<ItemManager>.Instance.InitItemByUId(TrumpObjs[num], trump.id, ItemType.Trump);
            setStars(TrumpObjs[num], trump.star);
            NGUITools.FindInChild<UILabel>(TrumpObjs[num], "lv/lv").text = "Lv." + trump.level.ToString();
            NGUITools.FindInChild<UISprite>(TrumpObjs[num], "five").spriteName = UIUtils.GetFiveImageName(title);

            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(TrumpObjs[num], "dead"), false);

            // Adds the long-press helper only if missing, because items are reused. Holding opens
            // the trump tips, and releasing closes them.
            SimpleRepeatButton trumpTips = NGUITools.AddMissingComponent<SimpleRepeatButton>(TrumpObjs[num]);
            trumpTips.onRelease = OnTrumpRelease;
            trumpTips.onRepeatPress = OnTrumpRepeatePress;
            trumpTips.SetData(trump);
            bool flag = false;
            for (int i = 0; i < fightIdList.Count; i++)
            {
                if (fightIdList[i] == trump.id)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag && fightPetId == trump.id)
            {
                flag = true;
            }

            setTrumpSelected(TrumpObjs[num], flag);

        }

        #region 选择法宝

        /// <summary>
        /// Toggles one trump in or out of the selection. A click on the selected pet or on a
        /// selected trump deselects it. Otherwise the trump is added: a pet replaces the previous
        /// pet, and any other trump is appended to fightIdList. The preview, rent graying and suits
        /// are refreshed after each change.
        /// </summary>
        private void OnMyTrumpClick(GameObject obj)
        {
            int i = 0;
            uint id = uint.Parse(obj.name);
            if (fightPetId == id) //在战斗列表中
            {
                fightPetId = 0;
                setTrumpSelected(obj, false);//UI显示已选
                updateFightTrumps();
                return;
            }
            for (i = 0; i < fightIdList.Count; i++)
            {
                if (fightIdList[i] == id)
                {
                    fightIdList.RemoveAt(i);
                    setTrumpSelected(obj, false);
                    updateRentTrumpsGray();
                    updateFightTrumps();
                    return;
                }
            }
            
            //如果是租赁法宝 且不是已有法宝 不进行选择
            if (hadRentTrump() && Singleton<TrumpMode>.Instance.GetTrumpById(id) == null)
            {
                MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_200"));//租赁法宝需要与自带法宝一起上阵
                return;
            }

            if(hasSameTrumpFight(id, false))
            {
                //类型不同的法宝不能同时出战	

                MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_300"));
                return;
            }

            TrumpVo selVo = Singleton<TrumpMode>.Instance.GetTrumpById(id);
            if (selVo != null && selVo.SysTrump.control)
            {
                // Clears the old pet's highlight before replacing fightPetId. When fightPetId is
                // 0, no item matches.
                ShowSelectIcon(LingbaoPanel, LingbaoObjs, fightPetId, false);
                fightPetId = id;
            }
            else
            {
                fightIdList.Add(id);
            }
            setTrumpSelected(obj, true);
            updateRentTrumpsGray();
            updateFightTrumps();
            SetGuideFabao();
        }


        /// <summary>
        /// Grays all rented icons while a rented trump is selected, and ungrays them otherwise.
        /// This also covers the icon of the selected rented trump itself.
        /// </summary>
        private void updateRentTrumpsGray()
        {
            bool flag = hadRentTrump();

            foreach (GameObject obj in FabaoRentObjs)
            {
                setIconGray(obj, flag);
            }
        }

        /// <summary>
        /// Redraws the four slots from fightIdList and totals their fight values with the pet's.
        /// For example, slots holding trumps worth 1200 and 800 plus a pet worth 3000 show 5000. It
        /// then refreshes the pet model and the suits, so it is the single refresh point after any
        /// selection change.
        /// </summary>
        private void updateFightTrumps()
        {
            bool flag = false;
            trumpTotalfight = 0;
            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                NGUITools.FindChild(FightTrumpObjs[i], "stars").SetActive(fightIdList.Count > i);
                NGUITools.FindChild(FightTrumpObjs[i], "lv").SetActive(fightIdList.Count > i);
                NGUITools.FindChild(FightTrumpObjs[i], "five").SetActive(fightIdList.Count > i);
                if (fightIdList.Count <= i)
                {
                    Singleton<ItemManager>.Instance.InitItem(FightTrumpObjs[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Trump);
                    // Empty slots lose their long-press helper, so holding them opens no tips.
                    NGUITools.RemoveComponent<SimpleRepeatButton>(FightTrumpObjs[i]);
                }
                else
                {
                    TrumpVo vo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(fightIdList[i]);
                    Singleton<ItemManager>.Instance.InitItemByUId(FightTrumpObjs[i], fightIdList[i], ItemType.Trump);
                    setStars(FightTrumpObjs[i], vo.pTrump.star);
                    NGUITools.FindInChild<UILabel>(FightTrumpObjs[i], "lv/lv").text = "Lv." + vo.pTrump.level.ToString();
                    NGUITools.FindInChild<UISprite>(FightTrumpObjs[i], "five").spriteName = UIUtils.GetFiveImageName(vo.SysTrump.title);
                    trumpTotalfight += vo.fight;
                }
            }
            if (fightPetId > 0)
            {
                TrumpVo petVo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(fightPetId);
                trumpTotalfight += petVo.fight;
            }
            txtFightVaule.text = trumpTotalfight.ToString();
            btnPrevView.SetActive(fightPetId > 0 || fightIdList.Count > 0);
            ShowModelInfo();
            updateSuits();
        }

        private void OnTrumpRepeatePress(GameObject go, object data)
        {
            Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), Com.Game.Module.Tips.PopupRule.A_AutoRule);

        }

        private void OnTrumpRelease(GameObject go, object data)
        {
            Singleton<TrumpTipsView>.Instance.CloseView();

        }

        /// <summary>
        /// With a pet selected, fills the name, grade sprite, type text and stars from TrumpMode's
        /// vo and loads its model. With no pet, hides the info and disposes the model. Resetting
        /// curTrumpId then lets the same pet load again when it is picked later.
        /// </summary>
        private void ShowModelInfo()
        {
            if (fightPetId > 0)
            {
                trumpModelVo = Singleton<TrumpMode>.Instance.GetTrumpById(fightPetId);
                activeName.SetActive(true);
                NGUITools.FindInChild<UILabel>(activeName, "name").text = trumpModelVo.Name;
                NGUITools.FindInChild<UISprite>(activeName, "five").spriteName = UIUtils.GetFiveImageName(trumpModelVo.SysTrump.title);
                NGUITools.FindInChild<UILabel>(activeName, "desc").text = trumpModelVo.SysTrump.type_desc;
                setStars(activeName, trumpModelVo.pTrump.star);
                loadTrumpModel(fightPetId);
            }
            else
            {
                activeName.SetActive(false);
                if (petDisplay != null)
                {
                    petDisplay.Dispose();
                    petDisplay = null;
                    curTrumpId = 0;
                }
            }
        }

        /// <summary>
        /// Asks TrumpChoiceMode for the suits made active by the pet plus the selected trumps. Each
        /// of the three slots shows a suit icon, or an empty sprite with its label when there are
        /// fewer suits.
        /// </summary>
        private void updateSuits()
        {
            suits = Singleton<TrumpChoiceMode>.Instance.getActiveSuits(getTrumpAndPetIdList(), false);
            UISprite sp;
            UILabel lb;
            for (int i = 0; i < TrumpSuitObjs.Count; i++)
            {
                sp = NGUITools.FindInChild<UISprite>(TrumpSuitObjs[i], "icon");
                lb = NGUITools.FindInChild<UILabel>(TrumpSuitObjs[i], "label");

                if (suits.Count > i)
                {
                    sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    sp.spriteName = suits[i].icon.ToString();
                    NGUITools.SetActive(lb, false);
                }
                else
                {
                    sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    sp.spriteName = null;
                    NGUITools.SetActive(lb, true);
                }
            }
        }
        #endregion

        #region 出战方式选择
        /// <summary>
        /// Clicking a filled preview slot deselects that trump. Slot "2" maps to fightIdList[1],
        /// and the later entries shift down one slot on the redraw. Clicking an empty slot does
        /// nothing.
        /// </summary>
        private void onFightTrumpClick(GameObject go)
        {
            int index = int.Parse(go.name) - 1;
            if (index < fightIdList.Count)
            {

                ShowSelectIcon(FabaoPanel, FabaoObjs, fightIdList[index], false);
                ShowSelectIcon(FabaoRentPanel, FabaoRentObjs, fightIdList[index], false);

                fightIdList.RemoveAt(index);
                updateFightTrumps();
                updateRentTrumpsGray();
                updateSuits();
            }
        }

        /// <summary>
        /// Sets the selected look on every item in trumpObj whose name equals id. A hidden panel is
        /// skipped; switching panels rebuilds the list through SetTrumpsInfo, which recomputes the
        /// selection from the ids.
        /// </summary>
        private void ShowSelectIcon(GameObject panelObj, List<GameObject> trumpObj, uint id, bool value)
        {
            if (!panelObj.active)
                return;
            for (int i = 0; i < trumpObj.Count; i++)
            {
                if (trumpObj[i].name == id.ToString())
                {
                    setTrumpSelected(trumpObj[i], value);
                }
            }
        }

        private void onFightLingbaoClick(GameObject go)
        {
            ShowSelectIcon(LingbaoPanel, LingbaoObjs, fightPetId, false);
            fightPetId = 0;

            for (int i = 0; i < LingbaoObjs.Count; i++)
            {
                setIconGray(LingbaoObjs[i], false);
            }

            updateFightTrumps();
            updateSuits();
        }
        #endregion

        #region 法宝套装
        /// <summary>
        /// While held, shows the suit popup 75 units above the pressed slot, keeping the popup's
        /// own x. Holding an empty slot shows nothing. Release hides it.
        /// </summary>
        private void onSuitPress(GameObject go, bool boo)
        {
            if (boo)
            {
                int index = int.Parse(go.name) - 1;
                if (index < suits.Count)
                {
                    suitTips.show(suits[index]);
                    suitTips.gameObect.transform.localPosition = new Vector2(suitTips.gameObect.transform.localPosition.x, go.transform.localPosition.y + 75);
                }
            }
            else
            {
                suitTips.hide();
            }
        }

        /// <summary>
        /// Only an empty suit slot opens the full suit view, passing the current suits.
        /// </summary>
        private void onSuitClick(GameObject go)
        {
            int index = int.Parse(go.name) - 1;
            if (index >= suits.Count)
            {
                Singleton<TrumpSuitView>.Instance.OpenView(suits);
            }
        }

        private void onTotalAttrClick(GameObject go)
        {
            if (fightIdList.Count <= 0 && fightPetId == 0)
            {
                return;
            }
        }

        /// <summary>
        /// Having trumps but no pet is blocked with a message. Any other state reaches
        /// ConfirmStart, including a state with nothing selected.
        /// </summary>
        private void onStartClick(GameObject go)
        {
            //有法宝 没有宠物
            if (fightIdList.Count > 0 && fightPetId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpChoiceView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            ConfirmStart();
        }

        private void AutoSelectIdleFabao()
        {
            for (int i = 0; i < FabaoObjs.Count; i++)
            {
                uint id = uint.Parse(FabaoObjs[i].name);
                if (!fightIdList.Contains(id))
                {
                    OnMyTrumpClick(FabaoObjs[i]);
                }
            }
        }

        /// <summary>
        /// Plays the UI sound, runs the caller's callback and closes any guide view. Nothing
        /// happens when show was given no callback.
        /// </summary>
        private void ConfirmStart()
        {
            if (callBack != null)
            {
                SoundMgr.Instance.PlayUIAudio("3011", 0.0f, false);
                callBack();
                Singleton<GuideView>.Instance.CloseView();

            }
        }
        #endregion

        #region 界面上按钮状态设定

        /// <summary>
        /// 更改按钮状态
        /// </summary>
        /// <param name="go"></param>
        /// <param name="boo"></param>
        private void setTrumpSelected(GameObject go, bool boo)
        {
            NGUITools.FindChild(go, "select").SetActive(boo);
            setIconGray(go, boo);
        }

        private void setIconGray(GameObject go, bool boo)
        {
            NGUITools.SetSpriteGray(NGUITools.FindInChild<UISprite>(go, "icon"), boo);
        }

        /// <summary>
        /// Hides every item in the three lists, the templates included. SetTrumpInfo shows them
        /// again as they are reused.
        /// </summary>
        private void clearTrumps()
        {
            for (int i = 0; i < LingbaoObjs.Count; i++)
            {
                LingbaoObjs[i].SetActive(false);
            }
            for (int i = 0; i < FabaoObjs.Count; i++)
            {
                FabaoObjs[i].SetActive(false);
            }
            for (int i = 0; i < FabaoRentObjs.Count; i++)
            {
                FabaoRentObjs[i].SetActive(false);
            }
        }


        #endregion

        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        /// <summary>
        /// Redraws the slots, total, model and suits from the current selection once the view is
        /// open.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateFightTrumps();

        }

        /// <summary>
        /// Closes the suit view along with this one.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<TrumpSuitView>.Instance.CloseView();
        }

        /// <summary>
        /// Subscribes to TrumpChoiceMode updates. CancelUpdateHandler below removes the same
        /// handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpChoiceMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpChoiceMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Reacts only to TrumpChoiceMode. Code 100 while cz is showing stores the opponent's
        /// trumps as the rent list when the type is OnAdvance and that list is not empty, then
        /// redraws the rented list. A code equal to this view's type redraws the current list and
        /// the slots, and checks the guide only for a player level from 9 up to below 10. If no
        /// toggle has switched on yet, current is null and updateToggle draws nothing.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpChoiceMode>.Instance)
            {
                TrumpActiveMsg_38_14 msg = Singleton<TrumpChoiceMode>.Instance.getChoiceData((byte)this.type);

                if (code == 100 && current == cz)
                {
                    if (type == TrumpChoiceType.OnAdvance && msg.theirTrump.Count > 0)
                    {
                        Singleton<TrumpChoiceMode>.Instance.setRentList(msg.theirTrump);
                    }
                    updateToggle(current, true);
                }

                if (code == (byte)this.type)
                {
                    updateToggle(current, true);
                    updateFightTrumps();

                    if (MeVo.instance.Level >= 9 && MeVo.instance.Level < 10 && !Singleton<MapMode>.Instance.IsChangingScene)
                    {
                        CheckShowGuide();
                    }
                }
            }
        }

        private void setActiveListId(List<PActiveTrump> list)
        {
            fightPetId = 0;
            fightIdList.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(list[i].id);
                if (vo != null)
                {
                    if ((vo.SysTrump).control)
                    {
                        if (deadIdList.Contains(list[i].id))
                            continue;
                        else
                            fightPetId = list[i].id;
                    }
                    else
                    {
                        if (Singleton<TianGongMode>.Instance.checkHaveTrump(vo.trumpId))
                        {
                            continue;
                        }
                        fightIdList.Add(list[i].id);
                    }
                }
                else
                {
                    fightIdList.Add(list[i].id);
                }
            }
            if (fightPetId == 0)
            {
                fightIdList.Clear();
            }
        }

        /// <summary>
        /// Shows the first star entries among the seven children star0 to star6 and makes go
        /// active. For example, star 3 shows star0 to star2. A value above 7 shows all seven.
        /// </summary>
        private void setStars(GameObject go, uint star)
        {
            go.SetActive(true);
            List<GameObject> stars = new List<GameObject>();
            for (int i = 0; i < 7; i++)
            {
                stars.Add(NGUITools.FindChild(go, "stars/star" + i));
            }
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(i < star);
            }
        }

        /// <summary>
        /// Returns the pet first, when set, followed by the selected trumps in order. This is the
        /// id list passed to the suit lookup.
        /// </summary>
        private List<uint> getTrumpAndPetIdList()
        {
            List<uint> list = new List<uint>();
            if (fightPetId > 0)
                list.Add(fightPetId);
            list.AddRange(fightIdList);
            return list;
        }

        /// <summary>
        /// True when any selected id is found in TrumpChoiceMode's rent list.
        /// </summary>
        private bool hadRentTrump()
        {
            for (int i = 0; i < fightIdList.Count; i++)
            {
                if (Singleton<TrumpChoiceMode>.Instance.getRentPTrumpById(fightIdList[i]) != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断法宝类型	，isTrumpId是否法宝Id
        /// </summary>
        private bool hasSameTrumpFight(uint id, bool isTrumpId = true)
        {
            return false;
        }

        #region 其他必要方法

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Empties the widget and selection lists and destroys the suit popup.
        /// </summary>
        public override void Destroy()
        {
            LingbaoObjs.Clear();
            FabaoObjs.Clear();
            FabaoRentObjs.Clear();
            FightTrumpObjs.Clear();
            TrumpSuitObjs.Clear();

            fightIdList.Clear();
            suits.Clear();

            suitTips.destroy();
        }

        #endregion

    }
}
