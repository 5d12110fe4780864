/*
 * Lists fashion or light-weapon closet items in a grid, shows details for the selected one, and
 * previews it on a rotatable 3D role model. OpenView picks the panel id from the requested type
 * and then opens the base view. HandleAfterOpenView resets the per-item status map, starts loading
 * the model, rebuilds the grid and selects its first item. Selecting a grid toggle stores
 * curSelectGoodsId and refreshes the detail panel from the status recorded for that id, and
 * data-update events from the two modes rebuild both. The buttons either send activate, star-up,
 * equip or unequip requests through the closet control, or open the goods guide view when
 * fragments are short.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;
using PCustomDataType;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.effect;
using Com.Game.Module.Manager;

using Com.Game.Module.Role;
using com.u3d.bases.display;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Closet panel whose content is driven by the type field. All list and detail rendering reads
    /// gridStatusDic, which must be filled by updateGrid before any selection or button handler
    /// looks an id up.
    /// </summary>
    public class ClosetView : BaseView<ClosetView>
    {
        #region 组件
        /// <summary>
        /// Hidden template row; setGridItem clones it under the grid for each id that has no row
        /// yet.
        /// </summary>
        private GameObject baseGridItem;
        private GameObject modelContianer;
        private GameObject activeGo;
        private GameObject evolveGo;

        private UISprite[] stars;

        private Button btnClose;
        private Button btnEquip;
        private Button btnUp;
        private Button btnActive;

        private UILabel txtName;
        private UILabel txtAttr;
        private UILabel txtSkillDesc;
        private UILabel txtEffectDesc;
        private UILabel txtDebrisUpNum;

        private UILabel txtFashionDesc;
        private UILabel txtAttrTitle;
        private UILabel txtUpTitle;
        private UILabel lbl_rightTitle;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UISlider sliderUp;

        private ItemContainer evolveIC;
        private ItemContainer activeIC;

        #endregion
        #region 模型相关

        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        #endregion
        /// <summary>
        /// Starts as the fashion panel id; OpenView overwrites it before opening so panelID reports
        /// the panel that matches the type.
        /// </summary>
        private int _panelId = PanelConst.CLOSET;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// Chooses which data lists, titles, equip position and mode update code this view uses;
        /// read on every grid rebuild, so it must be set before the view opens.
        /// </summary>
        public ClosetViewType type;
        /// <summary>
        /// Set by updateFashionDetails for owned items: true when bag fragments are fewer than the
        /// star-up cost. onUpClick then opens the guide view instead of sending a star-up request.
        /// </summary>
        private bool _isUpGoodsLuck = false;
        /// <summary>
        /// Fragment id handed to the guide view. It is rewritten each time details are shown for an
        /// item that lacks enough fragments, so it always belongs to the most recent such
        /// selection.
        /// </summary>
        private uint goodsLuckId = 0;// 不足时需要的碎片Id
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return _panelId; }
        }


        /** 选择的时装唯一goodsId */
        public uint curSelectGoodsId { get; private set; }

        /// <summary>
        /// Public entry point: the panel id must be switched here, before base.OpenView, because
        /// the base view reads panelID while opening.
        /// </summary>
        public void OpenView( ClosetViewType type )
        {
            this.type = type;
            if ( type == ClosetViewType.Fashion )
            {
                _panelId = PanelConst.CLOSET;
            }
            else
            {
                _panelId = PanelConst.CLOSET_WEAPON;
            }
            base.OpenView();
        }

        /// <summary>
        /// Releases the role model before base cleanup; destoryModel checks for null, so calling it
        /// after HandleBeforeCloseView has already run does nothing.
        /// </summary>
        public override void Clear()
        {
            destoryModel();
            base.Clear();
        }
        #region 初始化
        protected override void Init()
        {
            initComponent();
        }
        /** 初始化组件 */
        private void initComponent()
        {
            activeGo = FindChild( "main/active" );
            evolveGo = FindChild( "main/evolve" );

            scrollView = FindInChild<UIScrollView>( "main/book/ScrollView" );
            grid = FindInChild<UIGrid>( "main/book/ScrollView/Grid" );
            // Resets the scroll view whenever the grid lays out its children, so a rebuilt list
            // starts at the top instead of keeping an old offset.
            grid.onReposition = scrollView.ResetPosition;
            baseGridItem = FindChild( "main/book/ScrollView/1" );
            baseGridItem.SetActive( false );

            txtName = FindInChild<UILabel>( "main/info/name" );
            txtAttr = FindInChild<UILabel>( "main/info/attr" );
            txtSkillDesc = FindInChild<UILabel>( "main/info/skillDesc" );

            txtEffectDesc = FindInChild<UILabel>( "main/evolve/effectLabel" );
            btnEquip = FindInChild<Button>( "main/evolve/btn_equip" );
            sliderUp = FindInChild<UISlider>( "main/evolve/exp" );
            txtDebrisUpNum = FindInChild<UILabel>( "main/evolve/exp/label" );
            txtFashionDesc = FindInChild<UILabel>( "main/evolve/label" );
            btnUp = FindInChild<Button>( "main/evolve/btn_up" );
            evolveIC = FindChild( "main/evolve/item" ).AddMissingComponent<ItemContainer>().initContainer();

            btnActive = FindInChild<Button>( "main/active/btn_up" );

            txtAttrTitle = FindInChild<UILabel>( "main/info/attr/title" );
            txtUpTitle = FindInChild<UILabel>( "main/evolve/title" );
            lbl_rightTitle = FindInChild<UILabel>( "main/book/titte/label" );

            // One star sprite per possible star level; setStars later switches each one between
            // two sprite names based on the item's current star count.
            stars = new UISprite[ClosetMode.Fashion_Max_Star];
            for ( int i = 0; i < ClosetMode.Fashion_Max_Star; i++ )
            {
                stars[i] = FindInChild<UISprite>( "main/evolve/stars/" + i );
                stars[i].SetActive( true );
                stars[i].spriteName = "star03";
            }


            modelSpin = FindInChild<SpinWithMouse>( "main/show/model/rolebg" );
            modelContianer = FindChild( "main/show/model/modelContianer" );

            btnActive.label.text = LanguageManager.GetWord( "ClosetView_100" );
            btnUp.label.text = LanguageManager.GetWord( "ClosetView_200" );


            btnUp.onClick = onUpClick;
            btnEquip.onClick = onOperateClick;
            btnActive.onClick = onActiveClick;
        }

        /// <summary>
        /// Order matters: the status map is recreated before updateGrid fills it, and the grid is
        /// laid out before selectGridItem(0) selects the first child. That selection goes through
        /// the toggle whose state-change handler, set in setGridItem, loads the details.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // A fresh map on every open, so statuses left over from an earlier type never leak
            // into this listing.
            gridStatusDic = new Dictionary<uint, FashionStatus>();

            // Creates the model only if none exists; it loads asynchronously and LoadRoleCallBack
            // finishes the setup later.
            loadRoleMode();

            // Rows from an earlier open, possibly of the other type, are destroyed so updateGrid
            // clones new ones instead of reusing them by id.
            hideAllGridItems();
            updateGrid();
            grid.Reposition();

            selectGridItem( 0 );

            if ( type == ClosetViewType.Fashion )
            {
                txtAttrTitle.text = LanguageManager.GetWord( "ClosetView_300" );
                txtUpTitle.text = LanguageManager.GetWord( "ClosetView_400" );
            }
            else
            {
                txtAttrTitle.text = LanguageManager.GetWord( "ClosetView_500" );
                txtUpTitle.text = LanguageManager.GetWord( "ClosetView_600" );
            }
        }

        protected override void HandleBeforeCloseView()
        {
            destoryModel();
        }

      



        /// <summary>
        /// Both modes raise dataUpdated, and ModeUpdate tells them apart by sender;
        /// CancelUpdateHandler must remove the same two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<RoleMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<RoleMode>.Instance.dataUpdated -= ModeUpdate;
        }

        /// <summary>
        /// Rebuilds the grid in place (existing rows are reused by id) and then refreshes details
        /// for the current selection with its new status. This relies on curSelectGoodsId already
        /// being a key in gridStatusDic.
        /// </summary>
        private void ModeUpdate( object sender, int code )
        {
            if ( sender == (object)Singleton<RoleMode>.Instance )
            {
                if ( code == Singleton<RoleMode>.Instance.UPDATE_FASHION_INFO )
                {
                    updateGrid();
                    updateFashionDetails( curSelectGoodsId, gridStatusDic[curSelectGoodsId] );
                }
            }
            else if ( sender == (object)Singleton<ClosetMode>.Instance )
            {
                // Because && binds tighter than ||, this reads as (fashion update and fashion
                // view) or (light-weapon update and light-weapon view), so each view ignores the
                // other kind's updates.
                if ( code == Singleton<ClosetMode>.Instance.UPDATE_FASHION && type == ClosetViewType.Fashion ||
                     code == Singleton<ClosetMode>.Instance.UPDATE_LIGHT_WEAPON && type == ClosetViewType.LightWeapon )
                {
                    updateGrid();
                    updateFashionDetails( curSelectGoodsId, gridStatusDic[curSelectGoodsId] );
                }
            }
        }
        #endregion

        /**  选中Item */
        private void selectGridItem( uint _curSelectGoodsId )
        {
            // Zero means no particular id: the first grid child is selected, which after
            // updateGrid is the equipped item if there is one. Any other id selects the row named
            // after it, if present.
            if ( _curSelectGoodsId == 0 )
            {
                if ( grid.transform.childCount > 0 )
                {
                    grid.transform.GetChild( 0 ).GetComponent<UIToggle>().value = true;
                }
            }
            else
            {
                GameObject _go = grid.FindChild( _curSelectGoodsId.ToString() );
                if ( _go != null )
                {
                    _go.GetComponent<UIToggle>().value = true;
                }
            }
        }

        #region 更新时装或武器列表
        private void hideAllGridItems()
        {
            if ( grid != null )
            {
                GameObject item;
                // Iterates from the last child down, so destroying a child does not shift the
                // indices of children not yet visited.
                for ( int i = grid.transform.childCount - 1; i >= 0; i-- )
                {
                    item = grid.transform.GetChild( i ).gameObject;
                    // DestroyImmediate removes the rows at once; a deferred Destroy would leave
                    // them in the hierarchy for this frame, and updateGrid's FindChild by id would
                    // then reuse them.
                    UnityEngine.Object.DestroyImmediate( item );
                }
            }

        }
        /// <summary>
        /// Builds the list in four passes: the item equipped at this type's position, items that
        /// can be activated, owned items, and finally every remaining table entry as unowned. The
        /// showGrids list collects added ids so that the last pass adds only ids not yet placed.
        /// </summary>
        private void updateGrid()
        {

            List<SysClosetVo> sysList = new List<SysClosetVo>();
            List<PGoods> hasList = new List<PGoods>();
            // Equip position used to find the worn item; it defaults to the fashion position and
            // is replaced for light weapons.
            uint pos = EquipConst.FASHION;
            if ( type == ClosetViewType.Fashion )
            {
                pos = EquipConst.FASHION;
                sysList = Singleton<ClosetMode>.Instance.SysFashionList;
                hasList = Singleton<ClosetMode>.Instance.fashionsInfo;
                lbl_rightTitle.text = LanguageManager.GetWord( "ClosetView_3000" );
            }
            else if ( type == ClosetViewType.LightWeapon )
            {
                pos = EquipConst.LIGHT_WEAPON;
                sysList = Singleton<ClosetMode>.Instance.SysLightWeaponList;
                hasList = Singleton<ClosetMode>.Instance.lightWeaponsInfo;
                lbl_rightTitle.text = LanguageManager.GetWord( "ClosetView_3100" );
            }

            List<uint> showGrids = new List<uint>();

            // 已装备的
            PGoods equiped = Singleton<RoleMode>.Instance.getEquipByPos( pos );
            if ( equiped != null )
            {
                // The equipped item is placed first, so it is the first grid child and the default
                // choice of selectGridItem(0).
                setGridItem( grid, showGrids.Count, BaseDataMgr.instance.GetDataById<SysClosetVo>( equiped.goodsId ), FashionStatus.Equiped );
                showGrids.Add( equiped.goodsId );
            }

            int i = 0;
            // 未激活，资源够时装
            List<SysClosetVo> tempSysList = new List<SysClosetVo>();
            for ( i = 0; i < sysList.Count; i++ )
            {
                if ( Singleton<ClosetMode>.Instance.CanActive( sysList[i] ) )
                {
                    setGridItem( grid, showGrids.Count, sysList[i], FashionStatus.CanActive );
                    showGrids.Add( (uint)sysList[i].id );
                }
            }
            // 已激活未装备的
            foreach ( PGoods pGoods in hasList )
            {
                // Owned items are added without checking showGrids, so an id already placed is set
                // again. setGridItem reuses the row by name and overwrites its status, so the
                // later status is the one kept.
                setGridItem( grid, showGrids.Count, BaseDataMgr.instance.GetDataById<SysClosetVo>( pGoods.goodsId ), FashionStatus.Unequipped );
                showGrids.Add( pGoods.goodsId );
            }

            // 未激活，资源不够时装
            for ( i = 0; i < sysList.Count; i++ )
            {
                if ( !showGrids.Contains( (uint)sysList[i].id ) )
                {
                    setGridItem( grid, showGrids.Count, sysList[i], FashionStatus.UnOwn );
                    showGrids.Add( (uint)sysList[i].id );
                }
            }

        }
        /// <summary>
        /// Maps each listed item id to the status it was last drawn with; the detail panel and all
        /// button handlers read it to decide what to show or send.
        /// </summary>
        private Dictionary<uint, FashionStatus> gridStatusDic;
        /// <summary>
        /// Records the status, then creates or reuses the row named after the id and fills its
        /// name, icon, red dot and attribute text. The equipped and owned cases read the owned
        /// goods' first equip entry for its star level.
        /// </summary>
        private void setGridItem( UIGrid grid, int num, SysClosetVo sysFashion, FashionStatus status )
        {
            #region 数据及组件准备

            if ( gridStatusDic.ContainsKey( (uint)sysFashion.id ) )
            {
                gridStatusDic[(uint)sysFashion.id] = status;
            }
            else
            {
                gridStatusDic.Add( (uint)sysFashion.id, status );
            }
            SysEquipVo sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>( sysFashion.unikey );

            // 重用对应Id的子物体，没有才克隆
            GameObject item = grid.FindChild( sysFashion.id.ToString() );
            if ( item == null )
            {
                item = NGUITools.AddChild( grid.gameObject, baseGridItem );
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                // Every row shares onGridSelectChange; the handler finds which row fired through
                // UIToggle.current.
                item.GetComponent<UIToggle>().onStateChange = onGridSelectChange;
                item.name = sysFashion.id.ToString();
            }
            item.SetActive( true );

            // 标题
            NGUITools.FindInChild<UILabel>( item, "name" ).text = sysEquip.name;
            // IC
            GameObject IC = NGUITools.FindChild( item, "IC" );
            // Shrinks the icon container to 80% to fit inside the row.
            IC.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
            ItemContainer itemContainer = IC.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer.setTipsActive( false );
            itemContainer.spriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas( "UI/Icon/CommonIcon/CommonIconHold.assetbundle" );
            itemContainer.spriteIcon.normalAtlas = Singleton<AtlasManager>.Instance.GetAtlas( "CommonIcon" );
            itemContainer.spriteIcon.grayAtlas = Singleton<AtlasManager>.Instance.GetAtlas( "CommonIcon_Gray" );
            itemContainer.setGoods( (uint)sysFashion.id );
            itemContainer.updateGoodsSprite();
            // Disables the icon's collider so clicks reach the row toggle rather than the item
            // container.
            itemContainer.GetComponent<BoxCollider>().enabled = false;
            itemContainer.spriteLevelTag.atlas = Singleton<AtlasManager>.Instance.GetAtlas( "CommonIcon" );
            // Only the equipped row shows a level tag sprite; every other status clears it with an
            // empty name.
            itemContainer.spriteLevelTag.spriteName = status == FashionStatus.Equiped ? "equiped" : string.Empty;
            UIUtils.ChangeNormalShader( itemContainer.spriteIcon, itemContainer.spriteIcon.depth );

            // 红点
            GameObject arrow = NGUITools.FindChild( item, "hhhd" );
            // Red dot is hidden by default and shown only for rows that can be activated or owned
            // rows where CanUpStar is true.
            arrow.SetActive( false );
            // 属性
            UILabel attrLabel = NGUITools.FindInChild<UILabel>( item, "attr" );
            Dictionary<PropertyConst, int> attrs = new Dictionary<PropertyConst, int>();

            #endregion
            switch ( status )
            {
                case FashionStatus.CanActive:
                    attrLabel.color = Color.white;
                    attrLabel.text = LanguageManager.GetWord( "ClosetView_700" );
                    arrow.SetActive( true );
                    break;
                case FashionStatus.UnOwn:
                    // Unowned rows have a gray icon and show base attributes at star 0.
                    UIUtils.ChangeGrayShader( itemContainer.spriteIcon, itemContainer.spriteIcon.depth );
                    attrs = GoodsConst.GetFashionRealAttrs( sysFashion, 0, false );
                    break;
                case FashionStatus.Equiped:
                case FashionStatus.Unequipped:
                    PGoods pGoods = Singleton<ClosetMode>.Instance.getMyFashionByGoodsId( (uint)sysFashion.id );
                    // Attributes are computed from the owned star level; the last argument is true
                    // only for the equipped row.
                    attrs = GoodsConst.GetFashionRealAttrs( sysFashion, pGoods.equip[0].stren, status == FashionStatus.Equiped );
                    // 标题
                    NGUITools.FindInChild<UILabel>( item, "name" ).text = sysEquip.name + " +" + pGoods.equip[0].stren;
                    if ( Singleton<ClosetMode>.Instance.CanUpStar( pGoods ) )
                    {
                        arrow.SetActive( true );
                    }
                    break;
            }
            // Every status but can-activate lists attributes with a value above zero, one per
            // line; e.g. a map of {attack: 120, defense: 0} yields a single attack line, a colon
            // and 120.
            if ( status != FashionStatus.CanActive )
            {
                string attrsStr = string.Empty;
                foreach ( KeyValuePair<PropertyConst, int> pair in attrs )
                {
                    if ( pair.Value > 0 )
                    {
                        attrsStr += VoUtils.GetRoleAttr( (int)pair.Key ) + "：" + pair.Value;
                        attrsStr += "\n";
                    }
                }
                attrLabel.text = attrsStr;
            }
        }

        /// <summary>
        /// Redraws the right-hand panel for one item: skill text, star row, fragment progress, the
        /// highlight effect on the active button, the next star-effect hint, equip button state,
        /// name and attributes. It ends by showing the item on the model. The goodsId must exist in
        /// both the equip and closet tables.
        /// </summary>
        private void updateFashionDetails( uint goodsId, FashionStatus status )
        {
            SysEquipVo sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>( goodsId );
            SysClosetVo sysFashion = BaseDataMgr.instance.GetDataById<SysClosetVo>( goodsId );

            // Local label word chosen by equip position; it is appended to the activation hint in
            // the not-owned branch.
            string type = sysEquip.pos == EquipConst.FASHION ? LanguageManager.GetWord( "ClosetView_800" ) : LanguageManager.GetWord( "ClosetView_900" );

            // 技能
            if ( sysFashion.skill.Length > 2 )
            {
                // Skill strings longer than two characters are parsed into ints, and the first is
                // used as the skill id whose description is shown.
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>( (uint)StringUtils.GetStringToInt( sysFashion.skill )[0] );
                txtSkillDesc.text = skillVo.desc;

            }
            else
            {
                txtSkillDesc.text = LanguageManager.GetWord( "ClosetView_1000" );
            }
            int star = 0;
            int curCount = 0;
            int fullCount = 0;
            // Counts fragments in the bag; this drives the progress text, the slider, the
            // highlight effect and whether the guide view is used.
            curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag( (uint)sysFashion.fragment );
            if ( status == FashionStatus.Equiped || status == FashionStatus.Unequipped )
            {
                evolveGo.SetActive( true );
                btnUp.SetActive( true );
                activeGo.SetActive( false );
                PGoods pGoods = Singleton<ClosetMode>.Instance.getMyFashionByGoodsId( goodsId );
                star = pGoods.equip[0].stren;
                bool isFullStar = star >= ClosetMode.Fashion_Max_Star;
                // Cost to reach the next star from the current one. For example, 3 fragments held
                // against a cost of 10 shows "3/10" with the slider at 0.3.
                fullCount = Singleton<ClosetMode>.Instance.GetUpNeedStone( sysFashion, (uint)star );
                // At max star the progress shows a fixed word and a full slider instead of a
                // count.
                if ( isFullStar )
                {
                    txtDebrisUpNum.text = LanguageManager.GetWord( "ClosetView_1100" );
                    sliderUp.value = 1;
                }
                else
                {
                    txtDebrisUpNum.text = curCount + "/" + fullCount;
                    sliderUp.value = curCount / ( fullCount * 1f );
                }
                setStars( star );

                // goodsLuck
                GameObject back = NGUITools.FindChild( btnUp.gameObject, "background" );
                GameObject luck = NGUITools.FindChild( back, "30053" );
                // Highlights the up button only when fragments cover the cost and the item can
                // still gain a star.
                if ( curCount >= fullCount && !isFullStar )
                {
                    _isUpGoodsLuck = false;
                    if ( luck == null )
                    {
                        loadEffect( back );
                    }
                    else
                    {
                        luck.SetActive( true );
                    }
                }
                else
                {
                    if ( luck != null )
                    {
                        luck.SetActive( false );
                    }
                }
                // Short on fragments: the up button will open the guide view for this fragment id
                // instead of sending a request.
                if ( curCount < fullCount )
                {
                    _isUpGoodsLuck = true;
                    goodsLuckId = (uint)sysFashion.fragment;
                }
                txtFashionDesc.text = LanguageManager.GetWord( "ClosetView_3200" );
            }
            else
            {
                // Items not yet owned hide the up button and show the activation section;
                // activation cost is the star-0 cost.
                btnUp.SetActive( false );
                activeGo.SetActive( true );
                star = 0;
                fullCount = Singleton<ClosetMode>.Instance.GetUpNeedStone( sysFashion, (uint)star );
                setStars( star );
                txtDebrisUpNum.text = curCount + "/" + fullCount;
                sliderUp.value = curCount / ( fullCount * 1f );

                // Hint text is built from three language words, with the middle one wrapped in an
                // NGUI color tag, followed by the local type word.
                txtFashionDesc.text = LanguageManager.GetWord( "ClosetView_2000" ) + string.Format("[03cc04]{0}[-]",LanguageManager.GetWord( "ClosetView_2100" ))+ LanguageManager.GetWord( "ClosetView_2200" ) + type + "！";

                GameObject back = NGUITools.FindChild( btnActive.gameObject, "background" );
                GameObject luck = NGUITools.FindChild( back, "30053" );
                // Highlights the active button when fragments are enough; the activation itself is
                // gated by the CanActive status in onActiveClick.
                if ( curCount >= fullCount )
                {
                    if ( luck == null )
                    {
                        loadEffect( back );
                    }
                    else
                    {
                        luck.SetActive( true );
                    }
                }
                else
                {
                    if ( luck != null )
                    {
                        luck.SetActive( false );
                    }
                    goodsLuckId = (uint)sysFashion.fragment;
                    // Three specific fragment ids are replaced by other ids before being handed to
                    // the guide view; any other id is passed unchanged.
                    switch ( goodsLuckId )
                    {
                        case 420000:
                            goodsLuckId = 420;
                            break;
                        case 420001:
                            goodsLuckId = 421;
                            break;
                        case 420002:
                            goodsLuckId = 422;
                            break;
                        default:
                            break;
                    }
                }
            }

            // ICon
            evolveIC.setGoods( (uint)sysFashion.fragment );
            evolveIC.updateGoodsSprite();

            string effectName = sysEquip.pos == EquipConst.FASHION ? LanguageManager.GetWord( "ClosetView_2300" ) : LanguageManager.GetWord( "ClosetView_2400" );
            NGUITools.SetActive( txtEffectDesc, true );
            // Pairs of numbers are read two at a time, and the first pair whose star threshold
            // exceeds the current star picks the hint. For example, {3, a, 6, b} at star 4 skips 3
            // and shows the later-pair text with 6; at star 1 it shows the first-pair text with 3.
            int[] attrs = StringUtils.GetArrayStringToInt( sysFashion.ext_effect );
            for ( int i = 0; i < attrs.Length; i += 2 )
            { // 16[星级],4200016[效果id]
                if ( attrs[i] > star )
                {
                    if ( i == 0 )
                    {
                        txtEffectDesc.text = string.Format( LanguageManager.GetWord( "ClosetView_2500" ), attrs[i], effectName );
                    }
                    else
                    {
                        txtEffectDesc.text = string.Format( LanguageManager.GetWord( "ClosetView_2600" ), attrs[i], effectName );
                    }
                    break;
                }
            }
            // The hint is shown only below max star, so any text set above stays hidden at max
            // star.
            NGUITools.SetActive( txtEffectDesc, ( star < ClosetMode.Fashion_Max_Star ) );

            btnEquip.label.text = status == FashionStatus.Equiped ? LanguageManager.GetWord( "ClosetView_2700" ) : LanguageManager.GetWord( "ClosetView_2800" );
            // Equip and unequip apply only to owned items; the label switches to the take-off word
            // when the item is equipped.
            btnEquip.isEnabled = status == FashionStatus.Equiped || status == FashionStatus.Unequipped;

            if ( star > 0 )
            {
                txtName.text = sysEquip.name + " +" + star;
            }
            else
            {
                txtName.text = sysEquip.name;
            }
            txtAttr.text = string.Empty;
            // Base attributes at the current star; unowned items use star 0 from the branch above.
            Dictionary<PropertyConst, int> sysAttrs = GoodsConst.GetFashionBaseAttrs( sysFashion, (uint)star );
            foreach ( KeyValuePair<PropertyConst, int> pair in sysAttrs )
            {
                if ( pair.Value > 0 )
                {
                    txtAttr.text += VoUtils.GetRoleAttr( (int)pair.Key ) + "：" + pair.Value;
                    txtAttr.text += "\n";
                }
            }

            loadFashion( goodsId, (byte)star );
        }

        /// <summary>
        /// Loads the highlight effect asynchronously and attaches it under the parent. The callback
        /// returns early if the parent is gone or the view has closed meanwhile, and removes any
        /// child of the same name first so repeated loads do not stack copies.
        /// </summary>
        private void loadEffect( GameObject parent )
        {
            string effectUrl = UrlUtils.GetUIEffectUrl( "30053" );
            AssetManager.Instance.LoadAsset<GameObject>( effectUrl, ( obj1 ) =>
            {
                if ( parent == null || !IsOpened )
                {
                    return;
                }
                if ( obj1 != null )
                {
                    GameObject flyObj = NGUITools.FindChild( parent, "30053" );
                    if ( flyObj != null )
                    {
                        GameObject.Destroy( flyObj );
                        flyObj = null;
                    }

                    GameObject effectAdd = GameObject.Instantiate( obj1 ) as GameObject;
                    CommonEffectControler.DoGameObject( effectAdd, effectUrl );
                    // Effects under an NGUI-layer parent go to the Viewport layer; any other
                    // parent layer puts them on TopUI.
                    switch ( LayerMask.LayerToName( parent.layer ) )
                    {
                        case "NGUI": NGUITools.SetLayer( effectAdd, LayerMask.NameToLayer( "Viewport" ) ); break;
                        default: NGUITools.SetLayer( effectAdd, LayerMask.NameToLayer( "TopUI" ) ); break;
                    }

                    // Kept inactive while it is reparented and positioned; its original local
                    // scale is saved and restored after setting the parent.
                    effectAdd.SetActive( false );
                    effectAdd.name = "30053";
                    Vector3 oriScal = effectAdd.transform.localScale;
                    effectAdd.transform.parent = parent.transform;
                    effectAdd.transform.localPosition = Vector3.zero;
                    effectAdd.transform.localScale = oriScal;
                    effectAdd.transform.localEulerAngles = Vector3.zero;
                    effectAdd.SetActive( true );
                }
            }, null, true, true );

        }

        /// <summary>
        /// Stars below num get the second sprite and the rest get the first. For example, num 2
        /// sets indices 0 and 1 to star04 and all later ones to star03; num 0 sets all to star03.
        /// </summary>
        private void setStars( int num = 0 )
        {
            for ( int i = 0; i < stars.Length; i++ )
            {
                stars[i].spriteName = i >= num ? "star03" : "star04";
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// Runs for both turning on and turning off; only the newly selected row (state true)
        /// updates the selection and details.
        /// </summary>
        private void onGridSelectChange( bool state )
        {
            if ( state )
            {
                curSelectGoodsId = uint.Parse( UIToggle.current.gameObject.name );
                updateFashionDetails( curSelectGoodsId, gridStatusDic[curSelectGoodsId] );
            }
        }

        /// <summary>
        /// Sends an activate request only when the selected item's status is CanActive. Any other
        /// status opens the guide view with the fragment id set by the last detail refresh.
        /// </summary>
        private void onActiveClick( GameObject go )
        {

            // Zero means nothing has been selected yet, since curSelectGoodsId is only set from a
            // row name.
            if ( curSelectGoodsId <= 0 )
            {
                return;
            }
            FashionStatus status = gridStatusDic[curSelectGoodsId];
            if ( status != FashionStatus.CanActive )
            {
                if ( type == ClosetViewType.Fashion )
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView( goodsLuckId );
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView( goodsLuckId );
                }
            }
            else
            {
                Singleton<ClosetControl>.Instance.requestActiveFashion( curSelectGoodsId );
            }
        }
        /// <summary>
        /// Star-up: ignored for unowned or activatable items, rejected with an error at max star,
        /// redirected to the guide view when fragments are short, and otherwise sent as a request.
        /// </summary>
        private void onUpClick( GameObject go )
        {
            if ( curSelectGoodsId <= 0 )
            {
                return;
            }
            FashionStatus status = gridStatusDic[curSelectGoodsId];
            if ( status == FashionStatus.UnOwn || status == FashionStatus.CanActive )
            {
                return;
            }
            PGoods pGoods = Singleton<ClosetMode>.Instance.getMyFashionByGoodsId( curSelectGoodsId );
            if ( pGoods.equip[0].stren >= ClosetMode.Fashion_Max_Star )
            {
                MessageManager.ShowError( LanguageManager.GetWord( "ClosetView_2900" ) );//已达到最大星级
                return;
            }
            if ( _isUpGoodsLuck )
            {
                if ( type == ClosetViewType.Fashion )
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView( goodsLuckId );
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView( goodsLuckId );
                }
            }
            else
            {
                // The position sent with the request is 2 when the goods is currently worn, and
                // otherwise the table's equip position for the item.
                int pos;
                if ( Singleton<RoleMode>.Instance.getEquipByGoodsId( curSelectGoodsId ) != null )
                {
                    pos = 2;
                }
                else
                {
                    pos = BaseDataMgr.instance.GetDataById<SysEquipVo>( curSelectGoodsId ).pos;
                }

                if ( pGoods.equip[0].stren < ClosetMode.Fashion_Max_Star )
                {
                    Singleton<ClosetControl>.Instance.requestUpFashion( pGoods.id, (byte)pos );
                }
            }
        }

        /// <summary>
        /// Toggles wearing: equipped items are taken off by their goods instance id; owned
        /// unequipped items are put on at the table's equip position.
        /// </summary>
        private void onOperateClick( GameObject go )
        {
            if ( curSelectGoodsId <= 0 )
            {
                return;
            }
            FashionStatus status = gridStatusDic[curSelectGoodsId];
            if ( status == FashionStatus.UnOwn || status == FashionStatus.CanActive )
            {
                return;
            }
            PGoods pGoods = Singleton<ClosetMode>.Instance.getMyFashionByGoodsId( curSelectGoodsId );
            if ( status == FashionStatus.Equiped )
            {
                Singleton<ClosetControl>.Instance.requestTakeOffEquip( pGoods.id );
            }
            else
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>( curSelectGoodsId );
                Singleton<ClosetControl>.Instance.requestTakeOnEquip( pGoods.id, (byte)equipVo.pos );
            }
        }
        #endregion

        #region 角色模型
        /** 加载时装 */
        private void loadFashion( uint equipId, byte star )
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>( equipId );
            if ( equipVo.pos == EquipConst.FASHION )
            {
                RoleModel.ChangeFashion( equipId, star, null );
            }
            else if ( equipVo.pos == EquipConst.LIGHT_WEAPON )
            {
                RoleModel.ChangeWeapon( equipId, star );
            }
        }

        /** 加载模型 */
        private void loadRoleMode()
        {
            if ( RoleModel == null )
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole( MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack );
            }
        }

        /// <summary>
        /// Called when the asynchronous model load finishes. It hooks the model to the mouse
        /// spinner, places it in the view, and then applies the current selection, because details
        /// may have been shown before the model was ready.
        /// </summary>
        private void LoadRoleCallBack( GameObject go )
        {
            if ( this.gameObject == null )
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
            if ( curSelectGoodsId <= 0 )
            {
                return;
            }
            // Unowned items are previewed at star 0.
            byte star = 0;
            PGoods pGoods = Singleton<ClosetMode>.Instance.getMyFashionByGoodsId( curSelectGoodsId );
            if ( pGoods != null )
            {
                star = pGoods.equip[0].stren;
            }
            loadFashion( curSelectGoodsId, star );
        }

        /** 设置模型 */
        private void SetModel()
        {
            if ( RoleModel != null && RoleModel.GoBase != null )
            {
                RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetActive( RoleModel.GoBase, true );
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis( 180f, Vector3.up );
                NGUITools.SetLayer( RoleModel.GoBase, LayerMask.NameToLayer( "Mode" ) );
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                RoleModel.weaponParentPos = WeaponParentPos.onHand;
            }
        }

        /// <summary>
        /// Disposes the model and clears the reference so a later loadRoleMode builds a new one;
        /// safe to call repeatedly because of the null check.
        /// </summary>
        public void destoryModel()
        {
            if ( RoleModel != null )
            {
                RoleModel.Dispose();
                RoleModel = null;
            }

        }
        #endregion
    }
}
