/*
 * Shows the dungeon map screen: a horizontally scrolling strip of section panels, each drawing the
 * copy points of one copy type (Common, Elite or Hard) in one section, with type tabs,
 * previous/next section buttons, a star progress bar and three star reward boxes. The selection is
 * a section ID plus a copy-type ID, both resolved through the BaseDataMgr dungeon tree: root node
 * 0 lists the sections, each section lists one copy-type ID per CopyType index, and each copy-type
 * node lists its copy IDs. show sets the selection, and HandleAfterOpenView rebuilds the three
 * recycled grid panels when the copy-type ID changed and then centers the strip after a short
 * timer. Each centering ends in onCenterFinish, which takes the selection from the centered panel,
 * moves the spare panel to the far side and refreshes tabs, buttons, points and rewards. Clicking
 * a point opens CopyDetailView; clicking a box either claims its reward or shows what it contains.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.Public.UICommon;
using com.game.vo;
using System;
using System.Collections.Generic;
using com.game.module.Task;
using com.game.module.test;
using com.game.module.Guide;
using Com.Game.Module.Manager;
using com.game.module.effect;
using com.game.module.Guide.GuideLogic;
using com.game.module.main;


/// <summary>
/// 副本地图UI
/// 内包含CopyDetailView界面
/// </summary>
namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Singleton view built on BaseView. Its UI references are looked up once in Init and reused on
    /// every opening, so per-opening state such as arrowsCopyId has to be reset explicitly in show
    /// and HandleBeforeCloseView.
    /// </summary>
    public class CopyPointView : BaseView<CopyPointView>
    {

        /// <summary>
        /// Closes the parent CopyView rather than only this panel; see CloseOnClick.
        /// </summary>
        private Button btn_close;
        /// <summary>
        /// Hidden in initUI. UpdateCitySwitchingButton shows it only when a next section has an
        /// entry for the current type and every copy of the current section is cleared.
        /// </summary>
        private Button btn_next_city;
        /// <summary>
        /// Shown by UpdateCitySwitchingButton only when the current section is not the first one
        /// and the previous section has a copy-type ID for the selected type.
        /// </summary>
        private Button btn_up_city;

        /// <summary>
        /// Markers under the previous and next buttons. UpdateBoxTips turns one on when another
        /// copy type of the current difficulty, on that side of the selected ID, has a claimable
        /// star box.
        /// </summary>
        private GameObject prev_hhhd;
        private GameObject next_hhhd;

        /// <summary>
        /// The object names of these boxes, "1", "2" and "3", are parsed by onBoxClick and
        /// loadBoxEffect as the reward phase, so renaming the objects would shift the claim index.
        /// </summary>
        public Button btn_box1;
        public Button btn_box2;
        public Button btn_box3;

        /// <summary>
        /// Holds the stars earned divided by the maximum of three per copy in the selected copy
        /// type; set in UpdateStarAwards.
        /// </summary>
        private UISlider starGetSlider;

        //当前选择的底部按钮
        private Button ckb_cur;

        //普通
        private Button ckb_PT;

        //精英
        public Button ckb_JY;

        //困难
        private Button ckb_KN;

        //滚动层
        private UIScrollView scrollView;

        //副本列表
        private UIGrid grid;

        //遮罩层
        private UIPanel middlePanel;

        //grid居中处理
        private UICenterOnChild gridCenter;

        //副本名
        private UILabel worldName;

        //副本地图小点
        private GameObject basePointSmall;

        //副本地图大点
        private GameObject basePointBig;

        //副本区域ui
        private GameObject baseSectionUI;

        /// <summary>
        /// Bobbing guide arrow. startArrows moves it onto arrowsPointObj once centering finishes,
        /// or hides it when there is no target.
        /// </summary>
        private GameObject arrowsObj;

        /// <summary>
        /// Set in UpdateCopyPoints to the open point whose copy ID equals the task copy ID, in the
        /// same step that raises needGuide.
        /// </summary>
        public Button GuideCopyButton;

        /// <summary>
        /// Assigned in UpdateCopyPoints to a three-star point whose allowed entries are not used
        /// up. Nothing here clears it, so between matches it keeps the last button found.
        /// </summary>
        public Button GuideThreeStarBtn;

        /// <summary>
        /// Base count that setSectionUIDetails uses to choose the point background: layouts with
        /// this many slots plus 3, 5 or 6 get the 9-, 11- or 12-slot sprite.
        /// </summary>
        readonly int COPY_POINT_NUM_PER_GROUP = 6;

        /// <summary>
        /// 正常副本点与副本区域的深度
        /// </summary>
        readonly int NORMAL_COPY_POINT_DEPTH = 1019;
        /// <summary>
        /// 灰色副本点与副本区域的深度
        /// </summary>
        readonly int GRAY_COPY_POINT_DEPTH = 1519;

        /// <summary>
        /// 当前选择的副本区域ID
        /// </summary>
        private uint selectSectionId = 11;

        /// <summary>
        /// 当前选择的副本类型ID
        /// </summary>
        private uint selectCopyTypeId;
        /// <summary>
        /// 当前选择的副本类型
        /// </summary>
        private CopyType selectCopyType;

        /// <summary>
        /// 当前选择的副本区域ID的列表
        /// </summary>
        private string[] sectionIdList;

        /// <summary>
        /// These effects are held only so they can be removed through EffectMgr by name. A new
        /// effect passed to the matching Created method removes the previous one, and
        /// HandleBeforeCloseView removes whatever is left.
        /// </summary>
        private GameObject actGoddnessAfterEffect;
        private GameObject actGoddnessTipsEffect;

        /// <summary>
        /// 领取奖励时报名的窗口
        /// </summary>
        private GameObject allStarsReward;

        /// <summary>
        /// 领取奖励时的确认按钮
        /// </summary>
        public Button btnOk;


        /// <summary>
        /// Reset to false at the start of every UpdateCopyPoints. It becomes true only when an open
        /// point matches a task copy ID no higher than 20012 while GuideModel is not already
        /// showing a guide.
        /// </summary>
        public bool needGuide = false;

        //宝箱
        private GameObject[] boxes;

        //副本区域ui列表
        private List<GameObject> gridChilds;

        //指引箭头指向的副本ID
        private uint arrowsCopyId;

        //当前副本类型下的副本ID列表
        public string[] idList;

        //指引箭头指向的副本点
        private GameObject arrowsPointObj;


        /// <summary>
        /// Does nothing beyond BaseView; every UI lookup waits for Init.
        /// </summary>
        public CopyPointView()
            : base()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// 打开默认view
        /// </summary>
        /// <param name="copyId">不为0则直接跳转到对应副本的副本地图界面</param>
        public void show(uint copyId)
        {
            //初始化时清除上次死亡要跳转的副本
            arrowsCopyId = 0;

            // Both lookups climb the dungeon tree from the copy: the copy's parent is its
            // copy-type node, and that node's parent is the section. A copyId of 0 makes
            // GetTypeByCopyId return Common.
            selectCopyType = GetTypeByCopyId(copyId);
            selectSectionId = GetSectionByCopyId(copyId);
            // The selection must be in place before opening, because HandleAfterOpenView derives
            // selectCopyTypeId from selectSectionId and selectCopyType.
            OpenView();
        }

        /// <summary>
        /// Default entry point. For Common with a pending task copy it opens at that copy's
        /// section; in every other case it opens at the section CopyPointMode reports for the
        /// player's progress in the chosen type.
        /// </summary>
        public void show(CopyType copyType = CopyType.Common)
        {
            //初始化时清除上次死亡要跳转的副本
            arrowsCopyId = 0;

            selectCopyType = copyType;
            if (copyType == CopyType.Common && TaskModel.Instance.TaskCopyMapId != 0)
            {
                selectSectionId = this.GetSectionByCopyId(TaskModel.Instance.TaskCopyMapId);
            }
            else
            {
                selectSectionId = CopyPointMode.Instance.getSectionIdByProgress(selectCopyType);
            }
            OpenView();
        }

        /// <summary>
        /// 界面初始化执行
        /// </summary>
        protected override void Init()
        {
            // initData has to run first, because initUI and every later grid step use gridChilds
            // and sectionIdList, which are created there.
            initData();
            initUI();
            InitLabelLanguage();
        }

        /// <summary>
        /// 初始化数据方法
        /// </summary>
        private void initData()
        {
            gridChilds = new List<GameObject>();
            // Root node 0 of the dungeon tree lists every section ID in order. Previous/next
            // navigation and GetSectionSub index into this array.
            sectionIdList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(0).list, ',');
        }

        private void InitLabelLanguage()
        {
            // Each tab has a background label and a highlight label. Both get the same word, so
            // the tab reads the same whether it is selected or not.
            this.FindInChild<UILabel>("panelTop/buttons/btn_pt/background/label").text = LanguageManager.GetWord("CopyPointView.partOne");
            this.FindInChild<UILabel>("panelTop/buttons/btn_pt/hightlight/label").text = LanguageManager.GetWord("CopyPointView.partOne");
            this.FindInChild<UILabel>("panelTop/buttons/btn_jy/background/label").text = LanguageManager.GetWord("CopyPointView.partTwo");
            this.FindInChild<UILabel>("panelTop/buttons/btn_jy/hightlight/label").text = LanguageManager.GetWord("CopyPointView.partTwo");
            this.FindInChild<UILabel>("panelTop/buttons/btn_kn/background/label").text = LanguageManager.GetWord("CopyPointView.partThree");
            this.FindInChild<UILabel>("panelTop/buttons/btn_kn/hightlight/label").text = LanguageManager.GetWord("CopyPointView.partThree");
        }

        /// <summary>
        /// 初始化ui间控件关联方法
        /// </summary>
        private void initUI()
        {
            this.arrowsObj = this.FindChild("panelMiddle/zhiyin");
            // The tween moves the inner sprite up 40 units and back in PingPong style, so later
            // code only repositions the parent arrowsObj and the bobbing continues.
            TweenPosition tweenPosition = TweenPosition.Begin(NGUITools.FindChild(this.arrowsObj, "sprite"), 0.5f, new Vector3(0, 40.0f));
            tweenPosition.method = UITweener.Method.EaseOut;
            tweenPosition.style = UITweener.Style.PingPong;
            this.arrowsObj.SetActive(false);

            allStarsReward = this.FindChild("AllStarsRewardView");
            // The reward popup stays hidden until onBoxClick fills it for a box that cannot be
            // claimed yet.
            allStarsReward.SetActive(false);

            //退出按钮
            btn_close = this.FindInChild<Button>("panelTop/btn_close");

            //下一个按钮
            btn_next_city = this.FindInChild<Button>("panelTop/btn_next");
            btn_next_city.SetActive(false);


            //上一个按钮
            btn_up_city = this.FindInChild<Button>("panelTop/btn_prev");
            btn_up_city.SetActive(false);

            // Hint markers that live under the prev/next buttons. UpdateBoxTips and
            // moveSectionOnCenter switch them on and off.
            prev_hhhd = FindChild("panelTop/btn_prev/hhhd");
            next_hhhd = FindChild("panelTop/btn_next/hhhd");

            //副本大地图名字
            worldName = this.FindInChild<UILabel>("panelTop/section/name");
            // Stays blank until UpdateCopyInfoByCity writes the section name after the first
            // centering.
            worldName.text = string.Empty;

            //底部tab按钮
            ckb_PT = this.FindInChild<Button>("panelTop/buttons/btn_pt");
            ckb_JY = this.FindInChild<Button>("panelTop/buttons/btn_jy");
            ckb_KN = this.FindInChild<Button>("panelTop/buttons/btn_kn");

            //宝箱
            btn_box1 = this.FindInChild<Button>("panelTop/jiangli/box/1");
            btn_box2 = this.FindInChild<Button>("panelTop/jiangli/box/2");
            btn_box3 = this.FindInChild<Button>("panelTop/jiangli/box/3");

            //星星进度
            starGetSlider = this.FindInChild<UISlider>("panelTop/jiangli/exp");

            scrollView = this.FindInChild<UIScrollView>("panelMiddle");
            middlePanel = this.FindInChild<UIPanel>("panelMiddle");
            grid = this.FindInChild<UIGrid>("panelMiddle/grid");
            gridCenter = grid.GetComponent<UICenterOnChild>();

            // The same three box objects as the buttons, kept in an array so that boxes[phase - 1]
            // lines up with reward status index phase - 1.
            GameObject box1 = NGUITools.FindChild(gameObject, "panelTop/jiangli/box/" + 1);
            GameObject box2 = NGUITools.FindChild(gameObject, "panelTop/jiangli/box/" + 2);
            GameObject box3 = NGUITools.FindChild(gameObject, "panelTop/jiangli/box/" + 3);
            boxes = new GameObject[] { box1, box2, box3 };

            // Templates cloned for every point by setSectionUIDetails: the small one for UI type 0
            // and the big one otherwise. The icon atlas is set on the templates here, so each
            // clone carries it.
            basePointSmall = this.FindChild("other/small");
            NGUITools.FindInChild<UISprite>(basePointSmall, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            basePointBig = this.FindChild("other/big");
            NGUITools.FindInChild<UISprite>(basePointBig, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            basePointBig = this.FindChild("other/big");

            // Template for the three section panels that createSectionGrid adds to the grid.
            baseSectionUI = this.FindChild("other/gridItem");

            //关闭方法
            btn_close.onClick = CloseOnClick;
            //下一个副本区域方法
            btn_next_city.onClick = NextCityOnClick;
            //上一个副本区域方法
            btn_up_city.onClick = UpCityOnClick;
            //普通按钮方法
            ckb_PT.onClick = CommonCopyChoose;
            //精英按钮方法
            ckb_JY.onClick = HardCopyChoose;
            //困难按钮方法
            ckb_KN.onClick = DeathCopyChoose;

            //领取副本奖励
            btn_box1.onClick = onBoxClick;
            // All three boxes share onBoxClick, which tells them apart by object name.
            btn_box2.onClick = onBoxClick;
            btn_box3.onClick = onBoxClick;
        }

        /// <summary>
        /// 注册更新广播处理
        /// 如果view内有 Singleton<XModel>.Instance.UpdateData(); 的广播监听 那么必须 用此方法
        /// 重载此方法
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler using the same
            // method, so handlers do not pile up across openings.
            CopyPointMode.Instance.dataUpdated += UpdateCopyView;
            CopyMode.Instance.dataUpdated += UpdataAllstarsReward;
        }

        public override void CancelUpdateHandler()
        {
            CopyPointMode.Instance.dataUpdated -= UpdateCopyView;
            CopyMode.Instance.dataUpdated -= UpdataAllstarsReward;
        }

        /// <summary>
        /// VIEW打开后处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            //打开UI时，初始化指引，
            arrowsObj.SetActive(false);
            // The panel is kept almost invisible while the strip is positioned; func sets alpha
            // back to 1 after the immediate centering, so the jump is not seen.
            gameObject.GetComponent<UIPanel>().alpha = 0.01f;
            // The previous copy-type ID is kept so the three panels are rebuilt only when the
            // selection differs from the last opening; reopening at the same place reuses the
            // drawn panels.
            uint temp = selectCopyTypeId;
            selectCopyTypeId = getIdBySectionAndCopyType(selectSectionId, selectCopyType);
            if (temp != selectCopyTypeId)
            {
                createSectionGrid(selectCopyType);
            }
            // Centering is deferred by 0.01 seconds through vp_Timer instead of running inside the
            // open call.
            vp_Timer.In(0.01f, func);
        }

        /// <summary>
        /// 方法执行
        /// </summary>
        private void func()
        {
            // The callbacks are attached on every opening and detached in HandleBeforeCloseView.
            // onCenterFinish refreshes the screen after each centering, and onFinished places the
            // guide arrow.
            gridCenter.onCenterFinish = onCenterFinish;
            gridCenter.onFinished = startArrows;
            // Jumps to the selected panel without animation before the panel is made fully
            // visible.
            moveSectionOnCanterImmediate();
            gameObject.GetComponent<UIPanel>().alpha = 1;
        }

        /// <summary>
        /// VIEW关闭前处理
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Clears the arrow target so that the next opening picks it again from the selected
            // copy or the task copy.
            this.arrowsCopyId = 0;

            gridCenter.onCenterFinish = null;
            gridCenter.onFinished = null;
            base.HandleBeforeCloseView();

            MainBottomLeftView.Instance.RoleLocked = false;

            // Removes any held effect by name through EffectMgr, so it does not outlive the view.
            if (actGoddnessTipsEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessTipsEffect.name, true);
            }
            if (actGoddnessAfterEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessAfterEffect.name, true);
            }
        }

        /// <summary>
        /// 副本点进度更新処理
        /// </summary>
        /// <param name="sender">广播触发者</param>
        /// <param name="code">广播码</param>
        private void UpdateCopyView(object sender, int code)
        {
            if (code == CopyPointMode.Instance.UPDATE_COPYS_INFO)
            {
            }
        }
        private void UpdataAllstarsReward(object sender, int code)
        {
            // Refreshes the boxes only when the reward update concerns the copy type on screen,
            // compared against CopyMode.RewardGroupid.
            if (code == CopyMode.Instance.UPDATE_ALLSTARS_REWARD && selectCopyTypeId == CopyMode.Instance.RewardGroupid)
            {
                UpdateStarAwards();
            }
        }

        /// <summary>
        /// 根据副本ID获取副本类型
        /// </summary>
        /// <param name="copyId"></param>
        /// <returns></returns>
        private CopyType GetTypeByCopyId(uint copyId)
        {
            // Finds the type by position. The section lists its copy-type IDs in CopyType order,
            // so the index of the copy's parent in that list is the type. Example: with the
            // section list "101,102,103" and a copy whose parent is 102, i is 1, which is cast to
            // CopyType.
            CopyType result = CopyType.Common;
            if (copyId == 0)
            {
                // A copy ID of 0 means there is no target copy, and Common is returned.
                return result;
            }

            uint copyTypeId = (uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId;
            uint sectionId = (uint)BaseDataMgr.instance.GetSysDungeonTree(copyTypeId).parentId;
            string[] copyTypeList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(sectionId).list, ',');
            for (int i = 0; i < copyTypeList.Length; i++)
            {
                if (copyTypeList[i] == copyTypeId.ToString())
                {
                    // If no list entry matches, result stays Common.
                    result = (CopyType)(byte)i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 根据副本ID获取副本区域ID
        /// </summary>
        /// <param name="copyId"></param>
        /// <returns></returns>
        private uint GetSectionByCopyId(uint copyId)
        {
            // Two parent hops: copy to copy-type node, then copy-type node to section.
            return (uint)BaseDataMgr.instance.GetSysDungeonTree((uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId).parentId;
        }

        /// <summary>
        /// 更改城市的显示方法
        /// </summary>
        private void UpdateCopyInfoByCity(CopyType copyType)
        {
            // A section ID of 0 falls back to the first section listed under the root.
            if (selectSectionId == 0)
            {
                selectSectionId = uint.Parse(sectionIdList[0]);
            }
            worldName.text = BaseDataMgr.instance.GetSysDungeonTree(selectSectionId).name;

            // Sets ckb_cur and shows the highlight on the chosen tab and the background on the
            // other two. The tab click handlers compare against ckb_cur to ignore clicks on the
            // tab that is already selected.
            switch (copyType)
            {
                case CopyType.Common:
                    //选中普通
                    ckb_cur = ckb_PT;
                    NGUITools.SetActive(ckb_PT.highLight, true);
                    NGUITools.SetActive(ckb_PT.background, false);
                    NGUITools.SetActive(ckb_JY.highLight, false);
                    NGUITools.SetActive(ckb_JY.background, true);
                    NGUITools.SetActive(ckb_KN.highLight, false);
                    NGUITools.SetActive(ckb_KN.background, true);
                    break;
                case CopyType.Elite:
                    //选中精英
                    ckb_cur = ckb_JY;
                    NGUITools.SetActive(ckb_PT.highLight, false);
                    NGUITools.SetActive(ckb_PT.background, true);
                    NGUITools.SetActive(ckb_JY.highLight, true);
                    NGUITools.SetActive(ckb_JY.background, false);
                    NGUITools.SetActive(ckb_KN.highLight, false);
                    NGUITools.SetActive(ckb_KN.background, true);
                    break;
                case CopyType.Hard:
                    //选中困难
                    ckb_cur = ckb_KN;
                    NGUITools.SetActive(ckb_PT.highLight, false);
                    NGUITools.SetActive(ckb_PT.background, true);
                    NGUITools.SetActive(ckb_JY.highLight, false);
                    NGUITools.SetActive(ckb_JY.background, true);
                    NGUITools.SetActive(ckb_KN.highLight, true);
                    NGUITools.SetActive(ckb_KN.background, false);
                    break;
            }

            // The order matters. The city buttons step shows or hides grid panels,
            // UpdateCopyPoints then fills the current panel using copyPointUiTypeArr, and
            // UpdateStarAwards reads the same selectCopyTypeId.
            UpdateCitySwitchingButton();
            UpdateStageSwitchingButton();
            UpdateCopyPoints();
            UpdateStarAwards();
        }

        //是否显示上一个副本区域 与 一个副本区域按钮
        private void UpdateCitySwitchingButton()
        {
            List<GameObject> kidList = NGUITools.GetChildren(grid.gameObject);

            bool flag = false;

            uint prevSectionId = getPrevSectionId();
            uint prevSectionCopyId = getIdBySectionAndCopyType(prevSectionId, selectCopyType);
            // The previous section ID is 0 at the first section, and the copy-type ID is 0 when
            // that section has no entry for the current type; either one hides the previous
            // button.
            if (prevSectionId == 0 || prevSectionCopyId == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }

            this.btn_up_city.SetActive(flag);
            for (int i = 0; i < kidList.Count; i++)
            {
                // Panels are named by copy-type ID. The one named "0" stands for a missing
                // neighbour and is skipped; any other panel whose ID is at or below the previous
                // copy-type ID is shown or hidden together with the button.
                if (kidList[i].name != "0" && uint.Parse(kidList[i].name) <= prevSectionCopyId)
                {
                    kidList[i].SetActive(flag);
                }
            }

            uint nextSectionId = getNextSectionId();
            uint nextSectionCopyId = getIdBySectionAndCopyType(nextSectionId, selectCopyType);
            // uint.MaxValue is the value getNextSectionId returns when there is no next section.
            if (nextSectionId == uint.MaxValue || nextSectionCopyId == 0)
            {
                flag = false;
            }
            else if (CopyPointMode.Instance.sectionAllCopyClear(selectSectionId, selectCopyType, 0))
            {
                // The next section becomes reachable once every copy of the current section is
                // cleared for this type, and its panel is forced visible.
                flag = true;
                NGUITools.FindChild(grid.gameObject, nextSectionCopyId.ToString()).SetActive(true);
            }
            else
            {
                flag = false;
                // Otherwise every panel named at or above the next copy-type ID is hidden,
                // together with the next button.
                kidList = NGUITools.GetChildren(grid.gameObject);
                for (int i = 0; i < kidList.Count; i++)
                {
                    if (uint.Parse(kidList[i].name) >= nextSectionCopyId)
                    {
                        kidList[i].SetActive(false);
                    }
                }
            }
            this.btn_next_city.SetActive(flag);
        }


        private void UpdateStageSwitchingButton()
        {
            // The Elite and Hard tabs appear only when CopyPointMode reports those types open; the
            // Common tab is left as it is.
            ckb_JY.SetActive(CopyPointMode.Instance.CopyEliteIsOpen());
            ckb_KN.SetActive(CopyPointMode.Instance.CopyHardIsOpen());
        }

        /// <summary>
        /// Enables or disables the tab's collider and switches its background sprite between the
        /// normal and gray shaders, each with its own depth constant.
        /// </summary>
        private void SetUIToggleState(UIToggle stageButton, bool state)
        {
            if (state)
            {
                stageButton.GetComponent<BoxCollider>().enabled = true;
                UIUtils.ChangeNormalShader(stageButton.FindInChild<UISprite>("background"), NORMAL_COPY_POINT_DEPTH);
            }
            else
            {
                stageButton.GetComponent<BoxCollider>().enabled = false;
                UIUtils.ChangeGrayShader(stageButton.FindInChild<UISprite>("background"), GRAY_COPY_POINT_DEPTH);

            }

        }

        /// <summary>
        /// UI type for each slot of the selected panel, written by setSectionUIDetails. For
        /// non-Common types, UpdateCopyPoints leaves slots of type 0 without a copy and fills the
        /// others in order.
        /// </summary>
        private int[] copyPointUiTypeArr;

        private void UpdateCopyPoints()
        {
            arrowsPointObj = null;
            // Copy IDs of the selected copy type, in the order the dungeon tree lists them.
            idList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(selectCopyTypeId).list, ',');
            SysMapVo sysMapData;
            // The current panel is found by its name, which is the copy-type ID. Its point
            // children were created in slot order by setSectionUIDetails earlier in the same
            // refresh.
            GameObject chapterObj = NGUITools.FindChild(grid.gameObject, this.selectCopyTypeId.ToString());
            List<GameObject> copyPointList = NGUITools.GetChildren(NGUITools.FindChild(chapterObj, "pointContianer"));
            List<GameObject> openCopyList = new List<GameObject>();
            int i;
            int j = 0;
            switch (this.selectCopyType)
            {
                // Common maps slot i to copy i one to one, so idList needs at least as many
                // entries as there are point slots.
                case CopyType.Common:
                    openCopyList = copyPointList;
                    //整章节都要循环一遍
                    for (i = 0; i < copyPointList.Count; i++)
                    {
                        //重命名UI上点的ID
                        copyPointList[i].gameObject.name = idList[i];
                        //设为active为真 显示点
                        copyPointList[i].gameObject.SetActive(true);
                        // CopyPointOnClick reads the copy ID back from the object name set just
                        // above.
                        copyPointList[i].GetComponent<Button>().onClick = CopyPointOnClick;
                        //拿地图数据，获副本数据
                        sysMapData = BaseDataMgr.instance.GetMapVo(uint.Parse(idList[i]));

                        //取出名字
                        NGUITools.FindInChild<UILabel>(copyPointList[i], "lvName").text = StringUtils.RightString(sysMapData.name, '·');
                        //通过副本数据里的icon，取是哪一个小怪头像
                        NGUITools.FindInChild<UISprite>(copyPointList[i], "icon").spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(idList[i])).icon)).icon.ToString();

                        copyPointList[i].SetActive(true);

                    }

                    break;
                // Elite and Hard skip slots of UI type 0: those are blanked, disabled, grayed and
                // hidden, and j advances only on filled slots. Example: types [0,1,0,1] give slot
                // 1 the copy idList[0] and slot 3 the copy idList[1].
                default:
                    for (i = 0; i < copyPointList.Count; i++)
                    {
                        if (copyPointUiTypeArr[i] == 0)
                        {
                            NGUITools.FindInChild<UILabel>(copyPointList[i], "lvName").text = string.Empty;
                            NGUITools.FindInChild<UISprite>(copyPointList[i], "icon").spriteName = string.Empty;
                            NGUITools.SetButtonEnabled(copyPointList[i].GetComponent<Button>(), false);
                            NGUITools.SetSpriteGray(NGUITools.FindInChild<UISprite>(copyPointList[i], "suo"), true);
                            NGUITools.FindChild(copyPointList[i], "star").SetActive(false);
                            copyPointList[i].SetActive(false);
                            continue;
                        }
                        copyPointList[i].gameObject.name = idList[j];
                        sysMapData = BaseDataMgr.instance.GetMapVo(uint.Parse(idList[j]));
                        NGUITools.FindInChild<UILabel>(copyPointList[i], "lvName").text = StringUtils.RightString(sysMapData.name, '·');
                        NGUITools.FindInChild<UISprite>(copyPointList[i], "icon").spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(idList[j])).icon)).icon.ToString();
                        copyPointList[i].GetComponent<Button>().onClick = CopyPointOnClick;
                        copyPointList[i].SetActive(true);
                        // openCopyList keeps only the filled slots, in copy order, so
                        // openCopyList[i] pairs with idList[i] in the star loop below.
                        openCopyList.Add(copyPointList[i]);
                        j++;
                    }
                    break;
            }

            // Points at the third point slot when the panel has more than two slots; otherwise it
            // stays null.
            guideButton = null;
            if (copyPointList.Count > 2)
                guideButton = copyPointList[2].GetComponent<Button>();

            // This local shadows the field. It takes a candidate from a pending by-ID open or from
            // the task copy, and it reaches the field only if CopyPointMode reports that copy as
            // open.
            uint arrowsCopyId = 0;
            if (this.arrowsCopyId == 0)
            {
                if (CopyMode.Instance.openCopyById)
                {
                    arrowsCopyId = CopyPointMode.Instance.selectedCopyPoint;
                }
                else if (TaskModel.Instance.TaskCopyMapId != 0)
                {
                    arrowsCopyId = TaskModel.Instance.TaskCopyMapId;
                }
            }
            if (arrowsCopyId != 0)
            {
                if (CopyPointMode.Instance.IsOpendCopy(arrowsCopyId))
                {
                    this.arrowsCopyId = arrowsCopyId;
                }
            }


            int starNum = 0;
            this.needGuide = false;
            for (i = 0; i < idList.Length; i++)
            {
                //取得副本点ID
                uint copyId = uint.Parse(idList[i]);
                //取得该ID的副本点的状态，拿有几颗星
                starNum = CopyPointMode.Instance.GetStarNum(copyId);
                //显示满星星星数
                for (j = 1; j <= 3; j++)
                {
                    // Star child j is shown when starNum reaches j. Example: 2 stars show stars 1
                    // and 2 and hide star 3; a count of 0 or less shows none.
                    NGUITools.FindChild(openCopyList[i], "star/" + j).SetActive(starNum >= j ? true : false);
                }

                if (starNum >= 3)//若满星但次数没用完，引导玩家攻打
                {
                    var mapInfo = CopyPointMode.Instance.GetPointInfo(copyId);
                    var mapData = BaseDataMgr.instance.GetMapVo(copyId);
                    // The point is kept only when the map data allows more entries than the point
                    // info has recorded, and only when map data exists.
                    if (mapData != null && mapData.enter_count > mapInfo.enterCount)
                    {
                        GuideThreeStarBtn = openCopyList[i].GetComponent<Button>();
                    }
                }

                uint taskMapId = TaskModel.Instance.TaskCopyMapId;
                if (CopyPointMode.Instance.IsOpendCopy(uint.Parse(idList[i])))
                {
                    //放出这个副本的图片
                    NGUITools.FindChild(openCopyList[i], "icon").SetActive(true);
                    //关掉这个副本的锁
                    NGUITools.FindChild(openCopyList[i], "suo").SetActive(false);
                    // When no explicit target was set, the arrow goes to the first open copy with
                    // no stars, as long as a task copy is pending.
                    if (this.arrowsCopyId == 0
                        && TaskModel.Instance.TaskCopyMapId != 0
                        && starNum <= 0)
                    {
                        this.arrowsCopyId = uint.Parse(idList[i]);
                    }
                    // Remembers the open point object for the target copy so startArrows can move
                    // the arrow onto it.
                    if (this.arrowsCopyId != 0
                        && this.arrowsCopyId == uint.Parse(idList[i]))
                    {
                        this.arrowsPointObj = openCopyList[i]; //副本点ID匹配
                    }
                    // The task guide is raised only for task copy IDs no higher than 20012, only
                    // on the matching open point, and only while no other guide is showing.
                    if (taskMapId <= 20012 &&  //任务副本ID匹配新手副本地图
                        uint.Parse(idList[i]) == taskMapId &&
                        !GuideModel.Instance.IsShowGuide)
                    {
                        this.GuideCopyButton = openCopyList[i].GetComponent<Button>();
                        this.needGuide = true;
                    }
                }
                else
                {
                    NGUITools.FindChild(openCopyList[i], "icon").SetActive(false);
                    NGUITools.FindChild(openCopyList[i], "suo").SetActive(true);
                }

                // On the first pass for copy type 91, the all-star guide begins if that type's
                // first box is claimable.
                if (i == 0 && selectCopyTypeId == 91)
                {
                    List<CopyBoxAwardStatus> statusTempList = CopyPointMode.Instance.getStarAwardStatusList(selectCopyTypeId);
                    if (statusTempList[0] == CopyBoxAwardStatus.Enough)
                    {
                        GuideManager.Instance.CurrentGuideType = GuideType.GuideCopyAllStar;
                        GuideBase guide = GuideManager.Instance.GetGuideLogic(GuideType.GuideCopyAllStar);
                        guide.BeginGuide();
                    }
                }
            }
        }

        /// <summary>
        /// Runs as gridCenter.onFinished. It places the arrow over the point that UpdateCopyPoints
        /// found, then runs any pending updateCallback once and clears it.
        /// </summary>
        private void startArrows()
        {
            if (this.arrowsPointObj != null) {
                arrowsObj.transform.position = arrowsPointObj.transform.position;
                arrowsObj.SetActive(true);
            }
            else arrowsObj.SetActive(false);

            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        /// <summary>
        /// Orders objects by their names read as integers; a name that does not parse counts as 0.
        /// </summary>
        private int SortCopyPoint(GameObject left, GameObject right)
        {
            int leftX, rightX;
            int.TryParse(left.name, out leftX);
            int.TryParse(right.name, out rightX);
            if (leftX > rightX)
                return 1;
            else if (leftX < rightX)
                return -1;
            else
                return 0;
        }

        public void UpdateStarAwards()
        {
            // While CopyDetailView is open, only the box effects are hidden and the slider and box
            // states are left unchanged.
            if (CopyDetailView.Instance.IsOpened)
            {
                for (int i = 1; i <= 3; i++)
                {
                    GameObject temp = NGUITools.FindChild(boxes[i - 1], ("30018"));
                    if (temp != null)
                    {
                        temp.SetActive(false);
                    }
                }
                return;
            }

            // The maximum is three stars per copy in the type. Example: 8 copies give 24, and 12
            // earned stars set the slider to 0.5; the 1f factor makes the division floating point.
            int nonikeNum = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(selectCopyTypeId).list, ',').Length * 3;
            starGetSlider.value = CopyPointMode.Instance.getSectionTotalStars(selectCopyTypeId) / (nonikeNum * 1f);
            //得到宝箱领取处理
            List<CopyBoxAwardStatus> statusList = CopyPointMode.Instance.getStarAwardStatusList(selectCopyTypeId);

            // boxes has three entries, so the status list is expected to have no more than three.
            for (int i = 1; i <= statusList.Count; i++)
            {
                setBoxStatus(boxes[i - 1], statusList[i - 1]);
            }
        }

        /// <summary>
        /// 设置宝箱领取状态
        /// </summary>
        /// <param name="box">箱子的图片</param>
        /// <param name="status">领取状态</param>
        private void setBoxStatus(GameObject box, CopyBoxAwardStatus status = CopyBoxAwardStatus.NotEnough)
        {
            UISprite back = NGUITools.FindInChild<UISprite>(box, "background");
            UISprite light = NGUITools.FindInChild<UISprite>(box, "hightlight");
            // The highlight shows only for a box already claimed (Get), and the background shows
            // in every other case; the background carries the scale tween.
            NGUITools.SetActive(light, status == CopyBoxAwardStatus.Get);
            NGUITools.SetActive(back, !light.gameObject.activeSelf);

            TweenScale ts = back.gameObject.GetComponent<TweenScale>();
            TweenPlay tp = back.gameObject.GetComponent<TweenPlay>();

            //去掉挡在上面的小特效
            GameObject effect = NGUITools.FindChild(box, "30018".ToString());

            // Claimable boxes pulse and show the effect. Every other state hides the effect and
            // pauses any tween.
            if (status == CopyBoxAwardStatus.Enough)//可领取播放特效
            {
                if (ts != null && tp != null)
                {
                    SetTweenInfo(ts, tp);
                }
                else
                {
                    // The tween components are added once, on the first claimable refresh, and
                    // reused after that.
                    ts = back.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                    tp = back.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                    SetTweenInfo(ts, tp);
                }

                if (effect != null)
                {
                    effect.SetActive(true);
                    NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                }
                else
                {
                    // When the box has no effect yet, it is loaded asynchronously; until the load
                    // returns, nothing is shown.
                    loadBoxEffect(box);
                }
            }
            else//不可领取关闭特效
            {
                if (effect != null)
                {
                    effect.SetActive(false);
                }
                if (tp != null)
                {
                    tp.Pause();
                }
            }
        }

        private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            // Scales between 0.9 and 1.1 over half a second in PingPong style, which makes the box
            // pulse.
            tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
            tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
            tsc.duration = 0.5f;
            tsc.style = UITweener.Style.PingPong;

            tpl.style = UITweener.Style.PingPong;
            tpl.PlayForward();
        }

        private void loadBoxEffect(GameObject box)
        {
            string path = UrlUtils.GetUIEffectUrl("30018");
            AssetManager.Instance.LoadAsset<GameObject>(path, (GameObject go) =>
            {
                // The load completes later, so the box or the view may be gone by then, in which
                // case nothing is done.
                if (box == null || gameObject == null)
                {
                    return;
                }

                // Removes any effect already under this box with the same name, so repeated loads
                // leave a single effect.
                GameObject temp = NGUITools.FindChild(box, ("30018".ToString()));
                if (temp != null)
                {
                    Destroy(temp);
                    temp = null;
                }

                GameObject effect = Instantiate(go) as GameObject;
                CommonEffectControler.DoGameObject(effect, path);
                effect.name = ("30018");
                effect.transform.parent = box.transform;
                effect.transform.localScale = Vector3.one;
                effect.transform.localPosition = Vector3.zero;

                ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>(true);

                foreach (ParticleSystem p in pss)
                {
                    // Halves the start size and speed of every particle system, including inactive
                    // ones, to fit the box.
                    p.startSize = p.startSize / 2;
                    p.startSpeed = p.startSpeed / 2;
                }

                NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                // The status is read again when the load completes, because it may have changed
                // meanwhile. The box's name gives the phase index, and the effect stays hidden
                // while CopyDetailView is open.
                List<CopyBoxAwardStatus> statusList = CopyPointMode.Instance.getStarAwardStatusList(selectCopyTypeId);

                //如果二次加载，并且获得二级面板已经打开，则关闭特效
                effect.SetActive(statusList[int.Parse(effect.transform.parent.name) - 1] == CopyBoxAwardStatus.Enough
                    && !CopyDetailView.Instance.IsOpened);
            }
            );
        }


        private void ActGoddnessAfterCreated(GameObject go)
        {
            if (actGoddnessAfterEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessAfterEffect.name, true);
            }
            actGoddnessAfterEffect = go;
        }

        private void ActGoddnessTipsCreated(GameObject go)
        {
            if (actGoddnessTipsEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessTipsEffect.name, true);
            }
            actGoddnessTipsEffect = go;
        }

        /// <summary>
        /// 关闭方法
        /// </summary>
        private void CloseOnClick(GameObject go)
        {
            // Closes the whole CopyView and sets the map's HitMapPoint flag.
            CopyView.Instance.CloseView();
            AppMap.Instance.HitMapPoint = true;
        }


        /// <summary>
        /// 获得宝箱奖励点击处理
        /// </summary>
        /// <param name="go"></param>
        private void onBoxClick(GameObject go)
        {
            // The box name is the phase, 1 to 3, which maps to status index phase - 1.
            int phase = int.Parse(go.name);
            List<CopyBoxAwardStatus> statusList = CopyPointMode.Instance.getStarAwardStatusList(selectCopyTypeId);
            if (statusList[phase - 1] == CopyBoxAwardStatus.Get)
            {
                return;
            }
            else if (statusList[phase - 1] == CopyBoxAwardStatus.Enough)
            {
                // A claimable box sends the claim right away, without the popup.
                CopyMode.Instance.ApplyGetAllstarsReward(selectCopyTypeId, (byte)phase);
            }
            else
            {
                // Not yet claimable: the popup is rebuilt with the item list for this phase.
                GameObject item = NGUITools.FindChild(allStarsReward, "item");

                for (int i = 0; i < item.transform.childCount; i++)
                {
                    // Unity's Destroy runs at the end of the frame, so the old children still
                    // exist while the new ones are added.
                    Destroy(item.transform.GetChild(i).gameObject);
                }

                StringUtils.SingleKeyAndKeyPairArrayData data = CopyPointMode.Instance.getStarRewradInfo(selectCopyTypeId, phase - 1);
                List<KeyValuePair<string, string>> rewaradList = data.kvList;

                int num = rewaradList.Count;
                // Items are 100 units apart and centered on 0. Example: 3 items start at x = -100
                // and sit at -100, 0 and 100.
                float x = -(num - 1) * 50;

                for (int i = 0; i < num; i++)
                {
                    ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(item)).initContainer();
                    con.setGoods(uint.Parse(rewaradList[i].Key));
                    con.setItemCount(uint.Parse(rewaradList[i].Value));
                    con.updateGoodsSprite();
                    con.gameObject.transform.localPosition = new Vector3(x, 0, 0);
                    x += 100;
                }

                UILabel status = NGUITools.FindInChild<UILabel>(allStarsReward, "status");
                UILabel name = NGUITools.FindInChild<UILabel>(allStarsReward, "name");

                btnOk = NGUITools.FindInChild<Button>(allStarsReward, "bg/btn_ok");
                UILabel bntName = NGUITools.FindInChild<UILabel>(allStarsReward, "bg/btn_ok/label");

                // The popup title is a formatted word with the data key inserted.
                name.text = string.Format(LanguageManager.GetWord("CopyPointView_100"), data.key);
                NGUITools.SetActive(name, true);

                if (statusList[phase - 1] == CopyBoxAwardStatus.Enough)
                {
                    bntName.text = LanguageManager.GetWord("CopyPointView_200");
                    status.text = LanguageManager.GetWord("CopyPointView_300");
                    btnOk.onClick = delegate(GameObject obj1)
                    {
                        CopyMode.Instance.ApplyGetAllstarsReward(selectCopyTypeId, (byte)phase);
                    };
                }
                else
                {
                    bntName.text = LanguageManager.GetWord("CopyPointView_400");
                    status.text = LanguageManager.GetWord("CopyPointView_500");
                    btnOk.onClick = null;
                }
                // The popup is shown only after the items, texts and button are set.
                allStarsReward.SetActive(true);

                if (updateCallback != null)
                {
                    updateCallback();
                    updateCallback = null;
                }
            }
        }

        private uint getNextSectionId()
        {
            // GetSectionSub returns 0 for an ID that is missing from the list, so an unknown
            // section behaves like the first one.
            int curIndex = GetSectionSub(this.selectSectionId);

            // Returns uint.MaxValue at the last section; callers test for that value.
            if (curIndex == (sectionIdList.Length - 1))
            {
                return uint.MaxValue;
            }
            return uint.Parse(sectionIdList[curIndex + 1]);
        }

        /// <summary>
        /// Returns 0 at the first section, the value callers test for a missing previous section.
        /// </summary>
        private uint getPrevSectionId()
        {
            int curIndex = GetSectionSub(this.selectSectionId);

            if (curIndex == 0)
            {
                return 0;
            }
            return uint.Parse(sectionIdList[curIndex - 1]);
        }

        /// <summary>
        /// Linear search that falls back to index 0 when the ID is not found, unlike
        /// getSectionIndex, which returns -1.
        /// </summary>
        private int GetSectionSub(uint worldId)
        {
            int result = 0;
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                if (uint.Parse(sectionIdList[i]) == worldId)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 切换到下一个副本处理
        /// </summary>
        /// <param name="go"></param>
        private void NextCityOnClick(GameObject go)
        {
            // Uses the same guards as the button's visibility. Only the selection changes here;
            // onCenterFinish does the refresh once the move ends.
            uint nextSectionId = getNextSectionId();
            if (nextSectionId == uint.MaxValue || getIdBySectionAndCopyType(nextSectionId, this.selectCopyType) == 0)
                return;

            this.selectSectionId = nextSectionId;
            this.selectCopyTypeId = getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);

            moveSectionOnCenter();
        }
        /// <summary>
        /// 切换到上一个副本处理
        /// </summary>
        /// <param name="go"></param>
        private void UpCityOnClick(GameObject go)
        {
            // Mirror of NextCityOnClick for the previous section, guarded by the 0 value instead
            // of uint.MaxValue.
            uint prevSectionId = getPrevSectionId();
            if (prevSectionId == 0 || getIdBySectionAndCopyType(prevSectionId, this.selectCopyType) == 0)
                return;

            this.selectSectionId = prevSectionId;
            this.selectCopyTypeId = getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);

            moveSectionOnCenter();
        }

        /// <summary>
        /// 选择普通副本处理
        /// </summary>
        /// <param name="go"></param>
        private void CommonCopyChoose(GameObject go)
        {
            // Clicks on the current tab are ignored. Otherwise the view jumps to the progress
            // section for the type and rebuilds all three panels, because every panel depends on
            // the selected type.
            if (ckb_cur != ckb_PT)
            {
                selectCopyType = CopyType.Common;
                selectSectionId = CopyPointMode.Instance.getSectionIdByProgress(selectCopyType);
                this.selectCopyTypeId = getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);
                createSectionGrid(selectCopyType);
                moveSectionOnCenter();
            }
        }

        /// <summary>
        /// 选择精英副本处理
        /// </summary>
        /// <param name="go"></param>
        private void HardCopyChoose(GameObject go)
        {
            // Same flow as CommonCopyChoose for the Elite tab; the Elite tab object is the one
            // compared with ckb_cur.
            if (ckb_cur != ckb_JY)
            {
                selectCopyType = CopyType.Elite;
                selectSectionId = CopyPointMode.Instance.getSectionIdByProgress(selectCopyType);
                this.selectCopyTypeId = getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);
                createSectionGrid(selectCopyType);
                moveSectionOnCenter();
            }
        }
        /// <summary>
        /// 选择噩梦副本处理
        /// </summary>
        /// <param name="go"></param>
        private void DeathCopyChoose(GameObject go)
        {
            // Same flow for the Hard tab.
            if (ckb_cur != ckb_KN)
            {
                selectCopyType = CopyType.Hard;
                selectSectionId = CopyPointMode.Instance.getSectionIdByProgress(selectCopyType);
                this.selectCopyTypeId = getIdBySectionAndCopyType(this.selectSectionId, this.selectCopyType);
                createSectionGrid(selectCopyType);
                moveSectionOnCenter();
            }
        }

        private void CopyPointOnClick(GameObject go)
        {
            // The point's name was set to its copy ID in UpdateCopyPoints.
            uint clickCopyPointId = uint.Parse(go.name);
            SelectCopyPoint(clickCopyPointId);
            UpdateStarAwards();
        }

        public void SelectCopyPoint(uint clickCopyPointId)
        {
            // A negative star count sends the point through the level, pre-task and previous-map
            // checks in that order; each failure shows its error and stops. Other counts go
            // straight to the detail view.
            if (CopyPointMode.Instance.GetStarNum(clickCopyPointId) < 0)
            {
                int mapLevel = BaseDataMgr.instance.GetMapVo(clickCopyPointId).lvl;
                if (MeVo.instance.Level < mapLevel)
                {
                    // The error text is two words around the required level number.
                    MessageManager.ShowError(LanguageManager.GetWord("CopyPointView_600") + mapLevel + LanguageManager.GetWord("CopyPointView_700"));
                    return;
                }

                if (!CopyPointMode.Instance.takePreTask(clickCopyPointId))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("CopyPointView_800"));
                    return;
                }

                if (!CopyPointMode.Instance.preMapFinished(clickCopyPointId))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("CopyPointView_900"));
                    return;
                }
            }

            // The detail view is closed before selectedCopyPoint changes and opened after, so a
            // view that is already open is opened again for the new point.
            CopyDetailView.Instance.CloseView();
            CopyPointMode.Instance.selectedCopyPoint = clickCopyPointId;
            CopyDetailView.Instance.OpenView();
        }



        public void moveSectionOnCanterImmediate()
        {
            // Does nothing when no panel carries the selected copy-type ID.
            GameObject gridItem = this.grid.FindChild(selectCopyTypeId.ToString());
            if (gridItem == null)
            {
                return;
            }
            // Moves the scroll view one cell width left and the clip offset the same amount the
            // other way, so on-screen content stays put. Example: a cellWidth of 800 gives
            // position x -800 and clip offset x 800. Centering follows, without the isMoving
            // guard.
            Vector3 newPos = new Vector3(-grid.cellWidth * 1f, 0, 0);
            scrollView.transform.localPosition = newPos;
            Vector2 offset = middlePanel.clipOffset;
            offset.x = -newPos.x;
            offset.y = -newPos.y;
            middlePanel.clipOffset = offset;


            grid.SetActive(true);
            gridCenter.CenterOn(gridItem.transform);
        }

        /// <summary>
        /// Set when an animated centering starts and cleared at the end of onCenterFinish. While it
        /// is set, further moveSectionOnCenter calls are dropped.
        /// </summary>
        private bool isMoving = false;

        public void moveSectionOnCenter()
        {
            if (isMoving)
            {
                return;
            }

            GameObject gridItem = this.grid.FindChild(this.selectCopyTypeId.ToString());
            if (gridItem == null)
            {
                return;
            }
            // The box hints are hidden during the move; UpdateBoxTips sets them again when
            // centering ends.
            this.prev_hhhd.SetActive(false);
            this.next_hhhd.SetActive(false);
            // The target panel is activated before centering because UpdateCitySwitchingButton may
            // have hidden it.
            gridItem.SetActive(true);
            this.isMoving = true;
            this.gridCenter.CenterOn(gridItem.transform);
        }

        public void onCenterFinish()
        {
            GameObject centeredObject = this.gridCenter.centeredObject;
            // If the strip was dragged onto another panel, the selection follows that panel's name
            // and its parent section.
            if (centeredObject.name != selectCopyTypeId.ToString())
            {
                selectCopyTypeId = uint.Parse(centeredObject.name);
                selectSectionId = (uint)BaseDataMgr.instance.GetSysDungeonTree(selectCopyTypeId).parentId;
            }
            // The spare panel is recycled first, then the centered panel is redrawn so
            // copyPointUiTypeArr matches the selection before UpdateCopyInfoByCity reads it.
            resetGridItemsPos();
            setSectionUIDetails(selectCopyTypeId, centeredObject);
            UpdateCopyInfoByCity(selectCopyType);
            UpdateBoxTips();
            this.isMoving = false;
        }

        private void UpdateBoxTips()
        {
            this.prev_hhhd.SetActive(false);
            this.next_hhhd.SetActive(false);

            // Every copy-type ID recorded for the selected difficulty is checked, and IDs of 0 are
            // skipped.
            List<uint> typeList=CopyPointMode.Instance.DicCopyTypeId[selectCopyType];
            foreach (uint item in typeList)
            {
                if (item <= 0) {
                    continue;
                }
                List<CopyBoxAwardStatus> statusList = CopyPointMode.Instance.getStarAwardStatusList(item);
                foreach (var status in statusList)
                {
                    if (status == CopyBoxAwardStatus.Enough)
                    {
                        // For each type, the first claimable box lights the marker on the side
                        // where that type's ID lies relative to the selection, with IDs compared
                        // as numbers; the selected type itself lights neither.
                        if (item < selectCopyTypeId)
                        {
                            this.prev_hhhd.SetActive(true);
                        }
                        else if (item > this.selectCopyTypeId)
                        {
                            this.next_hhhd.SetActive(true);
                        }
                        break;
                    }
                }
            }
        }

        private uint getNextSectionFirstCopyId(uint curSection)
        {
            // Uses selectSectionId rather than the parameter, and expects it not to be the last
            // section, since it indexes the entry after it.
            uint nextSectionId = uint.Parse(sectionIdList[GetSectionSub(this.selectSectionId) + 1]);

            uint copyTypeId = getIdBySectionAndCopyType(nextSectionId, CopyType.Common);
            uint copyId = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(copyTypeId).list, ',')[0]);
            return copyId;
        }

        /// <summary>
        /// gridChilds is kept sorted by sortFunc, and the centered panel decides the work. In the
        /// middle, its neighbours are placed one cellWidth to each side. On the left, the right
        /// panel is renamed to the previous copy type, moved one cell further left and redrawn. On
        /// the right, the left panel becomes the next type, and the list is then re-sorted.
        /// </summary>
        private void resetGridItemsPos()
        {
            // Nothing is done before any panel has been centered.
            if (this.gridCenter.centeredObject == null)
            {
                return;
            }
            string name = this.gridCenter.centeredObject.name;
            Vector3 temp;
            if (gridChilds[1].gameObject.name == name)
            {
                temp = gridChilds[1].transform.localPosition;
                gridChilds[0].transform.localPosition = new Vector3(temp.x - grid.cellWidth, temp.y, temp.z);
                gridChilds[2].transform.localPosition = new Vector3(temp.x + grid.cellWidth, temp.y, temp.z);
                return;
            }
            else if (gridChilds[0].gameObject.name == name)
            {
                // The names and IDs come from the selection that onCenterFinish has just updated.
                uint prevCopyTypeId = getPrevCopyTypeId();
                gridChilds[2].name = prevCopyTypeId.ToString();
                temp = gridChilds[0].transform.localPosition;
                temp.x -= grid.cellWidth;
                gridChilds[2].transform.localPosition = temp;

                setSectionUIDetails(prevCopyTypeId, gridChilds[2]);
            }
            else if (gridChilds[2].gameObject.name == name)
            {
                uint nextCopyTypeId = getNextCopyTypeId();
                gridChilds[0].name = nextCopyTypeId.ToString();
                temp = gridChilds[2].transform.localPosition;
                temp.x += grid.cellWidth;
                gridChilds[0].transform.localPosition = temp;

                setSectionUIDetails(nextCopyTypeId, gridChilds[0]);
            }

            // Re-sorting restores the order that the index checks above depend on.
            gridChilds.Sort(sortFunc);
        }

        private int sortFunc(GameObject a, GameObject b)
        {
            // Shorter names come first and equal lengths compare numerically. Example: "99" sorts
            // before "101", where plain string order would put it after.
            if (a.name.Length != b.name.Length)
            {
                return a.name.Length - b.name.Length;
            }
            else
            {
                return (int)(uint.Parse(a.name) - uint.Parse(b.name));
            }
        }

        /// <summary>
        /// 创建与副本区域相关的设定
        /// 显示N个点，包括这区域下的所有副本点（加小怪头像）
        /// </summary>
        private void createSectionGrid(CopyType copyType = CopyType.Common)
        {
            //初次进来的时候，gridChilds = 0
            GameObject go;
            // The first call creates three panels from baseSectionUI; later calls reuse them.
            if (gridChilds.Count < 3)
            {
                int addNum = 3 - this.gridChilds.Count;
                for (int i = 0; i < addNum; i++)
                {
                    go = NGUITools.AddChild(grid.gameObject, baseSectionUI);
                    gridChilds.Add(go);
                    go.SetActive(true);
                }
                grid.Reposition();
            }
            // Child 0 gets the previous copy-type ID, child 1 the selected one and child 2 the
            // next. A value of 0 or uint.MaxValue makes setSectionUIDetails hide the panel.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                go = grid.transform.GetChild(i).gameObject;
                switch (i)
                {
                    case 0:
                        go.name = getPrevCopyTypeId().ToString();
                        break;
                    case 1:
                        go.name = selectCopyTypeId.ToString();
                        break;
                    case 2:
                        go.name = getNextCopyTypeId().ToString();
                        break;

                }
                setSectionUIDetails(uint.Parse(go.name), go);
            }
        }

        private uint getPrevCopyTypeId()
        {
            uint section_id = getPrevSectionId();
            if (section_id != 0)
            {
                return getIdBySectionAndCopyType(section_id, selectCopyType);
            }
            return 0;
        }
        private uint getNextCopyTypeId()
        {
            uint section_id = getNextSectionId();
            if (section_id != uint.MaxValue)
            {
                return getIdBySectionAndCopyType(section_id, selectCopyType);
            }
            // Returns uint.MaxValue when there is no next section, whereas a next section without
            // this type gives 0.
            return section_id;
        }

        /// <summary>
        /// 设置副本点
        /// </summary>
        /// <param name="copyTypeId"></param>
        /// <param name="sectionUI"></param>
        private void setSectionUIDetails(uint coypTypeId, GameObject sectionUI)
        {
            // 0 and uint.MaxValue are the no-neighbour values from getPrevCopyTypeId and
            // getNextCopyTypeId.
            if (coypTypeId == 0 || coypTypeId == uint.MaxValue)
            {
                sectionUI.SetActive(false);
                return;
            }
            sectionUI.SetActive(true);

            GameObject go = NGUITools.FindChild(sectionUI, "pointContianer");
            UISprite sectionBg = NGUITools.FindInChild<UISprite>(sectionUI, "sectionBg");
            UISprite pointBg = NGUITools.FindInChild<UISprite>(sectionUI, "pointBg");

            sectionBg.spriteName = BaseDataMgr.instance.GetSysDungeonTree(coypTypeId).icon.ToString();
            pointBg.spriteName = "point_9_1";

            List<GameObject> children = NGUITools.GetChildren(go);

            for (int i = 0; i < children.Count; i++)
            {
                // DestroyImmediate removes the old points at once, so the container holds only the
                // new ones when UpdateCopyPoints reads it in the same refresh.
                DestroyImmediate(children[i]);
            }

            SysCopyPointVo sysCopyPoint = BaseDataMgr.instance.GetDataById<SysCopyPointVo>(coypTypeId);
            // A copy type without its own layout falls back by ID range with integer division:
            // below 200 uses 101, below 1000 uses 201, and anything else uses 1001. Example: 350 /
            // 100 = 3 selects 201.
            if (sysCopyPoint == null)
            {
                if (coypTypeId / 100 < 2)
                {
                    sysCopyPoint = BaseDataMgr.instance.GetDataById<SysCopyPointVo>(101u);
                }
                else if (coypTypeId / 100 < 10)
                {
                    sysCopyPoint = BaseDataMgr.instance.GetDataById<SysCopyPointVo>(201u);
                }
                else
                {
                    sysCopyPoint = BaseDataMgr.instance.GetDataById<SysCopyPointVo>(1001u);
                }
            }

            int[] copyPointUiTypes = StringUtils.GetStringToInt(sysCopyPoint.typeList);
            // Only the selected panel's slot types are kept for UpdateCopyPoints; neighbour panels
            // do not overwrite them.
            if (coypTypeId == this.selectCopyTypeId)
            {
                this.copyPointUiTypeArr = copyPointUiTypes;
            }

            string[] copyPointUiPositionArr = StringUtils.GetValueListFromString(sysCopyPoint.posList, ',');
            // The sprite follows the slot count of 9, 11 or 12; any other count keeps point_9_1.
            if (copyPointUiTypes.Length == (COPY_POINT_NUM_PER_GROUP + 3))
            {
                pointBg.spriteName = "point_9_1";
            }
            else if (copyPointUiTypes.Length == (COPY_POINT_NUM_PER_GROUP + 5))
            {
                pointBg.spriteName = "point_11_1";
            }
            else if (copyPointUiTypes.Length == (COPY_POINT_NUM_PER_GROUP + 6))
            {
                pointBg.spriteName = "point_12_1";
            }

            pointBg.MakePixelPerfect();
            // Doubles the sprite's native size after MakePixelPerfect.
            pointBg.SetDimensions(pointBg.width * 2, pointBg.height * 2);
            int index = 0;
            for (int i = 0; i < copyPointUiTypes.Length; i++)
            {
                GameObject temp;
                if (copyPointUiTypes[i] == 0)
                {
                    temp = NGUITools.AddChild(go, basePointSmall);
                }
                else
                {
                    temp = NGUITools.AddChild(go, basePointBig);
                }
                // Slots are named by index here; UpdateCopyPoints later renames the filled ones to
                // copy IDs.
                temp.name = i.ToString();
                // posList holds x,y pairs, so slot i reads entries 2i and 2i+1, parsed with the
                // invariant culture so that '.' decimals work under any locale. Example:
                // "10,20,30,40" puts slot 0 at (10,20) and slot 1 at (30,40).
                temp.transform.localPosition = new Vector3(float.Parse(copyPointUiPositionArr[index], System.Globalization.CultureInfo.InvariantCulture), float.Parse(copyPointUiPositionArr[index + 1], System.Globalization.CultureInfo.InvariantCulture), 0);
                index += 2;
            }
        }

        /// <summary>
        /// The section's list is indexed by the CopyType byte value. The result is 0 when the
        /// section is uint.MaxValue or when the list has no entry at that index.
        /// </summary>
        private uint getIdBySectionAndCopyType(uint section, CopyType copyType)
        {
            if (section == uint.MaxValue)
            {
                return 0;
            }
            string[] temp = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(section).list, ',');
            if ((byte)copyType >= temp.Length)
            {
                return 0;
            }
            return uint.Parse(temp[(byte)copyType]);
        }

        /// <summary>
        /// Compares the listed IDs as strings and returns -1 when the ID is not present.
        /// </summary>
        private int getSectionIndex(uint sectionId)
        {
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                if (sectionIdList[i] == sectionId.ToString())
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
