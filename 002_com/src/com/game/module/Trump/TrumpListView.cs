/*
 * Builds and drives a three-tab screen: a pet list with a detail pane on the left, a trump grid,
 * and a LingBaoGroupView for the NORMAL group. A toggle change goes through OnToggleChange to
 * updateToggle, which hides both panels and then fills and shows one of them. Each list is filled
 * once per opening, unless a TrumpMode or GoodsMode update forces a rebuild through DataUpdated.
 * SetTrumpsInfo lays out list items by status, and clicks on an item's head feed showLeftPetInfo,
 * which loads a 3D model, stars, skills and the follow button label. While the group tab is
 * active, a repeating timer saves the group; every tab switch cancels it and Clear cancels it and
 * saves once more.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using GuideLogic = com.game.module.Guide.GuideLogic;

namespace Com.Game.Module.Trump
{
    partial class TrumpListView : BaseView<TrumpListView>
    {
        /// <summary>
        /// Column counts for the two grids: the pet list uses two items per row and the trump grid
        /// uses three.
        /// </summary>
        private byte petGirdMaxPerLine = 2;
        private byte trumpGirdMaxPerLine = 3;

        /// <summary>
        /// Pixel spacing between grid cells, used by calcPos to turn a slot number into a local
        /// position.
        /// </summary>
        private int cellWidth = 266;
        private int cellHeght = 108;

        /// <summary>
        /// Delay in seconds between automatic saves of the group while its tab is active.
        /// </summary>
        private int saveLingBaoTime = 10;

        GameObject petPanel;
        GameObject trumpPanel;

        /// <summary>
        /// Hidden template item; every list entry is a clone of it, so its child paths (head,
        /// stars, stone, equips, tips, topMask) must exist.
        /// </summary>
        GameObject petAndtrumpListItemBase;
        List<GameObject> petSkillList;
        public List<GameObject> petsObj;

        /// <summary>
        /// Tab that is currently shown; updateToggle compares against it to skip rebuilding a panel
        /// that is already active.
        /// </summary>
        UIToggle current;
        UIToggle btnPet;
        public UIToggle btnTrump;
        public UIToggle btn_lingbaoGroup;

        Transform petContainer;
        public Button CloseButton;
        Button btnFollow;
        SpinWithMouse modelSpin;
        Button modelContianer;
        /// <summary>
        /// Display object for the model in the left pane; it is disposed before a new one is made
        /// and when the view closes.
        /// </summary>
        PetDisplay petDisplay;
        TrumpVo trumpModelVo;
        /// <summary>
        /// Action states picked at random when the model is clicked.
        /// </summary>
        private int[] actionArr = new int[]{
            3,
            4,
            5
        };

        public LingBaoGroupView lingBaoGroup;

        bool subViewInit = false;

        int currentState;

        int imageDepth;

        uint petId = 0;
        /// <summary>
        /// 页面跳转到三个界面中的某一个
        /// </summary>
        private TrumpListViewNav ViewNav = TrumpListViewNav.pet;
        
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Trump id shown in the left pane, 0 when nothing is selected; it is also the name of the
        /// highlighted list item.
        /// </summary>
        uint lefTrumpId = 0;
        /// <summary>
        /// Set after the first fill of each list so that switching tabs back and forth does not
        /// rebuild it; reset on close.
        /// </summary>
        bool hadInitPetList = false;
        bool hadInitTrumpList = false;
        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// Only stores the tab; HandleAfterOpenView applies it, so call this before the view opens.
        /// </summary>
        public void SetOpenViewNav(TrumpListViewNav viewNav = TrumpListViewNav.pet)
        {
            ViewNav = viewNav;
        }

        /// <summary>
        /// Runs once to look up child objects and wire callbacks; the guide flag is cleared here,
        /// which also lets SetTrumpsInfo skip its guide check on later fills.
        /// </summary>
        protected override void Init()
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<GuideModel>.Instance.IsShowGuide = false;
            }
            petsObj = new List<GameObject>();
            petPanel = NGUITools.FindChild(gameObject, "pets");
            trumpPanel = NGUITools.FindChild(gameObject, "trumps");
            petContainer = NGUITools.FindInChild<Transform>(petPanel, "right/container");

            petSkillList = new List<GameObject>();
            // The four skill slots are named 1 to 4; onPetSkillPress parses that name to know
            // which skill was pressed.
            for (int i = 1; i <= 4; i++)
            {
                petSkillList.Add(NGUITools.FindChild(petPanel, "left/jineng/" + i));
                NGUITools.FindInChild<Button>(petPanel, "left/jineng/" + i).onPress = onPetSkillPress;
            }

            modelContianer = NGUITools.FindInChild<Button>(gameObject, "pets/left/modelContianer");
            
            modelContianer.onClick = onModelClick;

            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "pets/left/modelContianer");

            
            // The template is kept inactive; SetTrumpInfo activates each clone.
            petAndtrumpListItemBase = NGUITools.FindChild(gameObject, "1");
            petAndtrumpListItemBase.SetActive(false);

            btnPet = NGUITools.FindInChild<UIToggle>(gameObject, "function/pet");
            btnTrump = NGUITools.FindInChild<UIToggle>(gameObject, "function/trump");
            btn_lingbaoGroup = NGUITools.FindInChild<UIToggle>(gameObject, "function/lingbao");
            // Red-dot markers on the tabs start hidden; SetTrumpsInfo turns them on when any item
            // needs attention.
            NGUITools.FindChild(btnPet.gameObject, "tips").SetActive(false);
            NGUITools.FindChild(btnTrump.gameObject, "tips").SetActive(false);
            NGUITools.FindChild(btn_lingbaoGroup.gameObject, "tips").SetActive(false);
            btnPet.onStateChange = OnToggleChange;
            btnTrump.onStateChange = OnToggleChange;
            btn_lingbaoGroup.onStateChange = OnToggleChange;
            

           

            CloseButton = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            CloseButton.onClick = OnCloseClick;

            btnFollow = NGUITools.FindInChild<Button>(gameObject, "pets/left/btn_follow");
            btnFollow.onClick = onBtnFollowClick;

            imageDepth = NGUITools.FindInChild<UISprite>(petAndtrumpListItemBase, "head/icon").depth;
            lingBaoGroup = new LingBaoGroupView();
            lingBaoGroup.groupType = TRUMP_GROUP_TYPE.NORMAL;

            // Binds the group view to the NORMAL group data held by LingBaoGroupMode, builds it
            // under the LingBaoGroup child and keeps it hidden until its tab is chosen.
            lingBaoGroup.groupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.NORMAL];
            lingBaoGroup.buildView(FindChild("LingBaoGroup"));
            lingBaoGroup.Hide();
        }

        /// <summary>
        /// The clicked item's name is the trump id set in SetTrumpInfo. Owned trumps open the
        /// operation view, ones with enough stones send a summon request, and the rest open the
        /// source view.
        /// </summary>
        private void OnPetClick(GameObject obj)
        {
            uint trumpSysId = uint.Parse(obj.name);
            SysTrumpVo sysVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpSysId);
            if (TrumpLogic.IsOwn(sysVo))
            {// 已获得
                Singleton<TrumpOperationView>.Instance.OpenView(trumpSysId);
            }
            else
            {
                if (TrumpLogic.CanOwn(sysVo))
                {// 可召唤
                    Singleton<TrumpControl>.Instance.SendSummonTrump(trumpSysId);
                }
                else
                {// 未召唤
                    Singleton<TrumpSourceView>.Instance.show(trumpSysId);
                }
            }

        }

        /// <summary>
        /// 检查跟随状态按钮
        /// </summary>
        private void CheckBtnFollow()
        {
            // Picks one of three labels: not owned, owned and currently following, or owned but
            // not following. Following is true only when the lingbao held by MeVo for this trump's
            // instance id has the same trump id.
            if (Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId) != null)
            {
                uint _petId = (uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId).Id;
                TrumpVo followVo = MeVo.instance.GetLingBaoVO(_petId);
                if (followVo != null && followVo.trumpId == lefTrumpId)
                {//已跟随
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_100");
                }
                else
                {
                    btnFollow.label.text = LanguageManager.GetWord("TrumpListView_200");
                }
            }
            else
            {
                btnFollow.label.text = LanguageManager.GetWord("TrumpListView_300");
            }



        }
        /// <summary>
        /// A null argument selects the first item in the pet container, the first one laid out by
        /// SetTrumpsInfo; it does nothing if the list is empty. A real click reads the id from the
        /// head's parent item and ignores the item already shown.
        /// </summary>
        private void OnPetHeadClick(GameObject go)
        {
            uint trumpId;
            if (go == null)
            {
                if (petContainer.transform.childCount > 0)
                {
                    trumpId = uint.Parse(petContainer.transform.GetChild(0).name);
                    showLeftPetInfo(trumpId);
                }
              
                return;
            }

            trumpId = uint.Parse(go.transform.parent.name);
            if (trumpId == lefTrumpId)
                return;
            showLeftPetInfo(trumpId);
        }

        /// <summary>
        /// Moves the highlight from the old item to the new one before lefTrumpId is replaced,
        /// because setPetHeadHighlight finds items by that id.
        /// </summary>
        private void showLeftPetInfo(uint trumpId)
        {
            setPetHeadHighlight(lefTrumpId, false);
            setPetHeadHighlight(trumpId, true);
            this.lefTrumpId = trumpId;
            SysTrumpVo sys = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);

            NGUITools.FindInChild<UISprite>(petPanel, "left/top/icon").spriteName = UIUtils.GetFiveImageName(sys.title);
            NGUITools.FindInChild<UILabel>(petPanel, "left/top/desc").text = sys.type_desc;
            UILabel name = NGUITools.FindInChild<UILabel>(petPanel, "left/top/name");
            // Owned trumps use the live TrumpVo and a quality-coloured name; unowned ones get a
            // fresh TrumpVo from TrumpLogic and the name wrapped in a white NGUI colour tag.
            if (TrumpLogic.IsOwn(sys))
            {
                trumpModelVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);

                name.text = TrumpLogic.GetGradeDes(trumpModelVo.pTrump.quality, trumpModelVo.Name);
            }
            else
            {
                trumpModelVo = TrumpLogic.CreateTrumpVo(trumpId);
                name.text = string.Format("[FFFFFF]{0}[-]", trumpModelVo.Name);
            }
            loadTrumpModel();
            // Seven star objects exist; star i is shown when i is at most the trump's star count,
            // e.g. 3 stars shows 1 to 3 and hides 4 to 7.
            for (int i = 1; i <= 7; i++)
            {
                NGUITools.FindChild(petPanel, "left/top/stars/" + i).SetActive(i <= trumpModelVo.pTrump.star);
            }

            showPetSkill(trumpModelVo);
            CheckBtnFollow();
        }

        /// <summary>
        /// Slot 0 shows the talent skill icon and slots 1 to 3 show normalSkillList[0] to [2], so
        /// the trump needs at least three normal skills for all four slots.
        /// </summary>
        private void showPetSkill(TrumpVo trump)
        {
            UISprite sp;
            for (int i = 0; i < petSkillList.Count; i++)
            {
                sp = NGUITools.FindInChild<UISprite>(petSkillList[i], "icon");
                sp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                if(i == 0){
                	SysSkillBaseVo talentSkill = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                    sp.spriteName = talentSkill.icon.ToString();
                }else{
                	sp.spriteName = trump.normalSkillList[i - 1].skillInfo.icon.ToString(); 
                }
            }
        }

        /// <summary>
        /// Pressing opens a tip and releasing closes it. The slot name "1" to "4" becomes
        /// skillIndex 0 to 3; index 0 is the talent skill at x = -128, and e.g. slot "3" gives
        /// index 2, normal skill [1] at x = -128 + 90 = -38.
        /// </summary>
        private void onPetSkillPress(GameObject go, bool value)
        {
            if (trumpModelVo == null)
                return;
            if (value)
            {
                int skillIndex = int.Parse(go.name) - 1;
                if (skillIndex >= 1)
                {
                    TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[skillIndex - 1], -128 + skillIndex * 45, 16);
                }
                else
                {
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -128 + skillIndex * 55, 16);
                }
            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }

        /// <summary>
        /// 设置 左边头像框光环 激活属性
        /// </summary>
        /// <param name="trumpId"></param>
        /// <param name="active"></param>
        private void setPetHeadHighlight(uint trumpId, bool active)
        {
            // The lookup can fail, e.g. when lefTrumpId is 0 or the item is not in the pet list,
            // so a missing object is skipped.
            GameObject go = NGUITools.FindChild(petContainer.gameObject, trumpId + "/head/highlight");
            if (go != null) go.SetActive(active);
        }



        /// <summary>
        /// Only the toggle that turns on matters. If the trump tab is not yet open for the player,
        /// current is set to btnTrump before switching back to pets, so updateToggle's current !=
        /// btnPet check does not skip showing the pet panel.
        /// </summary>
        private void OnToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == btnTrump && !OpenLevelLimitManager.CheckOpenState(48, true))
                {
                    current = btnTrump;
                    btnPet.value = true;
                    return;
                }
                updateToggle(UIToggle.current);
                current = UIToggle.current;
                
            }
        }

        /// <summary>
        /// Hides both panels and stops the save timer first, so only the chosen tab ends up visible
        /// and at most one save chain runs. The force flag rebuilds the list and re-shows the panel
        /// even when that tab is already current.
        /// </summary>
        private void updateToggle(UIToggle t, bool force = false)
        {
            petPanel.SetActive(false);
            trumpPanel.SetActive(false);
            removeDelaySaveLingbaoGroup();
            if (t != btn_lingbaoGroup)
                lingBaoGroup.Hide();

            if (t == btnPet)
            {
                if (force || (current != btnPet))
                {
                    if (!hadInitPetList || force)
                        SetTrumpsInfo(1);
                    
                   
                    petPanel.SetActive(true);
                    // Selects the first pet so the left pane always has something to show after
                    // the panel opens.
                    OnPetHeadClick(null);
                    hadInitPetList = true;
                }
            }
            else if (t == btnTrump)
            {
                if (force || (current != btnTrump))
                {
                    if (!hadInitTrumpList || force)
                        SetTrumpsInfo(0);

                    trumpPanel.SetActive(true);
                    hadInitTrumpList = true;
                }
            }
            else if (t == btn_lingbaoGroup)
            {
                // Refreshes the group's fight point and starts the save chain;
                // DelaySaveLingBaoGroup then reschedules itself every saveLingBaoTime seconds.
                lingBaoGroup.Show();
                lingBaoGroup.UpdateGroupFightPoint();
                vp_Timer.In(saveLingBaoTime, DelaySaveLingBaoGroup, null);
             }
        }

        /// <summary>
        /// Cancels pending vp_Timer events by the method name, which stops the self-rescheduling
        /// chain.
        /// </summary>
        private void removeDelaySaveLingbaoGroup()
        {
            vp_Timer.CancelAll("DelaySaveLingBaoGroup");
        }

        private void DelaySaveLingBaoGroup()
        {
            Singleton<LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.NORMAL);
            vp_Timer.In(saveLingBaoTime, DelaySaveLingBaoGroup, null);

        }




        public EventDelegate.Callback updateCallbackFabao;

        public Button guideFabaoButton = null;

        /// <summary>
        /// Lays out one list: petType 1 fills the pet panel and any other value fills the trump
        /// grid. Filling is skipped while one of four listed guide types is running, and the trump
        /// grid is skipped if its feature is not open.
        /// </summary>
        private void SetTrumpsInfo(int petType = 1)
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                if (GuideLogic.GuideManager.Instance.CurrentGuideType == 26 || 
                    GuideLogic.GuideManager.Instance.CurrentGuideType == 25 ||
                    GuideLogic.GuideManager.Instance.CurrentGuideType == 27 ||
                    GuideLogic.GuideManager.Instance.CurrentGuideType == 31)
                {
                    return;
                }
            }
            if (petType == 0)
            {
                if (!OpenLevelLimitManager.CheckOpenState(48, false))
                {
                    return;
                }
            }
            int index = 0;
            int x, y;
            UIScrollView scrollView;
            bool pet;
            if (petType == 1)
            {
                pet = true;
                scrollView = NGUITools.FindInChild<UIScrollView>(petPanel, "right/container");
                // The tab marker is cleared here and turned back on by SetTrumpInfo if any item
                // needs attention.
                NGUITools.FindChild(btnPet.gameObject, "tips").SetActive(false);
            }
            else
            {
                pet = false;
                scrollView = NGUITools.FindInChild<UIScrollView>(trumpPanel, "container");
                NGUITools.FindChild(btnTrump.gameObject, "tips").SetActive(false);
            }
            // Holds entries that cannot be summoned yet so they can be placed after all others.
            List<SysTrumpVo> cantOwnTrump = new List<SysTrumpVo>();//临时列表，保存暂时还不能召唤的灵宝
            byte GridMaxPerLine = pet ? petGirdMaxPerLine : trumpGirdMaxPerLine;

            //第一部分，可召唤灵宝放在最前
            foreach (SysTrumpVo vo in TrumpLogic.SysTrumps)
            {
                // The control flag splits the two lists: true entries go to the pet list and false
                // entries to the trump grid.
                if (vo.control == pet)
                {
                    // Owned entries are skipped here because the loop over TrumpMode.AllTrumps
                    // places them next.
                    if (TrumpLogic.IsOwn(vo))
                        continue;

                    if (TrumpLogic.CanOwn(vo))
                    {
                        calcPos(index, GridMaxPerLine, out x, out y);
                        SetTrumpInfo(vo, index, true, scrollView.transform, x, y, vo.name);
                        index++;
                    }
                    else
                    {
                        cantOwnTrump.Add(vo);
                    }
                }
            }

            //第二部分，已召唤灵宝放在第二
            foreach (TrumpVo vo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (vo.SysTrump.control == pet)
                {
                    calcPos(index, GridMaxPerLine, out x, out y);
                    SetTrumpInfo(vo.SysTrump, index, true, scrollView.transform, x, y, vo.Name);
                    index++;
                }
            }

            //第三部分，还不能召唤的灵宝
            int count = Mathf.CeilToInt(index * 1f/(GridMaxPerLine * 1f)) *GridMaxPerLine;

            foreach (SysTrumpVo vo in cantOwnTrump)
            {
                calcPos(count, GridMaxPerLine, out x, out y);
                // The child is reused by index while the position comes from count, so locked
                // entries stay contiguous among children but start on a fresh row on screen.
                SetTrumpInfo(vo, index, false, scrollView.transform, x, y, vo.name);
                index++;
                count++;
            }
            scrollView.ResetPosition();

            // Once the list exists, pending guide callbacks run a single time and are cleared, and
            // only when their target button was found among the items.
            if (updateCallback != null && guideButton != null)
            {
                updateCallback();
                updateCallback = null;
            }
            if (updateCallbackFabao != null && guideFabaoButton != null)
            {
                updateCallbackFabao();
                updateCallbackFabao = null;
            }
            
        }

        /// <summary>
        /// Row-major layout: x = (pos mod columns) * 266 and y = (pos div columns) * -108 + 9. For
        /// pos 4 with 3 columns, x = 266 and y = -99.
        /// </summary>
        private void calcPos(int pos, int maxPerLine, out int x, out int y)
        {
            x = pos % maxPerLine * cellWidth;
            y = pos / maxPerLine * -cellHeght + 9;
        }

        /// <summary>
        /// // 具体的灵宝
        /// </summary>
        /// <param name="trump"></param>
        /// <param name="num"></param>
        /// <param name="own"></param>
        /// <param name="paret"></param>
        /// <param name="posX"></param>
        /// <param name="posY"></param>
        /// <param name="name"></param>
        private void SetTrumpInfo(SysTrumpVo trump, int num, bool own, Transform paret, int posX, int posY, string name)
        {

            GameObject pet;
            // Reuses the child at this index when one exists and clones the template otherwise.
            // Click handlers are only attached on creation, so a reused item keeps the handlers of
            // its first use.
            if (num >= paret.transform.childCount)
            {
                pet = UnityEngine.Object.Instantiate(petAndtrumpListItemBase) as GameObject;

                // Only pet-list items get a head click and an enabled head collider; on trump
                // items the head click is disabled.
                if (trump.control)//灵宝与灵兽操作有区别
                {
                    NGUITools.FindInChild<Button>(pet, "head").onClick = OnPetHeadClick;
                }
                NGUITools.FindInChild<BoxCollider>(pet, "head").enabled = trump.control;
                pet.GetComponent<Button>().onClick = OnPetClick;
                pet.transform.parent = paret;
                pet.transform.localScale = new Vector3(0.92f, 0.92f, 1f);
               pet.SetActive(true);
                // Items for two specific trump ids are kept as target buttons for the guide
                // callbacks run at the end of SetTrumpsInfo.
                if (trump.id == 113)
                    guideFabaoButton = pet.GetComponent<Button>();
                if (trump.id == 123)
                    guideButton = pet.GetComponent<Button>();
            }
            else
            {
               pet = paret.transform.GetChild(num).gameObject;
            }
            pet.transform.localPosition = new Vector3(posX, posY);

            // The name is set to the trump id on every call; OnPetClick, OnPetHeadClick and
            // setPetHeadHighlight all rely on it.
            pet.name = trump.id.ToString();
            NGUITools.FindInChild<TweenAlpha>(pet, "stone/foreground").enabled = false;
            NGUITools.FindChild(pet, "stars").SetActive(true);

            bool needTips = false;
            bool equipNeedTips = false;

            bool topmask = false;

            // Entries that are not owned, or can be summoned now, show stone progress instead of
            // level and equips. Progress is stones in bag over stones needed at the born star,
            // e.g. 12 of 30 gives a slider at 0.4 and the label "12/30".
            if (own == false || TrumpLogic.CanOwn(trump))//不拥有 或者可以召唤（即将拥有）
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(pet, "topMask"), false);
                Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(pet, "head"), trump.id, ItemType.Trump);
                NGUITools.FindInChild<UILabel>(pet, "name").text = name;
                NGUITools.FindChild(pet, "equips").SetActive(false);
                NGUITools.FindChild(pet, "level").SetActive(false);

                SetStar(pet, (uint)trump.born_star);

                NGUITools.FindChild(pet, "stone").SetActive(true);
                int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)trump.soul_id);
                int stoneNeed = TrumpLogic.GetNeedStone(trump, (uint)trump.born_star);
                NGUITools.FindInChild<UISlider>(pet, "stone").value = (float)stoneCount/(float)stoneNeed;

                NGUITools.FindInChild<UILabel>(pet, "stone/num").text = stoneCount + "/" + stoneNeed;
                // When enough stones are held the count label is replaced by a word, the stone bar
                // pulses and the item is flagged; otherwise the item is covered by the top mask.
                if (TrumpLogic.CanOwn(trump))//碎片满足要求
                {
                    NGUITools.FindInChild<UILabel>(pet, "stone/num").text = LanguageManager.GetWord("TrumpListView_400");
                    NGUITools.FindInChild<TweenAlpha>(pet, "stone/foreground").enabled = true;
                    needTips = true;
                }
                else
                {
                    topmask = true;
                }
            }
            else//已拥有
            {
                // Owned entries look up the live record, show level, current stars and equip
                // slots, and are flagged when they can be upgraded or evolved.
                PTrump ptrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id).pTrump;
                Singleton<ItemManager>.Instance.InitItemByUId(NGUITools.FindChild(pet, "head"), ptrump.id, ItemType.Trump);
                NGUITools.FindInChild<UILabel>(pet, "name").text = TrumpLogic.GetGradeDes(ptrump.quality, name);
                NGUITools.FindChild(pet, "equips").SetActive(true);
                NGUITools.FindChild(pet, "level").SetActive(true);
                NGUITools.FindInChild<UILabel>(pet, "level/label").text = "Lv." + ptrump.level;

                SetStar(pet, ptrump.star);

                equipNeedTips = SetEquipInfo(pet, ptrump);

                NGUITools.FindChild(pet, "stone").SetActive(false);
                if (TrumpLogic.CanUpgrade(ptrump) || TrumpLogic.CanEvolve(ptrump))
                {
                    needTips = true;
                }
            }

            NGUITools.FindInChild<UISprite>(pet, "trumptype/icon").spriteName = UIUtils.GetFiveImageName(trump.title);

            NGUITools.FindChild(pet, "tips").SetActive(needTips || equipNeedTips);
            NGUITools.FindChild(pet, "topMask").SetActive(topmask);

            // Any flagged item also lights the marker on its own tab, chosen by the control flag.
            if (needTips || equipNeedTips)
            {
                if (trump.control)
                {
                    NGUITools.FindChild(btnPet.gameObject, "tips").SetActive(true);
                }
                else
                {
                    NGUITools.FindChild(btnTrump.gameObject, "tips").SetActive(true);
                }
            }
        }
        /// <summary>
        /// Shows the first starnum of TrumpLogic.MaxStar star objects on a list item; the list only
        /// serves the loop.
        /// </summary>
        private void SetStar(GameObject pet, uint starnum)
        {
            List<GameObject> stars = new List<GameObject>();
            for (int i = 0; i < TrumpLogic.MaxStar; i++)
            {
                stars.Add(NGUITools.FindChild(pet, "stars/" + (i + 1)));
                stars[i].SetActive(i < starnum);
            }
        }

        /// <summary>
        /// Fills five equip slots from the state TrumpLogic reports for each. States 0 to 4 show an
        /// empty icon: 0 with no marker, 1 or 3 with a green plus, 2 or 4 with a yellow plus. Any
        /// higher state shows the needed item. Returns true if any slot was 1 or 3.
        /// </summary>
        private bool SetEquipInfo(GameObject obj, PTrump trump)
        {
            bool tips = false;

            List<GameObject> equips = new List<GameObject>();
            equips.Add(NGUITools.FindChild(obj, "equips/1"));
            equips.Add(NGUITools.FindChild(obj, "equips/2"));
            equips.Add(NGUITools.FindChild(obj, "equips/3"));
            equips.Add(NGUITools.FindChild(obj, "equips/4"));
            equips.Add(NGUITools.FindChild(obj, "equips/5"));

            for (int i = 0; i < equips.Count; i++)
            {
                int state = TrumpLogic.CheckEquip(trump, i + 1);
                int needid = TrumpLogic.GetNeedEquip(trump, i + 1);
                SysItemVo needvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)needid);
                UILabel label = NGUITools.FindInChild<UILabel>(equips[i], "label");
                UISprite arr = NGUITools.FindInChild<UISprite>(equips[i], "tipicn");

                if (state <= 4)
                {
                    Singleton<ItemManager>.Instance.InitItem(equips[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    if (state == 0)
                    {
                        NGUITools.SetActive(arr, false);
                    }
                    else if (state == 1 || state == 3)
                    {
                        // Also turns on the item's own tips marker at once, ahead of the final
                        // tips update in SetTrumpInfo.
                        NGUITools.FindChild(obj, "tips").SetActive(true);
                        NGUITools.SetActive(arr, true);
                        arr.spriteName = "jiahao_g";
                        tips = true;
                    }
                    else if (state == 2 || state == 4)
                    {
                        NGUITools.SetActive(arr, true);
                        arr.spriteName = "jiahao_y";
                    }
                }
                else
                {
                    NGUITools.SetActive(arr, false);
                    Singleton<ItemManager>.Instance.InitItem(equips[i], (uint)needid, ItemType.BaseGoods);
                }
            }

            return tips;
        }

        private void OnCloseClick(GameObject obj)
        {
            Singleton<TrumpView>.Instance.CloseView();
        }

        /// <summary>
        /// For an owned trump, a non-null follow record sends PetFollow(0) and otherwise sends its
        /// instance id. An unowned trump opens its source view instead.
        /// </summary>
        private void onBtnFollowClick(GameObject go)
        {
            if (Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId) != null)
            {
                uint _petId = (uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId).Id;
                TrumpVo followVo = MeVo.instance.GetLingBaoVO(_petId);
                if (followVo != null)
                {//取消跟随
                    Singleton<TrumpChoiceControl>.Instance.PetFollow(0);
                }
                else
                {//设为跟随
                    Singleton<TrumpChoiceControl>.Instance.PetFollow((uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId).Id);
                }

            }
            else
            {
                Singleton<TrumpSourceView>.Instance.show(lefTrumpId);

            }

        }

        /// <summary>
        /// The trump grid is filled first so the trump tab marker is correct even when another tab
        /// opens. Setting the toggle value then fires OnToggleChange, which shows the chosen tab.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            SetTrumpsInfo(0);

            switch (ViewNav)
            {
                case TrumpListViewNav.pet:
                    btnPet.startsActive = true;
                    btnPet.value = true;
                    break;
                case TrumpListViewNav.trump:
                    btnTrump.startsActive = true;
                    btnTrump.value = true;
                    break;
                case TrumpListViewNav.group:
                    btn_lingbaoGroup.startsActive = true;
                    btn_lingbaoGroup.value = true;
                    break;
            }
        }

        /// <summary>
        /// Resets the tab to pets and clears the selection and fill flags, so the next opening
        /// rebuilds both lists from scratch.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // 数据处理
            ViewNav = TrumpListViewNav.pet;
            lefTrumpId = 0;
            hadInitPetList = false;
            hadInitTrumpList = false;
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Subscribes to the three data sources on register; CancelUpdateHandler removes the same
        /// handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
        }


        /// <summary>
        /// Trump or pet-goods changes force both lists to rebuild, with the current tab rebuilt
        /// last so its panel is the one left visible; nothing is rebuilt while the group tab is
        /// current. A summon change in MeVo only refreshes the follow label.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if ((sender == Singleton<TrumpMode>.Instance && code == 1) || (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS))
            {
                if (current == btnPet)
                {
                    updateToggle(btnTrump, true);
                    updateToggle(btnPet, true);
                }
                else if (current == btnTrump)
                {
                    updateToggle(btnPet, true);
                    updateToggle(btnTrump, true);
                }
            }
            else if(sender == MeVo.instance && code == MeVo.DataMyPetSummon)
            {
                CheckBtnFollow();
            }
        }

        /// <summary>
        /// Disposes the model before the base close so it does not outlive the view.
        /// </summary>
        public override void CloseView()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            base.CloseView();
        }

        public override void Destroy()
        {
            subViewInit = false;
            base.Destroy();
        }

        public Button GetGuideButton()
        {
            return guideButton;
        }
        /// <summary>
        /// Stops the save timer, saves the group one final time and releases the group view;
        /// lingBaoGroup is null afterward, so Init must run again before updateToggle is used.
        /// </summary>
        public override void Clear()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            removeDelaySaveLingbaoGroup();
            Singleton<LingBaoGroupControl> .Instance.SaveGroup(TRUMP_GROUP_TYPE.NORMAL);
            lingBaoGroup.Clear();
            lingBaoGroup = null;
            base.Clear();
        }

        /// <summary>
        /// Drops any previous model, then registers the load callback before creating the new
        /// display, so the callback is attached before the load can finish.
        /// </summary>
        private void loadTrumpModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);

        }

        /// <summary>
        /// Unsubscribes at once so one load calls back only once. If the view closed during the
        /// load, the new display is disposed instead of being placed.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            petDisplay = (PetDisplay)go;
            go.GetVo().ModelLoadCallBack -= onTrumpModelLoadBack;
            if (!this.IsOpened)
            {
                go.Dispose();
                return;
            }
            setModel();
        }

        /// <summary>
        /// Parents the model under the container at (30, -60 + a per-trump offset), turns it to the
        /// configured show angle and scales it evenly by model_radio times the view scale. It then
        /// moves it to the Mode layer and turns off its own collider.
        /// </summary>
        private void setModel()
        {
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            float modelScale = TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            int y = TrumpView.ModelDisplayYOffset(trumpModelVo.SysTrump.id);
            petDisplay.GoBase.transform.localPosition = new Vector3(30, -60+y, 0);
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localEulerAngles.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localEulerAngles.z);

            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * modelScale, trumpModelVo.SysTrump.model_radio * modelScale, trumpModelVo.SysTrump.model_radio * modelScale);

            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));

            petDisplay.BoxCollider.enabled = false;

        }

        /// <summary>
        /// Plays one of the three action states at random; Random.Range with integers excludes the
        /// upper bound, so the index is 0 to 2.
        /// </summary>
        private void onModelClick(GameObject go)
        {
            if (petDisplay != null && petDisplay.GoBase != null && trumpModelVo != null)
            {
                int actionId = actionArr[UnityEngine.Random.Range(0, actionArr.Length)];
                petDisplay.Controller.ACTControler.SetState(actionId);
            }
        }


        /// <summary>
        /// Uses the pet scroll view only when the pet tab is current; any other tab, including the
        /// group tab, resets the trump grid.
        /// </summary>
        public void resetScrollViewPosition()
        {
            UIScrollView scrollView;
            if(current == btnPet){
                 scrollView = NGUITools.FindInChild<UIScrollView>(petPanel, "right/container");
            }else{
                 scrollView = NGUITools.FindInChild<UIScrollView>(trumpPanel, "container");
            }
            if(scrollView != null){ scrollView.ResetPosition(); }
        }

    }


    /// <summary>
    /// Plain data holder with public fields and no behavior of its own; strArg is initialised so it
    /// is never null on a new instance.
    /// </summary>
    public class TrumpSpecialEffectVo
    {
        public int value;
        
        public int startEffect;
        public bool rotationForMain;
        public float effectTime;
        public int rate;
        public string strArg = string.Empty;
        public int intArg1;
        public int intArg2;
        public int intArg3;
        public int[] effects;
        public int skillId;
    }
}
