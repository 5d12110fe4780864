/*
 * Runs the window where materials are spent to give experience to the player's trumps. Opening
 * fills the material grid from TrumpLogic.SysTrumpExpGoods with counts from the bag, and one
 * material is selected. The lingbao and fabao tabs fill a pooled list of TrumpExpItem rows. Each
 * use checks a local copy of stock, deducts from it, and adds to a per trump/material tally, so
 * the bag is not read again while the window is open. The totals go to the server only when the
 * window closes, and the local state is then cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Com.Game.Module.Manager;

using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;

using com.game.data;

namespace Com.Game.Module.Trump
{	
	class TrumpExpView:BaseView<TrumpExpView>
	{
		#region//组件
		///----------材料列表----------
		UIGrid trumpGrid;
		UIGrid goodsGrid;

		public UIScrollView trumpScrollView;
		public UIScrollView goodsScrollView;
		
		/// <summary>
		/// Pool of row objects. It only grows; rows not needed by the current tab are hidden, not
		/// destroyed.
		/// </summary>
		List<TrumpExpItem> trumpUiList;

		List<ItemContainer> goodsList;
		GameObject trumpGridItemBase; //物品格子模板
		GameObject goodsGridItemBase;

		///-----------------------------
		UILabel descLabel;
		public Button btnClose;

		//使用卡时会传通过道具Id用来第一次选中某个道具；
		//由于服务器和客户端之间有交换背包数量的时间所以需要一个变量来做预判
		Dictionary<uint,uint> ownGoodsDic = new Dictionary<uint,uint>();
		
		/// <summary>
		/// Goods id passed to Show; with BY_GOODSID it picks which material starts selected.
		/// </summary>
		uint idData;//总数量
		ItemContainer curItemContianer;
		/// <summary>
		/// Keys are "trumpId_goodsId" and values are the item counts used since the window opened.
		/// CommitModifyToServer splits each key back on '_'.
		/// </summary>
		Dictionary<string,uint> operateDic = new Dictionary<string, uint>();
		UInt32 curTrumpId;
		UIToggle ckb_lingbao;
		UIToggle ckb_fabao;

		private TrumpExpViewOpenType openType;
		/// <summary>
		/// Count used by the last step, which UseExp compares with the remaining stock.
		/// </summary>
		private int useNum = 0;//只使用
		#endregion
		
		#region//视图参数
		public override string url {get {return "UI/Trump/TrumpExp.assetbundle";}}
		public override ViewLayer layerType {get {return ViewLayer.HighLayer;}}
		public override ViewType viewType {get {return ViewType.CityView;}}
		public override bool IsFullUI {get {return false;}}
		public override bool waiting {get {return true;}}
		public override bool isDestroy{get{return true;}}
		#endregion

		#region//视图初始化
		protected override void Init()
		{
			ownGoodsDic = new Dictionary<uint,uint>();
			operateDic = new Dictionary<string, uint>();

			trumpScrollView = FindInChild<UIScrollView>("window/TrumpsScrollView");
			trumpGrid = FindInChild<UIGrid>("window/TrumpsScrollView/Grid");
			// When a grid is repositioned, its scroll view is reset so the new content starts in
			// view.
			trumpGrid.onReposition+=trumpScrollView.ResetPosition;
			
			goodsScrollView = FindInChild<UIScrollView>("window/GoodsScrollView");
			goodsGrid = FindInChild<UIGrid>("window/GoodsScrollView/Grid");
			goodsGrid.onReposition+=goodsScrollView.ResetPosition;

			trumpUiList = new List<TrumpExpItem>();
			// Child "0" of each grid is a hidden template that new cells are cloned from.
			trumpGridItemBase = trumpGrid.transform.Find("0").gameObject;
			trumpGridItemBase.SetActive(false);

			goodsList = new List<ItemContainer>();
			goodsGridItemBase = goodsGrid.transform.Find("0").gameObject;
			goodsGridItemBase.SetActive(false);

			descLabel = FindInChild<UILabel>("window/desc");
			descLabel.text = LanguageManager.GetWord("TrumpExpView_100");
			btnClose = FindInChild<Button>("window/btn_close");
			btnClose.onClick = OnCloseClick;

			ckb_lingbao = FindInChild<UIToggle>("tab/ckb_lingbao");
			// Choosing a tab rebuilds the trump rows from that tab's list.
			ckb_lingbao.onStateChange = this.ShowLingbaoItem;
			ckb_fabao = FindInChild<UIToggle>("tab/ckb_fabao");
			ckb_fabao.onStateChange = this.ShowFabaoItem;
		}
		public void Show(uint id,TrumpExpViewOpenType openType=TrumpExpViewOpenType.BY_GOODSID)
		{
			this.openType = openType;
			idData=id;
			OpenView();
		}

		private void SetTrumpList(List<TrumpVo> trumpVoList)
		{
			// When rows are needed, only the missing count is cloned, and the clones are named
			// after the existing ones (e.g. 3 existing and 5 needed gives "3" and "4").
			int nameIndexValue = trumpUiList.Count;
			if(trumpVoList==null) return;
			int newValue = trumpVoList.Count;

			if(nameIndexValue<newValue)
			{
				for(int i=0;i<newValue-nameIndexValue;i++)
				{
					GameObject temp = NGUITools.FindChild(trumpGrid.gameObject,i.ToString());
					temp = NGUITools.AddChild(trumpGrid.gameObject,trumpGridItemBase);
					temp.gameObject.name = (nameIndexValue+i).ToString();
					temp.transform.localPosition = UnityEngine.Vector3.zero;
					temp.transform.localRotation = UnityEngine.Quaternion.identity;
					temp.transform.localScale = UnityEngine.Vector3.one;
					temp.SetActive(true);
					
					TrumpExpItem trumpExpItem = new TrumpExpItem();
					trumpExpItem.Init(temp);
					trumpUiList.Add(trumpExpItem);
				}
			}

			// The first filled row's button becomes guideButton.
			guideButton = null;

			for(int i=0;i<trumpVoList.Count;i++)
			{
				if(i<trumpVoList.Count)
				{
					trumpUiList[i].SetTrumpInfo(trumpVoList[i]);
					trumpUiList[i].trumpExpGameObejct.SetActive(true);
					if(guideButton==null)
					{
						guideButton = trumpUiList[i].btnFabao;
					}
				}
			}

			// When the new list is shorter, every row from newValue on is hidden.
			if(nameIndexValue>newValue)
			{
				for(int i=0;i<nameIndexValue;i++)
				{
					if(i>=newValue)
					{
						trumpUiList[i].trumpExpGameObejct.SetActive(false);
					}   
				}
			}
			// Unsorted reposition keeps the rows in child order, which matches list order.
			trumpGrid.sorted = false;
			trumpGrid.Reposition();
		}

		private void SetGoodsList()
		{
			goodsList.Clear();
			List<SysItemVo> trumpItemIds = TrumpLogic.SysTrumpExpGoods;
			for(int i=0;i<trumpItemIds.Count;i++)
			{
				uint goodsId = (uint)trumpItemIds[i].id;
				uint goodsNum;

				// Cells are looked up by index name, so reopening reuses the ones already cloned.
				GameObject go = this.goodsGrid.FindChild(i.ToString());
				if(go==null)
				{
					go = NGUITools.AddChild(goodsGrid.gameObject,goodsGridItemBase);
					go.gameObject.name = i.ToString();
					go.transform.localPosition = UnityEngine.Vector3.zero;
					go.transform.localRotation = UnityEngine.Quaternion.identity;
					go.transform.localScale = UnityEngine.Vector3.one;
				}
				
				go.SetActive(true);

				// A long press shows the material's tooltip and release closes it; a plain click
				// selects it.
				SimpleRepeatButton repeatButton = NGUITools.AddMissingComponent<SimpleRepeatButton>(go);
				repeatButton.onRepeatPress = onGoodsPress;
				repeatButton.onRelease = onGoodsRelease;
				
				ItemContainer container= NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
				container.setTipsActive(false);
				container.setGoods(goodsId,0,true);
				container.updateGoodsSprite();
				container.highLight = null;
				container.onClick = onGoodsClick;

				goodsNum = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);

				container.setItemCount(goodsNum,false,true);
				goodsList.Add(container);
				// Dictionary.Add throws on a goods id seen twice, so each opening relies on
				// HandleBeforeCloseView having cleared the dictionary.
				ownGoodsDic.Add(goodsId,goodsNum);
			}
			goodsGrid.sorted = false;
			goodsGrid.Reposition();
		}

		//使用材料
		public void UseExp(TrumpExpItem expItem,TrumpVo trumpVo)
		{
			// With no material selected or no local stock left, the row's step is ended and a
			// message is shown.
			if(curItemContianer==null||ownGoodsDic[curItemContianer.GoodsId]<=0)
			{
				expItem.expUseFinished();
				MessageManager.Show(LanguageManager.GetWord("TrumpExpView_200"));
				return;
			}

			// uint minus int is computed as long, so this can be negative: stock 3 after a step of
			// 4 turns off the row's hold ramp.
			if(curItemContianer==null ||(ownGoodsDic[curItemContianer.GoodsId]-useNum<0 && ownGoodsDic[curItemContianer.GoodsId]>0))
			{
				expItem.useNumber=false;
			}

			// The item's experience value and the local stock go to the row, which returns how
			// many it used, or 0 if refused.
			useNum=expItem.CheckUseExp(Convert.ToInt32(curItemContianer.ItemVo.value),ownGoodsDic[curItemContianer.GoodsId]);

			if(useNum>0)
			{
				ownGoodsDic[curItemContianer.GoodsId]=ownGoodsDic[curItemContianer.GoodsId]-(uint)useNum;
				
				// The tally is per trump and per material, so repeated uses add up under one key.
				string tt = trumpVo.Id+"_"+curItemContianer.GoodsId;
				if(operateDic.ContainsKey(tt))
				{
					operateDic[tt]+=(uint) useNum;
				}else
				{
					operateDic.Add(tt,(uint) useNum);
				}

				curItemContianer.setItemCount(ownGoodsDic[curItemContianer.GoodsId],false,true);

			}
		}

		/// <summary>
		/// 关闭界面
		/// </summary>
		/// <param name="obj">Object.</param>
		private void OnCloseClick(UnityEngine.GameObject obj)
		{
			CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			this.SetGoodsList();//材料列表
			
			int i =0;
			if(openType==TrumpExpViewOpenType.BY_LINGBAO)
			{

			}else if(openType==TrumpExpViewOpenType.BY_GOODSID)
			{
				//默认选中传过来的物品
				for(i=0;i<goodsList.Count;i++)
				{
					// Each material whose id matches idData is selected in turn, so the last match
					// stays selected.
					if(goodsList[i].GoodsId==idData)
					{
						onGoodsClick(goodsList[i].gameObject);
					}
				}
			}else if(openType==TrumpExpViewOpenType.BY_TRUMPID)
			{
				//默认选择传过来的法宝
			}

			// If nothing is selected yet, the first material with a positive count is chosen.
			if(curItemContianer==null)
			{
				for(i=0;i<goodsList.Count;i++)
				{
					if(goodsList[i].itemCount()>0)
					{
						this.onGoodsClick(goodsList[i].gameObject);
						break;
					}
				}
			}
		}

		//关闭，数据提交
		protected override void HandleBeforeCloseView()
		{
			//---发送一次性提交当前升级法宝消耗物品的信息---
			CommitModifyToServer();

			// Cleared only after the commit, which reads operateDic.
			ownGoodsDic.Clear();
			operateDic.Clear();
		}
		
		public override void Destroy()
		{
			trumpUiList.Clear();
			goodsList.Clear();
		}
		#endregion

		#region//相关操作
		/// <summary>
		/// 法宝 材料使用操作提交
		/// </summary>
		private void CommitModifyToServer()
		{
			foreach(string key in operateDic.Keys)
			{
				string[] objs = key.Split('_');
				// The tally is cast to ushort, so only its low 16 bits are sent.
				Singleton<TrumpControl>.Instance.SendUseTrumpExpItem(1,uint.Parse(objs[0]),uint.Parse(objs[1]),(ushort)operateDic[key]);
			}
			// Selection is dropped so the next opening picks a material again.
			curItemContianer=null;
		}

		#region//材料相关操作
		//点击物品，选中
		private void onGoodsClick(UnityEngine.GameObject go)
		{
			foreach(ItemContainer item in goodsList)
			{
				// Only the clicked cell keeps its highlight, and it becomes the material that
				// UseExp spends.
				UnityEngine.GameObject high= NGUITools.FindChild(item.gameObject,ItemContainer.IC_HIGHTLIGHT);
				if(item.gameObject==go)
				{
					high.SetActive(true);
					curItemContianer = item.GetComponent<ItemContainer>();
				}else
				{
					high.SetActive(false);
				}
			}
		}
		private void onGoodsPress(UnityEngine.GameObject go, System.Object data)
		{
			Singleton<GoodsTipsView>.Instance.openViewByGoodsId(go.GetComponent<ItemContainer>().GoodsId, PopupRule.PR_STANDARD, go.transform.position.x, go.transform.position.y);
		}
		private void onGoodsRelease(UnityEngine.GameObject go, System.Object data)
		{
			Singleton<GoodsTipsView>.Instance.CloseView();
		}
		#endregion

		public override void RegisterUpdateHandler(){
		}
		
		public override void CancelUpdateHandler(){
		}

		public void disableTrumpScroll(bool value)
		{
			// Turned off while a row adds experience, so a held row cannot scroll away;
			// expUseFinished turns it back on.
			if(trumpScrollView!=null) trumpScrollView.enabled = !value;
		}

		private void ShowLingbaoItem(bool state)
		{
			if(state)
			{
				// Only the toggle turning on fills the list, so turning the other tab off does
				// nothing.
				List<TrumpVo> allLingBaoVo = Singleton<TrumpMode>.Instance.GetAllLingBao();
				SetTrumpList(allLingBaoVo);
			}
		}
		private void ShowFabaoItem(bool state)
		{
			if(state)
			{
				List<TrumpVo> allFaBaoVo = Singleton<TrumpMode>.Instance.GetAllFaBao();
				SetTrumpList(allFaBaoVo);
			}
		}
		#endregion
	}
}
