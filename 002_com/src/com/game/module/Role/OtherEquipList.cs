/*
 * Shows another player's equipment panel: VIP, fight point, name with level, an experience bar, a
 * spinnable 3D model and ten equipment slots. All of it is read from RoleMode's otherAttr[0] and
 * otherList. OtherInfoView opens and closes this view and calls updatePanel when equipment data
 * arrives. On opening, the view reparents itself under OtherInfoView and refreshes. Init finds the
 * widgets and builds the slot list; updatePanel fills the text and slots and creates the model
 * once; the model's load callback places it. Holding the flower or love button shows a tips panel,
 * rebuilt from config thresholds on each press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.data;
using Assets.Scripts.com.game.module.Tips;
using com.game.Public.Message;
using Assets.Scripts.com.game.module;

namespace Com.Game.Module.Role
{
    class OtherEquipList : BaseView<OtherEquipList>
    {
        /// <summary>
        /// Created by updatePanel when no model exists and disposed in HandleBeforeCloseView, so
        /// each opening builds its own model.
        /// </summary>
        public RoleDisplay roleModel;
        /// <summary>
        /// Found under rolebackground in Init; LoadRoleCallBack sets its target to the loaded
        /// model.
        /// </summary>
        private SpinWithMouse modelSpin = null;

        private GameObject roleBackground;

        private UILabel lab_rname;
        private UILabel zhanLi;

        private UILabel lab_jy;
        private UISlider sld_jy;

        private UILabel labVip;
        private Button btn_vip;
        // 花、爱情增加的属性
        private Button btn_flower;
        private GameObject flowerTips;
        private UILabel txtFlowerAttrList;
        private UILabel txtFlowerAttrTotal;
        private UILabel txtFlowerCharm;

        private Button btn_love;
        private GameObject loveTips;
        private UILabel txtLoverName;
        private UILabel txtLoveAttrTotal;
        private UILabel txtIntimate;
        private UILabel txtLoveAttrList;

        /// <summary>
        /// Ten slots in the order item1 to item10; an equipment config pos of N maps to index N-1.
        /// </summary>
        private List<ItemContainer> equipList = new List<ItemContainer>();
        /// <summary>
        /// Last slot clicked; reset to null when the view closes.
        /// </summary>
        public ItemContainer currentSelectedItem;

        /// <summary>
        /// Loaded as its own bundle but shown inside OtherInfoView, whose transform becomes its
        /// parent after opening.
        /// </summary>
        public override string url
        {
            get { return "UI/Role/EquipList.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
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
            get { return true; }
        }
        protected override void Init()
        {
            this.btn_flower = FindInChild<Button>("Background/flower");
            this.flowerTips = FindChild("Background/flowerTips");
            this.txtFlowerAttrList = FindInChild<UILabel>("Background/flowerTips/txt/attrList");
            this.txtFlowerAttrTotal = FindInChild<UILabel>("Background/flowerTips/txt/totalAttr");
            this.txtFlowerCharm = FindInChild<UILabel>("Background/flowerTips/txt/curCharm");

            this.btn_love = FindInChild<Button>("Background/love");
            // Dimmed here; updatePanel raises the alpha to 1 only when the viewed player has a
            // lover name.
            this.btn_love.GetComponent<UISprite>().alpha = 0.2f;
            this.loveTips = FindChild("Background/loveTips");
            this.txtLoverName = FindInChild<UILabel>("Background/loveTips/txt/loverName");
            this.txtLoveAttrTotal = FindInChild<UILabel>("Background/loveTips/txt/totalAttr");
            this.txtIntimate = FindInChild<UILabel>("Background/loveTips/txt/loveValue");
            this.txtLoveAttrList = FindInChild<UILabel>("Background/loveTips/txt/attrList");

			// The prefab may lack this button, so it is hidden only when found.
			Button topLvlBtn = FindInChild<Button>("Background/toplvl");
			if(topLvlBtn != null)
				topLvlBtn.SetActive(false);

            equipList = new List<ItemContainer>();
            zhanLi = FindInChild<UILabel>("Background/zl");
            lab_rname = FindInChild<UILabel>("Background/rname");
            roleBackground = FindChild("rolebackground");
            sld_jy = FindInChild<UISlider>("Background/sld_jy");
            lab_jy = FindInChild<UILabel>("Background/sld_jy/label");
            btn_vip = FindInChild<Button>("Background/btn_vip");
            labVip = FindInChild<UILabel>("Background/btn_vip/label");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(roleBackground, "rolebackgroundl");
            // Runs after the lookups above and also gives every slot its empty look.
            GetLeftItemList();

            //TW_CHECK模式下将VIP等级隐藏
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btn_vip.SetActive(false);
            }
        }

        // 界面打开后需要执行的，可以重载
        protected override void HandleAfterOpenView()
        {
            btn_flower.SetActive(true);
            // The handlers receive true on press and false on release, so each tips panel stays
            // visible only while its button is held.
            btn_flower.onPress = onFlowerPress;
            btn_love.onPress = onLovePress;

            // Assigning a parent keeps the world scale, so the local scale is reset afterwards.
            // The x offset keeps the existing z.
            transform.parent = Singleton<OtherInfoView>.Instance.transform;
            transform.localPosition = new Vector3(-155, 0, transform.localPosition.z);
            gameObject.GetComponent<UIPanel>().depth = 30000;
            transform.localScale = Vector3.one;

            updatePanel();
        }

        // 界面关闭之前需要执行的，可以重载
        protected override void HandleBeforeCloseView()
        {
            if (roleModel != null)
            {
                roleModel.Dispose();
                roleModel = null;
            }

            equipList.Clear();
            currentSelectedItem = null;
        }

        // 更新面板
        public void updatePanel()
        {
            // Returns early while closed or before any viewed-player data exists, because
            // OtherInfoView calls this on every equipment update.
            if (!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null) return;

            btn_love.GetComponent<UISprite>().alpha = string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName) ? 0.2f : 1;
            // Passing null clears every slot highlight.
            SetSelectItem(null);
            ShowText();
            UpdateEquipInfo();

            roleBackground.SetActive(true);
            // Built only while no model exists. Placement waits for LoadRoleCallBack, because
            // loading finishes later.
            if (roleModel == null)
            {
                roleModel = new RoleDisplay();                
                PCustomDataType.PRoleAttr attr = Singleton<RoleMode>.Instance.otherAttr[0];
                roleModel.CreateRole(attr.job, attr.weapon, (byte)attr.weaponStar, attr.fashion, (byte)attr.fashionStar, attr.wing, attr.wingAwakeLevel, LoadRoleCallBack);
            }
        }

        /// <summary>
        /// Left empty: refreshes reach this view through updatePanel, which OtherInfoView's
        /// equipment handler calls.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
        }
        public override void CancelUpdateHandler()
        {
        }

        private void UpdateInfoHander(object sender, int code)
        {

        }

        #region 花、爱情增加的属性
        /// <summary>
        /// The flower tips are rebuilt from the viewed player's current charm on every press.
        /// </summary>
        private void onFlowerPress(GameObject go, bool state)
        {
            flowerTips.SetActive(state);
            if (state)
            {
                this.showFlowerTips(Singleton<RoleMode>.Instance.otherAttr[0].charm);
            }
        }

        private void onLovePress(GameObject go, bool state)
        {
            this.loveTips.SetActive(state);
            if (state)
            {
                // Set on each press, so the tips object and its children use the TopUI layer.
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                this.updateLoveTips();
            }
        }
        /// <summary>
        /// Builds the love tips: the lover name, one line per intimacy target, the current
        /// intimacy, and the total of the last reached target. Without a lover name the intimacy
        /// stays 0, so only targets with a threshold of 0 count as reached.
        /// </summary>
        private void updateLoveTips()
        {
            bool isLoved = !String.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName);
            string loverName = LanguageManager.GetWord("OtherEquipList_800");
            uint loveIntimate = 0;
            if (isLoved)
            {
                loverName = ColorUtils.GetColorText("[B258F7]", Singleton<RoleMode>.Instance.otherAttr[0].loveName) + LanguageManager.GetWord("OtherEquipList_900");
                loveIntimate = Singleton<RoleMode>.Instance.otherAttr[0].loveIntimate;
            }
            this.txtLoverName.text = loverName;

            Dictionary<uint, object> targetDic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            SysIntimateTargetVo curTargetVo = null;
            string finalTxt = string.Empty;
            // Each target's att parses to [attribute id, value]. Reached targets get one color;
            // the others get another color plus their threshold. curTargetVo ends as the last
            // reached target met in enumeration. Example: thresholds 0, 100 and 300 met in that
            // order with intimacy 150 give two reached lines, one unreached line, and the 100
            // target as current.
            foreach (SysIntimateTargetVo targetVo in targetDic.Values)
            {
                int[] attrArr = StringUtils.GetStringToInt(targetVo.att);
                if (loveIntimate >= targetVo.intimate)
                {
                    curTargetVo = targetVo;
                    finalTxt += ColorUtils.GetColorText("[03cc04]", string.Format(LanguageManager.GetWord("OtherEquipList_1000"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]));
                }
                else
                {
                    finalTxt += ColorUtils.GetColorText("[a3a3a3]", string.Format(LanguageManager.GetWord("OtherEquipList_1100"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1], targetVo.intimate));
                }
            }
            this.txtLoveAttrList.text = finalTxt;

            this.txtIntimate.text = string.Format(LanguageManager.GetWord("OtherEquipList_1200"), ColorUtils.GetColorText("[03cc04]", loveIntimate.ToString()));

            string attrTotalTxt;
            // With no target reached, a fixed word replaces the total.
            if (curTargetVo == null)
            {
                attrTotalTxt = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherEquipList_1300"));
            }
            else
            {
                // The current target's att_sum parses as [attribute id, value] and is shown as the
                // total.
                int[] attrArr = StringUtils.GetStringToInt(curTargetVo.att_sum);
                attrTotalTxt = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherEquipList_1400")), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]);
            }
            this.txtLoveAttrTotal.text = attrTotalTxt;
        }

        /// <summary>
        /// Same scheme as updateLoveTips but keyed on charm, with the color markup written inline.
        /// Example: thresholds 10, 50 and 100 met in that order with charm 60 give two reached
        /// lines, one unreached line showing 100, and the 50 target's att_sum as the total.
        /// </summary>
        private void showFlowerTips(uint curCharm)
        {
            NGUITools.SetLayer(this.flowerTips, LayerMask.NameToLayer("TopUI"));
            Dictionary<uint, object> targetDic = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
            SysFlowerTargetVo curTargetVo = null;
            string finalTxt = string.Empty;
            foreach (SysFlowerTargetVo targetVo in targetDic .Values)
            {
                if (curCharm >= targetVo.charm)
                {
                    curTargetVo = targetVo;
                }
                int[] attrArr = StringUtils.GetStringToInt(targetVo.att);
                if (curCharm >= targetVo.charm)
                {
                    finalTxt += string.Format("[03cc04]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_100"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]));
                }
                else
                {
                    finalTxt += string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_200"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1], targetVo.charm));
                }
            }
            this.txtFlowerAttrList.text = finalTxt;
            this.txtFlowerCharm.text = LanguageManager.GetWord("OtherEquipList_300") + string.Format("[03cc04]{0}[-]", curCharm);
            if (curTargetVo == null)
            {
                finalTxt = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("OtherEquipList_400"));
            }
            else
            {
                int[] attrArr = StringUtils.GetStringToInt(curTargetVo.att_sum);
                finalTxt = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_500"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]));
            }

            this.txtFlowerAttrTotal.text = finalTxt;
        }
        #endregion


        /// <summary>
        /// Fills the header from otherAttr[0]; the name label reads "Lv." plus the level, a space
        /// and the name. Exp and expFull are divided as floats: 300 of 1200 gives a slider value of
        /// 0.25 and the label "300/1200".
        /// </summary>
        public void ShowText()
        {
            labVip.text = Singleton<RoleMode>.Instance.otherAttr[0].vip.ToString();
            zhanLi.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint.ToString();
            lab_rname.text = "Lv." + Singleton<RoleMode>.Instance.otherAttr[0].level.ToString() + " " + Singleton<RoleMode>.Instance.otherAttr[0].name;
            sld_jy.value = (float)Singleton<RoleMode>.Instance.otherAttr[0].exp / (float)Singleton<RoleMode>.Instance.otherAttr[0].expFull;
            lab_jy.text = Singleton<RoleMode>.Instance.otherAttr[0].exp + "/" + Singleton<RoleMode>.Instance.otherAttr[0].expFull;
        }
     
        /// <summary>
        /// Called by RoleDisplay once the model has loaded; the spin drives the model's first
        /// child, so GoBase must have one by then.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            modelSpin.target = roleModel.GoBase.transform.GetChild(0);
            modelSpin.speed = 3f;
            SetModelPosition();
        }

        public void SetModelPosition()
        {
            // Guarded because HandleBeforeCloseView may already have disposed and nulled the
            // model.
            if (roleModel != null && roleModel.GoBase != null)
            {
                roleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(roleModel.GoBase, true);
                roleModel.GoBase.transform.localPosition = new Vector3(-5, -104, 0);
                // Turned 180 degrees about the vertical axis after being parented under the role
                // background.
                roleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

                roleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100,1);
                roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Gives every slot its empty look: empty icon, a position caption from key "Equip.Pos"
        /// plus the 1-based index, no strength text, invisible icon and quality frame, disabled,
        /// white background, no goods, and the arrow hidden when present.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int index = 1;
            foreach (ItemContainer item in equipList)
            {
                Singleton<ItemManager>.Instance.InitItem(item, ItemManager.Instance.EMPTY_ICON, ItemType.Equip);
                item.FindInChild<UILabel>("pos").text = LanguageManager.GetWord("Equip.Pos" + index);
                UILabel labStren = item.FindInChild<UILabel>("stren");
                labStren.text = String.Empty;
                // The strength background is shown only with strength text, which is empty here,
                // so it ends hidden.
                NGUITools.SetActive(item.FindInChild<UISprite>("stren/bg"), labStren.text != string.Empty);
                item.FindInChild<UISprite>("icon").alpha = 0;
                item.FindInChild<UISprite>("pzk").alpha = 0;
                item.isEnabled = false;
                item.background.color = Color.white;
                item.setTipsActive(false);
                item.setGoods(0, 0, true);
				index++;

				UISprite sprArrow = NGUITools.FindInChild<UISprite>(item.gameObject,"jiantou");

				if(sprArrow != null)
					NGUITools.SetActive(sprArrow,false);
            }
        }

        //初始化获取左侧的物品的位置
        private void GetLeftItemList()
        {
            // Cleared first so that a repeated call does not append a second set of ten.
            equipList.Clear();
            for (int i = 1; i <= 10; i++)
            {
                // AddMissingComponent reuses the ItemContainer when the slot object already has
                // one.
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("Background/left/item" + i));
                ic.onClick = onEquipClicked;
                ic.highLight = FindInChild<UISprite>("Background/left/item" + i + "/hightlight");
                equipList.Add(ic);
            }
            InitDefalutEquipItem();
        }

        //一级装备显示，武器
        public ItemContainer GetFirstEquip()
        {
            // Index 0 is slot item1, which matches config pos 1.
            if (equipList != null && equipList.Count > 0)
            {
                return equipList[0];
            }
            return null;
        }
        //一级装备显示，获取装备格
        public ItemContainer GetEquipByPos(int pos)
        {
            // pos is 1-based: pos 3 returns equipList[2], the item3 slot; any pos above the slot
            // count returns null.
            if (equipList.Count < pos)
            {
                return null;
            }
            return equipList[pos - 1];
                
        }

        //装备点击，左侧边框的显示
        private void onEquipClicked(GameObject go)
        {
            // Tips open on any click, but the highlight moves only when the equipment config has a
            // nonzero max_stren; otherwise the earlier highlight stays.
            currentSelectedItem = go.GetComponent<ItemContainer>();
            handleEquipClicked(currentSelectedItem);
			if(currentSelectedItem.EquipVo.max_stren != 0) SetSelectItem(currentSelectedItem);    
        }
        //点击颜色处理
        public void SetSelectItem(ItemContainer selectItem)
        {
            // Only the matching slot is lit; null or a slot outside the list leaves every
            // highlight off.
            foreach (ItemContainer item in equipList)
            {
                if (item == selectItem)
                {
					NGUITools.SetActive(item.highLight, true);
                }
                else
                {
					NGUITools.SetActive(item.highLight, false);
                }
            }
        }

        private void handleEquipClicked(ItemContainer item)
        {
            
            // Takes the first viewed-player goods whose goodsId equals the slot's GoodsId; with no
            // match, no tips open.
            PCustomDataType.PGoods goods = null;
            for (int i = 0; i < Singleton<RoleMode>.Instance.otherList.Count; i++)
            {
                if (Singleton<RoleMode>.Instance.otherList[i].goodsId == item.GoodsId)
                {
                    goods = Singleton<RoleMode>.Instance.otherList[i];
                    break;
                }
            }
            if (goods != null)
            {
                // Set to false before each open, so a value left by another caller does not carry
                // over.
                EquipmentTipsView.Instance.achemyShow = false;
                EquipmentTipsView.Instance.openViewByGoodsId(goods);
            }
        }

        /// <summary>
        /// Sums equip[0].fightPoint over the viewed player's goods whose config pos is below 7,
        /// which covers slots 1 to 6. Example: pos 2 at 500 and pos 8 at 300 give 500.
        /// </summary>
        public double getEquipmentsTotalPower()
        {
            double fightPoint = 0;
            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.otherList;
            foreach (PCustomDataType.PGoods goods in list)
            {
                if (BaseDataMgr.instance.getEquipVo(goods.goodsId).pos < 7)
                {
                    fightPoint = fightPoint + goods.equip[0].fightPoint;
                }
            }
            return fightPoint;
        }
        /// <summary>
        /// Fills one slot per goods, chosen by config pos; goods without a SysEquipVo are skipped.
        /// Slots with no goods keep the empty look from Init.
        /// </summary>
        private void UpdateEquipInfo()
        {
            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.otherList;
            SysEquipVo configData = null;
            ItemContainer ic = null;
            UILabel labStren;
            foreach (PCustomDataType.PGoods goods in list)
            {
                configData = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                if (configData == null) 
                    continue;
                ic = equipList[configData.pos - 1];
                ic.setTipsActive(false);
                ic.setGoods(goods.goodsId, goods.id, true);

                //装备武器显示特效               
                ic.setEquipEffect(goods);

                ic.FindInChild<UILabel>("pos").text = string.Empty;
                Singleton<ItemManager>.Instance.InitItem(ic, goods.goodsId, ItemType.Equip);
                labStren = ic.FindInChild<UILabel>("stren");
                // A strength of 5 shows "+5" with its background; 0 leaves the text empty and the
                // background hidden.
                labStren.text = goods.equip[0].stren > 0 ? "+" + goods.equip[0].stren : string.Empty;
                NGUITools.SetActive(ic.FindInChild<UISprite>("stren/bg"), labStren.text != string.Empty);

                // Alpha 1 undoes the 0 set by InitDefalutEquipItem.
                ic.FindInChild<UISprite>("icon").alpha = 1;
                ic.FindInChild<UISprite>("pzk").alpha = 1;
                ic.FindInChild<UISprite>("icon").MakePixelPerfect();
                ic.FindInChild<UISprite>("pzk").MakePixelPerfect();
                ic.isEnabled = true;
                // The border sprite follows the color of the goods' first equip entry.
                ic.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(goods.equip[0].color);
            }
        }
    }
}
