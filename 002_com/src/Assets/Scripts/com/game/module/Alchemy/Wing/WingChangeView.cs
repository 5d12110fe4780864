/*
 * Lists the wing appearances from the wing model's change id list as a grid, reusing existing grid
 * children and cloning child 0 for any extras. Each entry is named after its id, and the toggle
 * and go-button handlers later parse that id back from the parent object's name. Unowned entries
 * use a gray icon atlas and a gray name, and they show a go button when their row has a guide
 * direction. Selecting an entry stores its id in curSeclectGoodsId and has WingView display that
 * wing at its star.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.manager;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	/// <summary>
	/// 翅膀
	/// </summary>
	class WingChangeView : BaseView<WingChangeView>
	{
		private UIScrollView scrollView;
		private UIGrid grid;
		private GameObject gridItemBase;
        /// <summary>
        /// This view's own selection, kept separately from WingView's and set when a grid entry is
        /// toggled on.
        /// </summary>
        public uint curSeclectGoodsId;


        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("scrollView");
            grid = FindInChild<UIGrid>("scrollView/Grid");
            // Child 0 is both the first grid entry and the template cloned for further entries.
            gridItemBase = FindChild("scrollView/Grid/0");
        }
        protected override void HandleAfterOpenView()
        {
            initWingGrid();
            Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId,Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
            
        }

        protected override void HandleBeforeCloseView()
        {
        }
        public override void RegisterUpdateHandler()
        {
			Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {

            }
        }

        private void initWingGrid() 
        {
            List<uint> idList = Singleton<WingMode>.Instance.WingChangeIdList;
            SysEquipVo itemvo;
            GameObject itemGO;
			
            for (int i = 0; i < idList.Count; i ++)
            {
                // Existing children are reused by position and only missing ones are cloned, so
                // reopening does not add duplicate entries.
                if (i < grid.transform.childCount)
                {
                    itemGO = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemGO = NGUITools.AddChild(grid.gameObject, gridItemBase);
                
                }
                // The handlers onGridItemSelectChange and onWingSourceClick parse the id from this
                // object name, so both depend on it.
                itemGO.name = idList[i].ToString();
                itemGO.SetActive(true);

                itemvo = BaseDataMgr.instance.getEquipVo(idList[i]);
				SysWingChangeVo wingChangeVo=BaseDataMgr.instance.GetDataById<SysWingChangeVo>(idList[i]);
				
                GameObject item = NGUITools.FindChild(itemGO, "item");
                UILabel txtItemName = NGUITools.FindInChild<UILabel>(itemGO, "name");
                UILabel lab_attr = NGUITools.FindInChild<UILabel>(itemGO, "attr");
				UILabel source=NGUITools.FindInChild<UILabel>(itemGO,"source");
				Button btnGoto=NGUITools.FindInChild<Button>(itemGO,"btn_go");
				
                Singleton<ItemManager>.Instance.InitItem(item, idList[i], ItemType.Equip);
				
                txtItemName.color = ColorConst.WHITE_COLOR;
                txtItemName.text = ColorUtils.GetEquipColor(itemvo.color, itemvo.name) ;
				
				UIToggle toggle=item.GetComponent<UIToggle>();
				toggle.onStateChange=onGridItemSelectChange;


				//未拥有图片显示为灰色
				bool isOwn=Singleton<WingMode>.Instance.wingInfo.changeList.Contains(idList[i]);
				if(!isOwn){
					UISprite icon=NGUITools.FindInChild<UISprite>(item,"icon");
					icon.atlas=Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
					txtItemName.color = ColorConst.GRAY_COLOR;
				}

                int[] attTemp = StringUtils.GetStringToInt(wingChangeVo.att);
				lab_attr.text = string.Format(LanguageManager.GetWord("WingChangeView_100"), VoUtils.GetRoleAttr(attTemp[0]), attTemp[1]);

				///获取途径
				source.text="[1094df]"+wingChangeVo.desc+"[-]";
				btnGoto.onClick=onWingSourceClick;
				// The go button shows only for unowned wings whose row has a positive direction;
				// that direction is the guide id opened on click.
				btnGoto.SetActive(!isOwn && wingChangeVo.direction>0);
				// The first entry is switched on as the default selection.
				if(i==0)
				 	toggle.value=true;
            }
            grid.Reposition();

        }
		private void onGridItemSelectChange(bool state){
			if(state){
				// The toggle sits on the item child, so the entry's id is read from its parent's
				// name.
				curSeclectGoodsId=UInt32.Parse(UIToggle.current.transform.parent.name);
				Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId,Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
			}
		}
		private void onWingSourceClick(GameObject go){
			uint id=UInt32.Parse(go.transform.parent.name);
			SysWingChangeVo wingChangevo=BaseDataMgr.instance.GetDataById<SysWingChangeVo>(id);
			// Opens the guide for this wing's direction, then closes the role view.
			Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(wingChangevo.direction);
			Singleton<Com.Game.Module.Role.RoleView>.Instance.CloseView();
		}
	}

}
