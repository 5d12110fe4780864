/*
 * Runs the polish screen of the alchemy window: the player picks equipment from the shared
 * EquipList, sees its current attributes next to the pending rolled ones held in PolishMode, locks
 * up to four rows, and sends a polish or replace request through PolishControl. Lock state lives
 * in lockIdList, which is rebuilt from the row toggles, cleared when the equipment changes and
 * re-matched after a replace. Before a polish request the view may warn about high-star
 * attributes, check gold and items, and offer auto-buy or a mall jump. Server replies arrive
 * through DataUpdated, which closes the waiting view and redraws the rows.
 */
using UnityEngine;
using System.Collections.Generic;

using com.game.vo;

using com.game.module.test;
using com.game.manager;



using com.game;

using com.game.data;
using com.game.utils;
using com.game.module.effect;
using com.game.consts;
using com.game.Public.Message;
using com.game.Public.Confirm;

using com.game.Public.UICommon; 
using com.game.module.Mall;
using Proto;

using Com.Game.Module.Role.Equip;
using com.game.manager;
using Com.Game.Module.Waiting;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

using Assets.Scripts.com.game.consts;
using com.Preserve;


namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	[Preserve]
	/// <summary>
	/// 炼器-打磨界面
	/// </summary>
	class PolishView : BaseView<PolishView>
	{
		private UILabel txtEquipName;			//装备名字
		private UILabel txtItem1;				//材料1名字
		private UILabel txtItem2;				//材料2名字
		private UILabel textLockItemCount;		//锁定材料数量

		private UISprite equipIcon;				//装备图标
		private ItemContainer ic1;			    //材料1图标
		private ItemContainer ic2;				//材料2图标
        public Button btnReplace;					//替换
        public Button btnPolish;					//锁定
		private UIToggle ckbAutoBuyItem;		//自动购买 默认  官方改为默认自动勾选

		private GameObject[] attrObjs;			//五个属性的元素gameobject
		private List<uint> lockIdList = new List<uint>();		//锁定的属性列表，里面时属性id，0代表不锁同类属性
		/// <summary>
		/// Set back to true on close and cleared by the first EquipList load handled while the
		/// polish tab is active, so auto-selection happens once per opening.
		/// </summary>
		private bool isEquipListFirstLoad = true;
		private ItemContainer currentPolishItemContainer;   //当前选中的装备,为null时为最高级的装备
		private static ClickCallback clickCallback;
		
		public PolishView ()
		{
		}

		
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}
		
		
		public override bool isDestroy {
			get { 
				return false;
			}
		}
		
		protected override void Init ()
		{
			txtEquipName = FindInChild<UILabel>("right/equipName");
			equipIcon = FindInChild<UISprite>("right/equipIcon");
			txtItem1 = FindInChild<UILabel>("right/name1");
			txtItem2 = FindInChild<UILabel>("right/name2");
			textLockItemCount = FindInChild<UILabel>("right/txtLockItemNum");
            btnReplace = FindInChild<Button>("right/btn_replace");
            btnPolish = FindInChild<Button>("right/btn_polish");
			ic1 = FindChild("right/item1").AddComponent<ItemContainer>().initContainer();
			ic2 = FindChild("right/item2").AddComponent<ItemContainer>().initContainer();
			// Both material icons are drawn at 80% of their prefab size.
			ic2.gameObject.transform.localScale = ic1.gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			ckbAutoBuyItem = FindInChild<UIToggle>("right/ckb_danxuan_gou");
			attrObjs = new GameObject[5];
			// Builds exactly five attribute rows, hidden until showEquipAttr fills them; every
			// row's lock toggle reports to onLockClick.
			for (int i = 0; i < 5; i++) {
				attrObjs[i] = FindChild("right/attrs/" + (i + 1));
				attrObjs[i].SetActive(false);

				EventDelegate.Add(attrObjs[i].FindInChild<UIToggle>("ckb_lock").onChange, onLockClick);
			}

			// The auto-buy toggle starts from PolishMode.autoBuyItem and writes each change back,
			// so the choice persists across openings.
			ckbAutoBuyItem.value = PolishMode.Instance.autoBuyItem;
			EventDelegate.Add (ckbAutoBuyItem.onChange, ()=>{PolishMode.Instance.autoBuyItem = ckbAutoBuyItem.value;});
			
            btnPolish.onClick = onBtnPolishClick;
            btnReplace.onClick = onBtnReplaceClick;
			
		}
		
		protected override void HandleAfterOpenView ()
		{
			// Material icons and names are filled on every open, then counts and the first
			// equipment selection follow, because selection redraws through showEquipAttr.
			ItemManager.Instance.InitItem (ic1, 100008u, ItemType.BaseGoods);
			ItemManager.Instance.InitItem (ic2, 900002u, ItemType.BaseGoods);
			TipsManager.Instance.openTipsByGoodsId(100008u, ic1, PopupRule.A_AutoRule);
			TipsManager.Instance.openTipsByGoodsId(900002u, ic2, PopupRule.A_AutoRule);
			txtItem1.text = BaseDataMgr.instance.GetDataById<SysItemVo>(100008u).name;
			txtItem2.text = BaseDataMgr.instance.GetDataById<SysItemVo>(900002u).name;
			
			showItemCount ();

			setFirstSelectEquipment ();
		}
		
		protected override void HandleBeforeCloseView()
		{
			// Resets selection and locks so the next opening starts from setFirstSelectEquipment
			// again.
			isEquipListFirstLoad = true;
			currentPolishItemContainer = null;
			lockIdList.Clear ();
			
			// EquipList is shared with other tabs; it is closed only while it is parented under
			// this view.
			if(EquipList.Instance.IsOpened && EquipList.Instance.parent == gameObject.transform)
			{
				EquipList.Instance.CloseView();
			}
		}
		
		/// <summary>
		/// Each subscription here is removed in CancelUpdateHandler; the two lists must stay paired
		/// to avoid duplicate handlers.
		/// </summary>
		public override void RegisterUpdateHandler ()
		{
			EquipList.AlchemyEquipSelected += onEquipClicked1;
			EquipList.EquipListLoadFinished += onEquipListLoadFinished;
			PolishMode.Instance.dataUpdated += DataUpdated;
			RoleMode.Instance.dataUpdated += DataUpdated;
			GoodsMode.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler ()
		{
			EquipList.AlchemyEquipSelected -= onEquipClicked1;
			EquipList.EquipListLoadFinished -= onEquipListLoadFinished;
			PolishMode.Instance.dataUpdated -= DataUpdated;
			RoleMode.Instance.dataUpdated -= DataUpdated;
			GoodsMode.Instance.dataUpdated -= DataUpdated;
		}
		/// <summary>
		/// Any PolishMode update closes the waiting view opened by requestPolish, whatever the
		/// code.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if (sender == PolishMode.Instance)
			{
				WaitingView.Instance.CloseView();
				if (code == PolishMode.Instance.UPDATE_CODE_2)
				{
					// After a polish result the rows are redrawn with the new pending attributes,
					// and a pending updateCallback runs once and is cleared.
					showEuqipInfo(currentPolishItemContainer.GoodsInfo); 
					if(updateCallback != null)
					{
						updateCallback();
						updateCallback = null;
					}
				}else if(code == PolishMode.Instance.UPDATE_CODE_3)
				{
					// After a replace the equipment's attributes change, so locks are matched
					// again by attribute id rather than simply cleared.
					showEuqipInfo(currentPolishItemContainer.GoodsInfo);
					restoreLock();  //替换属性后，复原锁定状态
				}

			}
			else if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS)
			{
				// Bag and gold changes only affect the cost labels.
				showItemCount();
			}
			else if (sender == RoleMode.Instance && code == RoleMode.Instance.UPDATE_FORTUNE)
			{
				showItemCount();
			}
			
		}
		
		
		/// <summary>
		/// 默认选中装备列表里第一个未满级的装备
		/// </summary>
		public void setFirstSelectEquipment ()
		{
			// Keeps the list's current selection if there is one, otherwise falls back to the
			// first entry; an empty slot leaves nothing selected.
			currentPolishItemContainer = EquipList.Instance.currentSelectedItem;
			if(currentPolishItemContainer == null)
			{
				currentPolishItemContainer = EquipList.Instance.GetFirstEquip ();
			}
			if (currentPolishItemContainer != null) 
			{
				
				if(currentPolishItemContainer.isEmpty())	//如果该装备格没有装备
				{	
					return;
				}
				EquipList.Instance.SetSelectItem(currentPolishItemContainer);
				onEquipClicked1(currentPolishItemContainer);
			}
		}
		
		private void onEquipListLoadFinished (GameObject go)
		{
			if(AlchemyView.Instance.currentClickNavID != AlchemyView.NAVIGATION_TYPE.NAV_POLISH)	//不是点击的打磨按钮
			{
				return;
			}
			
			// Later reloads of the list while this view is open keep the user's choice.
			if(isEquipListFirstLoad == false) //不是打开界面首次加载，不打印装备列表中第一个未满级的装备
			{
				return;
			}
			
			isEquipListFirstLoad = false;
			
			// Only auto-selects when the list has no selection yet.
			if(EquipList.Instance.currentSelectedItem == null)
			{
				ItemContainer tempItemContainer = EquipList.Instance.GetFirstEquip ();
				if (tempItemContainer != null)
				{
					if(tempItemContainer.isEmpty())	//如果该装备格没有装备
					{	
						return;
					}
					EquipList.Instance.SetSelectItem(tempItemContainer);
					onEquipClicked1(tempItemContainer);
				}
			}
		}
		
		/// <summary>
		/// 装备按钮被点击
		/// </summary>
		/// <param name="item"></param>
		private void onEquipClicked1 (ItemContainer item)
		{
			//如果不是点击的打磨界面的装备列表，不处理
			if(AlchemyView.Instance.currentClickNavID != AlchemyView.NAVIGATION_TYPE.NAV_POLISH)
			{
				return;
			}
			
			//兵书不能打磨
			if(item.EquipVo != null && item.EquipVo.pos == 7)
			{
				MessageManager.Show(LanguageManager.GetWord("PolishView_100"));
				return;
			}
			
			//坐骑装备不能打磨
			if(item.EquipVo != null && item.EquipVo.pos == 8)
			{
				MessageManager.Show(LanguageManager.GetWord("PolishView_200"));
				return;			
			}

            //宝石装备不能打磨
            if (item.EquipVo != null && item.EquipVo.pos == 9)
            {
                MessageManager.Show(LanguageManager.GetWord("PolishView_300"));
                return;
            }

			// Equipment that passes the checks above becomes current; changing equipment discards
			// locks because they refer to the previous item's attributes.
			currentPolishItemContainer = item;
			showEuqipInfo (currentPolishItemContainer.GoodsInfo);
			resetLock ();			//点击换装备 复原锁定状态
		}
		
		
		
		/// <summary>
		/// Reads the first entry of equip.equip for color, strength and attributes; a null goods
		/// entry leaves the panel unchanged.
		/// </summary>
		private void showEuqipInfo (PCustomDataType.PGoods equip)
		{
			if (equip == null) {
				return;
			}
			SysEquipVo equipConf = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
			txtEquipName.text = string.Format ("{0} {1}", ColorUtils.GetEquipColor(equip.equip[0].color, equipConf.name), ColorUtils.GetColorText("[FED600]", "+" + equip.equip[0].stren));
			equipIcon.atlas = AtlasManager.Instance.GetAtlas ("CommonIcon");
			equipIcon.spriteName = equipConf.icon.ToString ();
			equipIcon.MakePixelPerfect ();
			showItemCount ();
			showEquipAttr (equip.id, equip.equip[0]);
			
		}
		
		/// <summary>
		/// Shows owned/needed for material 100008 and the gold cost for the second icon; each label
		/// turns red when the player has less than needed, e.g. 3/5 is red and 5/5 is white.
		/// </summary>
		private void showItemCount ()
		{
			int textCount = GoodsMode.Instance.getGoodsCountInBag (100008u);
			int needCount = PolishMode.Instance.polishCostItemCount;
			int textGold = (int)MeVo.instance.gold;
			int needGold = PolishMode.Instance.polishCostGold;
			ic1.labelNumber.text = string.Format ("{0}/{1}", textCount, needCount);
			ic2.labelNumber.text = needGold.ToString ();
			ic1.labelNumber.color = textCount >= needCount ? global::com.game.consts.ColorConst.WHITE_COLOR : global::com.game.consts.ColorConst.RED_COLOR;
			ic2.labelNumber.color = textGold >= needGold ? global::com.game.consts.ColorConst.WHITE_COLOR : global::com.game.consts.ColorConst.RED_COLOR;
			
			
			//显示锁定道具的数量
			SysItemVo lock_item = BaseDataMgr.instance.GetDataById<SysItemVo>(100009u);
			// The lock item count is shown as information only; confirmPolish checks it against
			// the number of locks.
			textLockItemCount.text = string.Format(LanguageManager.GetWord("PolishView_500"),lock_item.name,GoodsMode.Instance.getGoodsCountInBag(100009u));
		}
		
		/// <summary>
		/// Fills all five rows: the left column from the equipment's current attributes, the right
		/// column from PolishMode.equipAttrsDic keyed by goods id, which holds pending rolled
		/// attributes if any.
		/// </summary>
		private void showEquipAttr (uint id, PCustomDataType.PEquip equip)
		{
			List<uint> addAttrs = PolishMode.Instance.equipAttrsDic.ContainsKey (id) ? PolishMode.Instance.equipAttrsDic [id] : null;
			GameObject go;
			UILabel txtAttr, txtAddAttr, txtStar, txtAddStar;
			UIToggle ckbLock;
			for (int i = 0; i < attrObjs.Length; i++) {
				go = attrObjs[i];
				go.SetActive(true);
				txtAttr = go.FindInChild<UILabel>("txtattr1");
				txtAddAttr = go.FindInChild<UILabel>("txtattr2");
				txtStar = go.FindInChild<UILabel>("txtstar1");
				txtAddStar = go.FindInChild<UILabel>("txtstar2");
				ckbLock = go.FindInChild<UIToggle>("ckb_lock");
				
				// Rows without a current attribute are blanked and lose their lock toggle, which
				// also keeps them out of lockIdList.
				if (i >= equip.attrs.Count) {
					setPolishAttrDesc(txtAttr, txtStar, null);
					ckbLock.SetActive(false);
				} else {
					SysRefineryVo cfg = BaseDataMgr.instance.GetDataById<SysRefineryVo>(equip.attrs[i]);
					setPolishAttrDesc(txtAttr, txtStar, cfg);
					ckbLock.SetActive(true);
				}
				
				// Pending attributes are shown by index, so row i compares current attribute i
				// with pending attribute i.
				if (addAttrs != null && i < addAttrs.Count) {
					SysRefineryVo cfg = BaseDataMgr.instance.GetDataById<SysRefineryVo>(addAttrs[i]);
					setPolishAttrDesc(txtAddAttr, txtAddStar, cfg);
				}else{
					setPolishAttrDesc(txtAddAttr, txtAddStar, null);
				}
			}
		}
		
		/// <summary>
		/// A null config blanks both labels; otherwise shows "name+value", the star text, and
		/// colors both by star level.
		/// </summary>
		private void setPolishAttrDesc (UILabel txtAttr, UILabel txtStar, SysRefineryVo info)
		{
			if (info == null) {
				txtAttr.text = string.Empty;
				txtStar.text = string.Empty;
			} else {
				txtAttr.text = string.Format ("{0}+{1}", Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((PropertyConst)(info.attr)), info.value);
				txtStar.text = string.Format (LanguageManager.GetWord("PolishView_600"), info.star);
				txtStar.color = txtAttr.color = UIUtils.polishAttrColor(info.star);
			}
		}
		
		
		
		/// <summary>
		/// 打磨请求成功，把锁定框全部复原为未锁定状态
		/// </summary>
		private void resetLock ()
		{
			// Clearing the list first means the toggle changes below rebuild an empty list in
			// onLockClick.
			lockIdList.Clear ();
			for (int i = 0; i < attrObjs.Length; i++) {
				attrObjs [i].FindInChild<UIToggle> ("ckb_lock").value = false;
			}
		}
		
		/// <summary>
		/// 替换成功，刷新重复属性的状态
		/// </summary>
		private void restoreLock ()
		{
			if(currentPolishItemContainer == null)	return;
			// Keeps the old locks as a multiset: each checked row removes one matching id, so
			// duplicates are matched by count, e.g. locks [A] and new attributes [A, A] check only
			// the first A.
			List<uint> cl = new List<uint>();	//暂存装备的重复属性列表	
			cl.AddRange(lockIdList);
			lockIdList.Clear();
			UIToggle ckb;
			
			//先找到替换位置，根据装备属性重新勾选相同属性
			for (int i = 0; i < attrObjs.Length; i++) {
				ckb = attrObjs [i].FindInChild<UIToggle> ("ckb_lock");
				
				if (i < currentPolishItemContainer.GoodsInfo.equip[0].attrs.Count) {
					ckb.value = cl.Contains(currentPolishItemContainer.GoodsInfo.equip[0].attrs[i]);
					//如果本属性已勾选，从暂存里删除
					if (ckb.value) {
						cl.Remove(currentPolishItemContainer.GoodsInfo.equip[0].attrs[i]);
					}
				}else{
					ckb.value = false;
				}
				
			}
			// The list is rebuilt from the toggles that are actually on, visible and backed by an
			// attribute.
			lockIdList.Clear();
			//然后再全部遍历一遍，如果有进行中的控件的，都加入锁定列表
			for (int i = 0; i < attrObjs.Length; i++) {
				ckb = attrObjs [i].FindInChild<UIToggle> ("ckb_lock");
				
				if (ckb != null && ckb.gameObject.activeInHierarchy && ckb.value && i < currentPolishItemContainer.GoodsInfo.equip[0].attrs.Count) {
					lockIdList.Add(currentPolishItemContainer.GoodsInfo.equip[0].attrs[i]);
				}
				// A row's bg sprite is hidden while its lock is on.
				ckb.gameObject.FindInChild<UISprite> ("bg").SetActive (!ckb.value);
			}
		}
		
		/// <summary>
		/// lock 状态改变
		/// </summary>
		private void onLockClick ()
		{
			// At most four locks: turning on a fifth reverts that toggle and shows a message;
			// turning one off always passes.
			if (lockIdList.Count >= 4 && UIToggle.current.value) {
				UIToggle.current.value = false;
				MessageManager.Show(LanguageManager.GetWord("PolishView_700"));
				return;
			}
			// Rebuilds lockIdList from every row instead of adding or removing one id, so the list
			// always matches the visible toggles.
			lockIdList.Clear ();
			UIToggle ckb;
			for (int i = 0; i < attrObjs.Length; i++) {
				ckb = attrObjs [i].FindInChild<UIToggle> ("ckb_lock");
				if (ckb != null && ckb.gameObject.activeInHierarchy && ckb.value && i < currentPolishItemContainer.GoodsInfo.equip[0].attrs.Count) {
					lockIdList.Add(currentPolishItemContainer.GoodsInfo.equip[0].attrs[i]);
				}
				ckb.gameObject.FindInChild<UISprite> ("bg").SetActive (!ckb.value);
			}
		}
		
		/// <summary>
		/// Polish runs three gates in order: first-time high-star warning, unlocked high-star
		/// pending attributes, then cost checks in confirmPolish.
		/// </summary>
		private void onBtnPolishClick(GameObject go)
		{
			if(currentPolishItemContainer == null || currentPolishItemContainer.isEmpty())
			{
				MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
				return;
			}
			uint equipId = currentPolishItemContainer.GoodsInfo.id;

            //当前属性中有高星级属性时，首次打磨给出提示
            string ppStr = MeVo.instance.Id + "_polish_1";
            // The warning is stored per player id in PlayerPrefs; until acknowledged, any current
            // attribute above 8 stars shows it and the click ends without polishing.
            List<uint> addAttrs = currentPolishItemContainer.GoodsInfo.equip[0].attrs ;
            if(addAttrs !=null)
            {
                if(PlayerPrefs.GetInt(ppStr,0) == 0)
                {
                    for (int i = 0; i < addAttrs.Count; i++)
                    {
                        if(BaseDataMgr.instance.GetDataById<SysRefineryVo>(addAttrs[i]).star > 8)
                        {
                            ClickCallback a = ()=>
                            {
                                // Only pressing OK marks the warning as seen, so the next click
                                // proceeds.
                                PlayerPrefs.SetInt(ppStr, 1);
                                PlayerPrefs.Save();
                            };

                            ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("PolishView_1700"), "Polish", a, string.Empty);
                            return;
                        }
                    }
                }
            }
			// Pending attributes are looked up again for the second check, replacing the current
			// ones read above.
			addAttrs = PolishMode.Instance.equipAttrsDic.ContainsKey (equipId) ? PolishMode.Instance.equipAttrsDic [equipId] : null;

			if(addAttrs != null)
			{
				string msg = "";
				for (int i = 0; i < addAttrs.Count; i++) {
					if(BaseDataMgr.instance.GetDataById<SysRefineryVo>(addAttrs[i]).star > 8)
					{
						
						// A pending attribute above 8 stars counts as covered only if lockIdList
						// holds it at least as many times as it appears; e.g. pending [A, A] with
						// locks [A] gives 1 < 2 and asks for confirmation.
						if(!lockIdList.Contains(addAttrs[i]) || findCount(lockIdList, addAttrs[i]) < findCount(addAttrs, addAttrs[i]))
						{
							msg = LanguageManager.GetWord("PolishView_900");
							ConfirmView2.defultCkbValue = false;
							ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "Polish", ()=>{confirmPolish(lockIdList);});
							return;
						}
					}
				}
			}
			confirmPolish(lockIdList);
		}
		
		/// <summary>
		/// Counts occurrences of item in list; an empty list gives 0.
		/// </summary>
		private int findCount(List<uint> list, uint item)
		{
			int count = 0;
			
			foreach(uint i in list)
			{
				if(i == item)
				{
					count ++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// 确认打磨
		/// </summary>
		private void confirmPolish (List<uint> lockList)
		{
			// Gold is checked before materials; when short, isGoldEnough handles the response and
			// nothing is sent.
			if (!GoodsConst.isGoldEnough(PolishMode.Instance.polishCostGold, null))			return;
			
			int itemCount = GoodsMode.Instance.getGoodsCountInBag (100008u);
			int lockItemCount = GoodsMode.Instance.getGoodsCountInBag (100009u);
			int costItemCount = PolishMode.Instance.polishCostItemCount;
			// One lock item is needed per locked attribute, e.g. three locks need three lock
			// items.
			bool bLockEnough = lockList.Count <= lockItemCount;		//锁定道具是否足够
			bool bItemEnough = costItemCount <= itemCount;
			if(!bLockEnough || !bItemEnough)
			{
				string strMsg = string.Empty;
				string lockName = string.Format("[db0d0d]{0}[-]", BaseDataMgr.instance.GetDataById<SysItemVo>(100009u).name);
                string itemName = string.Format("[db0d0d]{0}[-]", BaseDataMgr.instance.GetDataById<SysItemVo>(100008u).name);

				if(ckbAutoBuyItem.value)
				{
					// Looks up mall entries (1, 39) and (1, 38), used for the lock item and polish
					// material prices.
					PCustomDataType.PLimitGoods lockItem = MallMode.Instance.GetLimitGoods(1, 39);
					PCustomDataType.PLimitGoods item = MallMode.Instance.GetLimitGoods(1, 38);
					if (!bLockEnough || !bItemEnough)
					{
						// A shortage triggers a purchase prompt only if the player has not chosen
						// to skip that prompt before.
						bool needShowBuyPolish = !PolishMode.Instance.notTipsAgainPolishItem && !bItemEnough;   //需要购买 洗练符
						bool needShowBuyPolishLock = !PolishMode.Instance.notTipsAgainPolishLockItem && !bLockEnough; 

						// If a needed prompt has no mall entry, an error is shown and nothing is
						// sent.
						if ((needShowBuyPolishLock && lockItem == null ) || (needShowBuyPolish && item == null))
						{
							MessageManager.ShowError(LanguageManager.GetWord("PolishView_1000"));
							return;
						}
						
						// With every shortage already acknowledged, the request goes out directly
						// and the server is left to buy the missing items.
						if (!needShowBuyPolish && !needShowBuyPolishLock)      //已经勾选了不再提醒  直接请求
						{
							requestPolish(lockList);
							return;
						}
						else if (needShowBuyPolishLock && needShowBuyPolish)
						{
							strMsg = string.Format(LanguageManager.GetWord("PolishView_1100"), itemName, item.price, lockName, lockItem.price);
						}
						else
							strMsg = string.Format(LanguageManager.GetWord("PolishView_1200"), needShowBuyPolish ? itemName : lockName, needShowBuyPolish ? item.price : lockItem.price);

						// Confirming sets the skip flag for each item that was prompted, then
						// sends the request.
						ConfirmMgr.Instance.ShowOkCancelAlert(strMsg, LanguageManager.GetWord("ConfirmView.Ok"), ()=>{ 
						                         										 if(needShowBuyPolish)
							                     										 {
							                         									 	PolishMode.Instance.notTipsAgainPolishItem = true;
							                     										 }
                                                                                     if (needShowBuyPolishLock)
                                                                                     {
                                                                                         PolishMode.Instance.notTipsAgainPolishLockItem = true;
                                                                                     }
													                                 requestPolish(lockList);});
					}
				} else {
						// Without auto-buy the message names both missing items or just the one
						// that is short, and OK opens the mall item page.
						if(!bLockEnough && !bItemEnough)
						{
							strMsg = string.Format(LanguageManager.GetWord("PolishView_1300"), itemName,lockName);
						}else{
							strMsg = string.Format(LanguageManager.GetWord("PolishView_1400"), bLockEnough ?  itemName: lockName);
						}
						
						//跳转购买
						ConfirmMgr.Instance.ShowOkCancelAlert (
                        strMsg, 
                        LanguageManager.GetWord("ConfirmView.Ok"),
                        ()=>{
							MallShopView.Instance.OpenView(MallShopView.OpenType.Item, (StoreShopConst.StoreType)2);});
						
				}

			} else {
				requestPolish (lockList);
			}
		}

		/// <summary>
		/// Opens the waiting view delayed on the polish button; DataUpdated closes it on the
		/// PolishMode reply.
		/// </summary>
		private void requestPolish (List<uint> lockList)
		{
			WaitingView.Instance.DelayOpenView(btnPolish);
			// Sends the equipment id, the auto-buy choice and the locked attribute ids in one
			// request.
			PolishControl.Instance.Request14_11 (currentPolishItemContainer.GoodsInfo.id, ckbAutoBuyItem.value, lockList);
		}
		
		private void onBtnReplaceClick(GameObject go)
		{
			if(currentPolishItemContainer == null || currentPolishItemContainer.isEmpty())
			{
				MessageManager.Show(LanguageManager.GetWord("PolishView_1500"));
				return;
			}
			uint equipId = currentPolishItemContainer.GoodsInfo.id;
			List<uint> addAttrs = PolishMode.Instance.equipAttrsDic.ContainsKey (equipId) ? PolishMode.Instance.equipAttrsDic [equipId] : null;
			// Replace needs pending attributes for this equipment; without them only a message is
			// shown.
			if (addAttrs == null) {
				MessageManager.Show(LanguageManager.GetWord("PolishView_1600"));
				return;
			}
			confirmReplace ();
		}
		
		private void confirmReplace ()
		{
			// The reply arrives as UPDATE_CODE_3 in DataUpdated, which redraws and re-matches the
			// locks.
			PolishControl.Instance.Request14_12 (currentPolishItemContainer.GoodsInfo.id);
		}
		
		/// <summary>
		/// 加特效
		/// </summary>
		public void AddPolishEffect ()
		{
			// Creates UI effect "30041", parents it to the equipment icon with reset position and
			// scale, and moves it to the TopUI layer.
			EffectMgr.Instance.CreateUIEffect ("30041", Vector3.zero, null, true, (GameObject obj) => {
				obj.transform.parent = equipIcon.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				NGUITools.SetLayer (obj, LayerMask.NameToLayer ("TopUI"));
			}
			);
		}
		/// <summary>
		/// Writes the toggle to PolishMode.autoBuyItem, as the onChange handler added in Init does.
		/// </summary>
		private void saveAutoBuyItem ()
		{
			PolishMode.Instance.autoBuyItem = ckbAutoBuyItem.value;
		}

	}
}
