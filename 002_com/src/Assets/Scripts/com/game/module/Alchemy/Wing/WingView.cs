/*
 * Drives the wing panel. Three tabs switch between the advanced, awaken and change sub-views, a
 * list shows every wing from WingMode.WingAdvancedIdList, and a role model on the left previews
 * the selected wing. Opening sends request2, rebuilds the list, builds the model if needed and
 * turns on the tab held in subViewType. Later WingMode notifications refresh the list, the equip
 * button or the red dot, depending on their code. Selecting a list item stores its id in
 * curSeclectGoodsId and puts that wing on the model. The equip button sends request5 with the
 * model's wing id. The sub-views and the upgrade alert take their GameObjects from children found
 * in Init.
 */
using com.game.Public.UICommon;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.consts;
using com.game.Public.Message;
using com.game.data;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingView : BaseView<WingView>
    {
        /// <summary>
        /// The tab currently shown. OpenView and onUIToggleChange set it, and the list, the none
        /// panel and the equip button all branch on it.
        /// </summary>
        private WingViewType subViewType;

        //按钮
        private UIToggle ckb_advanced;
        private UIToggle ckb_awaken;
        private UIToggle ckb_change;

        /// <summary>
        /// Red-dot markers on each tab, all hidden in Init. Of the three, only hhhd_advanced is
        /// switched on again, by setRedTips.
        /// </summary>
        private UISprite hhhd_advanced;//红红火火丁
        private UISprite hhhd_awaken;
        private UISprite hhhd_change;

        private Button btn_equip;

        //列表
        private Button btnNext;
        private Button btnPrev;
        private Button btnGotoGet;
        private UILabel txtNone;
        private UIWidgetContainer txtAttrPreview;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        //model
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject attrPrevGo;
        private GameObject gridItemBase;
        private GameObject wingListGo;
        private GameObject noneObj;
        /// <summary>
        /// Id of the wing last selected in the list, parsed from the item's GameObject name. The
        /// awaken tab uses it to check ownership.
        /// </summary>
        public uint curSeclectGoodsId;



        public WingView()
            : base()
        {

        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        protected override void Init()
        {
            ckb_advanced = this.FindInChild<UIToggle>("tab/jinjie");
            ckb_awaken = this.FindInChild<UIToggle>("tab/juexing");
            ckb_change = this.FindInChild<UIToggle>("tab/huanhua");

            hhhd_advanced = this.FindInChild<UISprite>("tab/jinjie/hhhd");
            hhhd_awaken = this.FindInChild<UISprite>("tab/juexing/hhhd");
            hhhd_change = this.FindInChild<UISprite>("tab/huanhua/hhhd");

            NGUITools.SetActive(hhhd_advanced, false);
            NGUITools.SetActive(hhhd_awaken, false);
            NGUITools.SetActive(hhhd_change, false);

            // All three tabs share one handler, which tells them apart through UIToggle.current.
            ckb_advanced.onStateChange = new UIToggle.OnStateChange(onUIToggleChange);
            ckb_awaken.onStateChange = new UIToggle.OnStateChange(onUIToggleChange);
            ckb_change.onStateChange = new UIToggle.OnStateChange(onUIToggleChange);
            
            this.txtAttrPreview = this.FindInChild<UIWidgetContainer>("left/txtAttrPreview");
            btnNext = this.FindInChild<Button>("list/btn_next");
            btnPrev = this.FindInChild<Button>("list/btn_prev");
            btnNext.onClick = onBtnNextClick;
            btnPrev.onClick = onBtnPrevClick;
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            txtNone = this.FindInChild<UILabel>("none/label");
            btnGotoGet = this.FindInChild<Button>("none/btn_gotoget");
            btnGotoGet.onClick = onBtnGoToGet;

            wingListGo = FindChild("list");
            // The first grid child is the template that initWingGrid clones when there are more
            // wings than grid children.
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");

            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");
            attrPrevGo = FindChild("tipsYulan");
            attrPrevGo.SetActive(false);

            // This local shadows the field of the same name. The label component is styled here,
            // while the field holds the widget container that receives press events.
            UILabel txtAttrPreview = this.FindInChild<UILabel>("left/txtAttrPreview");
            txtAttrPreview.color = ColorConst.GREEN_COLOR;
            txtAttrPreview.text = LanguageManager.GetWord("WingView_100");
            

            btn_equip = this.FindInChild<Button>("left/btn_equip");
            btn_equip.SetActive(false);
            btn_equip.onClick = onEquipClick;

            // The sub-view and alert singletons get children of this panel as their root
            // GameObjects and stay hidden until their tab or event opens them.
            Singleton<WingAdvancedView>.Instance.gameObject =FindChild("advanced");
            Singleton<WingAdvancedView>.Instance.gameObject.SetActive(false);

            Singleton<WingAwakenView>.Instance.gameObject = FindChild("awaken");
            Singleton<WingAwakenView>.Instance.gameObject.SetActive(false);

            Singleton<WingChangeView>.Instance.gameObject = FindChild("change");
            Singleton<WingChangeView>.Instance.gameObject.SetActive(false);
            Singleton<WingUpAlert>.Instance.gameObject = FindChild("WingUpAlert");
            Singleton<WingUpAlert>.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the requested tab before the base open so that HandleAfterOpenView can select it.
        /// </summary>
        public void OpenView(WingViewType _subViewType = WingViewType.Advanced)
        {
            subViewType = _subViewType;
            base.OpenView();
        }

       

        protected override void HandleAfterOpenView()
        {
            // request2 goes out on every open, while the list below is built from the data
            // WingMode already holds. A later UPDATE_CODE_2 rebuilds the list again on the
            // advanced tab.
            Singleton<WingControl>.Instance.request2();
            // Removing before adding keeps exactly one press handler, however often the view is
            // opened.
            txtAttrPreview.onPress -= onAttrPriViewClick;
            txtAttrPreview.onPress+= onAttrPriViewClick;
            btn_equip.SetActive(false);
            
            initWingGrid();
            loadRoleMode();
            setRedTips();
            // Turns on the tab that matches subViewType, setting both startsActive and value on
            // it.
            switch (subViewType)
            {
                case WingViewType.Advanced:
                    ckb_advanced.startsActive = true;
                    ckb_advanced.value = true;

                    break;
                case WingViewType.Awaken:
                    ckb_awaken.startsActive = true;
                    ckb_awaken.value = true;
                    break;
                case WingViewType.Change:
                    ckb_change.startsActive = true;
                    ckb_change.value = true;
                    break;
            }
            // The direct call reruns the tab logic with subViewType already set. Because the
            // change branch also tests subViewType, the change tab opens here even without a fresh
            // toggle event.
            this.onUIToggleChange(true);
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler, which removes the same delegate from
        /// WingMode.dataUpdated.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Ignores any sender other than the WingMode singleton. UPDATE_CODE_2 rebuilds the list
        /// only while the advanced tab is shown, UPDATE_CODE_5 refreshes the equip button, and
        /// UPDATA_RED_TIPS refreshes the advanced red dot.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<WingMode>.Instance)
            {
                if (code == Singleton<WingMode>.Instance.UPDATE_CODE_2)
                {
                    if (subViewType == WingViewType.Advanced)
                    {
                        initWingGrid();
                    }
                   
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_5)
                {
                    setEquipBtn();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATA_RED_TIPS)
                {
                    setRedTips();
                }
            }
        }
        

        /// <summary>
        /// Returns on the off event that the previously active tab raises, so the rest runs for the
        /// tab turned on. It first closes the sub-view of the old subViewType, then opens the
        /// sub-view for the toggle that fired and records the new tab.
        /// </summary>
        private void onUIToggleChange(bool state)
        {
            if (state == false)
            {
                return;
            }
            switch (subViewType)
            {
                case WingViewType.Advanced:
                    Singleton<WingAdvancedView>.Instance.CloseView();
                    break;
                case WingViewType.Awaken:
                    Singleton<WingAwakenView>.Instance.CloseView();
                    break;
                case WingViewType.Change:
                    Singleton<WingChangeView>.Instance.CloseView();
                    break;
            }

            if (UIToggle.current == ckb_advanced)
            {
                Singleton<WingAdvancedView>.Instance.OpenView();
               
                wingListGo.SetActive(true);
                subViewType = WingViewType.Advanced;
            }
            else if (UIToggle.current == ckb_awaken)
            {
                Singleton<WingAwakenView>.Instance.OpenView();
               
                wingListGo.SetActive(true);
                subViewType = WingViewType.Awaken;
            }
            // This check is outside the else chain. A direct call with subViewType already Change
            // also lands here, and the wing list is hidden because the change tab does not show
            // it.
            if (UIToggle.current == ckb_change || subViewType == WingViewType.Change)
            {
                Singleton<WingChangeView>.Instance.OpenView();
                wingListGo.SetActive(false);
                subViewType = WingViewType.Change;
            }
            // After a tab switch, the none panel may replace the new sub-view.
            setNoneObj();
        }

        /// <summary>
        /// Bound to onPress, so the preview panel shows while the label is held and hides on
        /// release. Its text is rebuilt on each press.
        /// </summary>
        private void onAttrPriViewClick(GameObject go, bool state)
        {
            this.attrPrevGo.SetActive(state);
            if (state ==true)
            {
                setAttrPrevView();
            }
        }

        /// <summary>
        /// Each section starts with a localized default text. A section is emptied and filled with
        /// attribute lines only when its list in wingInfo has entries.
        /// </summary>
        private void setAttrPrevView()
        {
            UILabel txtAttr_jinjie = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_jinjie");
            UILabel txtAttr_juexin = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_juexin");
            UILabel txtAttr_huanhua = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_huanhua");
            txtAttr_jinjie.text = LanguageManager.GetWord("WingView_200");
            txtAttr_juexin.text = LanguageManager.GetWord("WingView_300");
            txtAttr_huanhua.text = LanguageManager.GetWord("WingView_400");

            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;

            if (wingInfo == null)
            {
                return;
            }
            if (wingInfo.growAdd.Count > 0)
            {
                txtAttr_jinjie.text = string.Empty;
            }
            if (wingInfo.awakeAdd.Count > 0)
            {
                txtAttr_juexin.text = string.Empty;
            }
            if (wingInfo.changeAdd.Count > 0)
            {
                txtAttr_huanhua.text = string.Empty;
            }
            // growAdd values are positional: indexes 0, 1 and 2 are labelled with role attributes
            // 1, 3 and 4, and any entry after index 2 is skipped. For example, growAdd [50, 20,
            // 10] gives three lines, and the last one has no trailing newline.
            for (int i = 0; i < wingInfo.growAdd.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        txtAttr_jinjie.text += (string.Format("{0}：{1}", VoUtils.GetRoleAttr(1), Singleton<WingMode>.Instance.wingInfo.growAdd[i])) + "\n";
                        break;
                    case 1:
                        txtAttr_jinjie.text += (string.Format("{0}：{1}", VoUtils.GetRoleAttr(3), Singleton<WingMode>.Instance.wingInfo.growAdd[i])) + "\n";
                        break;
                    case 2:
                        txtAttr_jinjie.text += (string.Format("{0}：{1}", VoUtils.GetRoleAttr(4), Singleton<WingMode>.Instance.wingInfo.growAdd[i]));
                        break;

                }
            }
            // awakeAdd entries carry their own attribute key, and entries with a value of 0 or
            // less are left out. A newline follows each written entry except the list's last one.
            for (int i = 0; i < wingInfo.awakeAdd.Count; i++)
            {
                if (wingInfo.awakeAdd[i].val > 0)
                {
                    txtAttr_juexin.text += (string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)wingInfo.awakeAdd[i].key), wingInfo.awakeAdd[i].val));
                    if (i < wingInfo.awakeAdd.Count - 1)
                    {
                        txtAttr_juexin.text += "\n";
                    }
                }
            }
            // Applies the same filtering and separators as the awaken section, this time to
            // changeAdd.
            for (int i = 0; i < wingInfo.changeAdd.Count; i++)
            {
                if (wingInfo.changeAdd[i].val > 0)
                {
                    txtAttr_huanhua.text += (string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)wingInfo.changeAdd[i].key), wingInfo.changeAdd[i].val));
                    if (i < wingInfo.changeAdd.Count - 1)
                    {
                        txtAttr_huanhua.text += "\n";
                    }
                }
            }

        }

        /// <summary>
        /// Shows the none panel instead of the sub-view when there is nothing to work on. On the
        /// advanced tab that means an empty growList; on the awaken tab it means FindOwnWingAll
        /// finds no owned wing for the selected id. The change tab always hides the panel.
        /// </summary>
        private void setNoneObj()
        {
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            if (subViewType == WingViewType.Advanced)
            {
                txtNone.text = LanguageManager.GetWord("WingView_500");
                btnGotoGet.SetActive(true);
                // With no wingInfo, the panel keeps its current visibility, and that visibility
                // then decides which branch below runs.
                if (wingInfo != null)
                {
                    noneObj.SetActive(wingInfo.growList.Count <= 0);
                }
                if (noneObj.activeSelf)
                {
                    Singleton<WingAdvancedView>.Instance.CloseView();
                }
                else
                {
                    Singleton<WingAdvancedView>.Instance.OpenView();
                }
            }
            else if (subViewType == WingViewType.Awaken)
            {
                txtNone.text = LanguageManager.GetWord("WingView_600");
                btnGotoGet.SetActive(false);
                bool ownWing = Singleton<WingMode>.Instance.FindOwnWingAll(curSeclectGoodsId);
                noneObj.SetActive(ownWing == false);
                if (ownWing == false)
                {

                    Singleton<WingAwakenView>.Instance.CloseView();
                }
                else
                {

                    Singleton<WingAwakenView>.Instance.OpenView();
                }
            }
            else
            {
                noneObj.SetActive(false);
            }
        }
        private void onBtnGoToGet(GameObject go)
        {
            // Closes RoleView and then opens WingGetView.
            Singleton<RoleView>.Instance.CloseView();
            Singleton<WingGetView>.Instance.OpenView();
        }

        /// <summary>
        /// Reuses existing grid children by index and clones gridItemBase for the rest. Each item
        /// is named after its wing id so that onGridItemSelectChange can parse the id back.
        /// </summary>
        private void initWingGrid()
        {

            List<uint> idsAdvance = Singleton<WingMode>.Instance.WingAdvancedIdList;
            int defaultIndex = 0;

            for (int i = 0; i < idsAdvance.Count; i++)
            {

                GameObject itemGo;
                if (i < this.grid.transform.childCount)
                {
                    itemGo = this.grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemGo = NGUITools.AddChild(this.grid.gameObject, this.gridItemBase);
                }
                itemGo.name = idsAdvance[i].ToString();

                itemGo.SetActive(true);
                Singleton<ItemManager>.Instance.InitItem(itemGo, idsAdvance[i], ItemType.Equip);

                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(idsAdvance[i]);


                UILabel txtName = NGUITools.FindInChild<UILabel>(itemGo, "name");
                txtName.color = ColorConst.WHITE_COLOR;
                txtName.text = ColorUtils.GetEquipColor( vo.color, vo.name);



                UIToggle toggle = itemGo.GetComponent<UIToggle>();
                toggle.onStateChange = new UIToggle.OnStateChange(onGridItemSelectChange);


                // An unowned wing gets the gray atlas and a localized hint formatted with i * 10;
                // for example, the fourth entry (i = 3) passes 30. Each owned wing overwrites
                // defaultIndex, so the last owned wing in list order ends up selected, or the
                // first item if none is owned.
                if (Singleton<WingMode>.Instance.FindOwnWing(idsAdvance[i])==null)
                {

                    //未获得的翅膀置灰
                    UISprite sprite = NGUITools.FindInChild<UISprite>(itemGo, "icon");
                    sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");

                    txtName.color = ColorConst.GRAY_COLOR;
                    txtName.text = string.Format(LanguageManager.GetWord("WingView_700"), i * 10);

                }
                else
                {
                    defaultIndex = i;
                }

            }

            //取自己的翅膀--+
            grid.transform.GetChild(defaultIndex).GetComponent<UIToggle>().value = true;
            // Reposition lays the children out before centering, so the target's position is up to
            // date.
            grid.Reposition();
            // moveGridOnCenter clamps the index, so a defaultIndex of 0 centers the second child.
            moveGridOnCenter(defaultIndex);
        }
        private void onGridItemSelectChange(bool state)
        {
            if (state == true)
            {
                curSeclectGoodsId = uint.Parse(UIToggle.current.name);
                // The id comes from the item name set in initWingGrid. On the awaken tab the model
                // shows star 10; on the other tabs it shows the star that GetWingStar returns.
                Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId,subViewType==WingViewType.Awaken?(byte)10:Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
                if (subViewType == WingViewType.Awaken)
                {
                    this.setNoneObj();
                    Singleton<WingAwakenView>.Instance.OnSelectWingIdChange();
                }
            }
        }
        private void onBtnNextClick(GameObject go)
        {
            if (centerOnChild.centeredObject==null)
            {
                return;
            }
            // Pages the list by three items from the centered child. moveGridOnCenter clamps the
            // result into range.
            int index=UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject)+3;
            
            moveGridOnCenter(index);
        }
        private void onBtnPrevClick(GameObject go)
        {
            if (centerOnChild.centeredObject == null)
            {
                return;
            }
            int index = UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject )-3 ;

            moveGridOnCenter(index);
        }

        private void moveGridOnCenter(uint goodsId)
        {
            GameObject go = grid.FindChild(curSeclectGoodsId.ToString());

            int index = UIUtils.GetChildIndex(grid.gameObject, go);
            moveGridOnCenter(index);
        }

        /// <summary>
        /// Keeps the centered item between the second child and the second-to-last child; with 6
        /// children, index 0 becomes 1 and index 7 becomes 4. Next and prev show only when there
        /// are more than three children and there is room to move that way.
        /// </summary>
        private void moveGridOnCenter(int index)
        {
            if (index <= 0)
            {
                index = 1;
            }
            if (index >= grid.transform.childCount - 1)
            {
                index = grid.transform.childCount - 2;
            }
            GameObject go = grid.transform.GetChild(index).gameObject;


            centerOnChild.CenterOn(go.transform);


            btnNext.SetActive(false);
            btnPrev.SetActive(false);
            if (index < grid.transform.childCount -2 && grid.transform.childCount>3)
            {
                btnNext.SetActive(true);
            }
            if (index > 1 && grid.transform.childCount > 3)
            {
                btnPrev.SetActive(true);
            }
        }

        private void onEquipClick(GameObject go)
        {
            // Does nothing if the previewed wing is already equipped or the model has no wing (id
            // 0).
            if (this.RoleModel.GetVo().WingId == MeVo.instance.WingId||this.RoleModel.GetVo().WingId==0)
            {
                return;
            }
            Singleton<WingControl>.Instance.request5(this.RoleModel.GetVo().WingId);
        }
        /// <summary>
        /// The model is built only when RoleModel is null. CloseView disposes it and nulls the
        /// field, so the next open rebuilds it from the player's current gear.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        /// <summary>
        /// The model loads through a callback, so this returns early if the view's GameObject is
        /// gone.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
            setEquipBtn();

        }

        /// <summary>
        /// The facing angle depends on job: 1 uses 180 degrees, 2 uses 175, 3 uses 150, and any
        /// other job keeps 180.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {


                float angle = 180;
                switch (MeVo.instance.job)
                {
                    case 1:
                        angle = 180;
                        break;
                    case 3:
                        angle = 150;
                        break;
                    case 2:
                        angle = 175;
                        break;
                }
                // Parents the model under modelContainer and resets its position before rotating
                // it and moving it to the Mode layer.
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));

                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                // Starts the idle action immediately and disables the cloth's BoxCollider.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }
        /// <summary>
        /// Safe to call before the model exists. The equip button is refreshed either way, and
        /// setEquipBtn returns early when there is no model.
        /// </summary>
        public void ChangeWing(uint wingId, byte star)
        {
            if (RoleModel != null)
            {
                RoleModel.ChangeWing(wingId, star);

            }
            setEquipBtn();
          
        }

        /// <summary>
        /// On the awaken tab, the button shows for a wing with at least 10 stars that is not the
        /// equipped one. On the other tabs, it shows for any wing FindOwnWingAll reports as owned
        /// that is not equipped.
        /// </summary>
        private void setEquipBtn()
        {
            if (RoleModel == null || RoleModel.GetVo() == null)
            {
                return;
            }
            uint wingId = RoleModel.GetVo().WingId;
            if (this.subViewType == WingViewType.Awaken)
            {
                if (Singleton<WingMode>.Instance.GetWingStar(wingId) >= 10 && wingId != MeVo.instance.WingId)
                {
                    btn_equip.SetActive(true);
                }
                else
                {
                    btn_equip.SetActive(false);
                }
            }
            else if (Singleton<WingMode>.Instance.FindOwnWingAll(wingId) && wingId != MeVo.instance.WingId)
            {
                btn_equip.SetActive(true);
            }
            else
            {
                btn_equip.SetActive(false);
            }
        }

        /// <summary>
        /// 销毁模型
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }

        /// <summary>
        /// Disposes the model and closes all three sub-views before the base close, since their
        /// GameObjects are children of this panel.
        /// </summary>
        public override void CloseView()
        {

            destoryModel();
            Singleton<WingAdvancedView>.Instance.CloseView();
            Singleton<WingAwakenView>.Instance.CloseView();
            Singleton<WingChangeView>.Instance.CloseView();
            base.CloseView();

        }

        public override void Clear()
        {
            // Clears the three sub-views after disposing the model, then runs the base Clear.
            destoryModel();
            Singleton<WingAdvancedView>.Instance.Clear();
            Singleton<WingAwakenView>.Instance.Clear();
            Singleton<WingChangeView>.Instance.Clear();
            base.Clear();
        }

        private void setRedTips()
        {
            // Only the advanced tab's marker is driven, by WingMode.checkAdvancedRedTips.
            NGUITools.SetActive(this.hhhd_advanced, Singleton<WingMode>.Instance.checkAdvancedRedTips());
        }


    }
}
