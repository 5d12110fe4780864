/*
 * Drives the sell dialog for the bag stack currently selected in GoodsView. That stack's
 * currentGoods supplies the stack id, the template id and the owned count. Init wires the plus,
 * minus, all and sell buttons. Each change to the quantity rewrites the count and total labels
 * through updateSellCount. Opening the dialog resets the quantity to 1. Selling writes message 5/5
 * with the stack id and quantity, sends it, opens the waiting view and closes the dialog.
 */
using System;
using UnityEngine;
using Proto;
using static com.game.AppNet;
using com.game.data;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Role;
using System.IO;
using com.game.manager;
using com.game.module.effect;



namespace Assets.Scripts.com.game.module.Role.Goods {
    public class GoodsSellView : BaseView<GoodsSellView> {
		
		public override string url { get { return "UI/Bag/GoodsSellView.assetbundle"; } }
		
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		
		public override bool isDestroy { get { return true; } }
		
		Button closeButton;
		
		UILabel lblGoodsName;
		
		UILabel lblGoodsCount;
		
		UILabel lblSellCount;
		
		UILabel lblPrice;
		
		Button btnSubtract;
		
		Button btnAdd;
		
		Button btnAll;
		
		UILabel lblSellTotal;
		
		Button btnSell;
		
		ItemContainer iconContainer;
		
		/// <summary>
		/// The quantity to sell. The buttons keep it between 1 and the owned count.
		/// </summary>
		private ushort currentSellCount = 1;
		
		protected override void Init() {
			closeButton = FindInChild<Button>("btn_close");
			if (closeButton != null) {
				closeButton.onClick += CloseView;
			}
			# region 背景点击事件
			// Tapping the backdrop also closes the dialog.
			FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;
			# endregion
			lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
			lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
			lblSellCount = FindInChild<UILabel>("sell_count/Label");
			lblPrice = FindInChild<UILabel>("background/price/lblPrice");
			btnSubtract = FindInChild<Button>("btn_subtract");
			btnAdd = FindInChild<Button>("btn_add");
			btnAll = FindInChild<Button>("btn_all");
			lblSellTotal = FindInChild<UILabel>("background/lblSellTotal");
			btnSell = FindInChild<Button>("btn_sell");
			
			GameObject iconGameObject = FindInChild<Transform>("background/sprite_icon").gameObject;
			iconContainer = iconGameObject.AddMissingComponent<ItemContainer>();
			iconContainer.initContainer();
			
			btnAll.onClick += onAllClicked;
			btnAdd.onClick += onAddSellValueClicked;
			btnSubtract.onClick += onSubtractSellValueClicked;
			btnSell.onClick += onSellClicked;
		}
		
		private void onAllClicked(GameObject go) {
			currentSellCount = Singleton<GoodsView>.Instance.currentGoods.count;
			updateSellCount();
		}
		
		/// <summary>
		/// Adapts the parameterless CloseView to the onClick signature, which passes the clicked
		/// object.
		/// </summary>
		private void CloseView(GameObject go) {
			CloseView();
		}
		
		private void onAddSellValueClicked(GameObject go) {
			// The owned count is read on every click, so changes to the selected stack are picked
			// up.
			ushort availableSellCount = Singleton<GoodsView>.Instance.currentGoods.count;
			currentSellCount++;
			// Clamps the quantity to the owned count. With 5 owned, pressing plus at 5 leaves it
			// at 5.
			currentSellCount = currentSellCount > availableSellCount ? availableSellCount : currentSellCount;
			updateSellCount();
		}
		
		private void onSubtractSellValueClicked(GameObject go) {
			ushort availableSellCount = Singleton<GoodsView>.Instance.currentGoods.count;
			currentSellCount--;
			// Clamps the low end to 1, so pressing minus at 1 goes to 0 and is turned back into 1.
			currentSellCount = currentSellCount <= 0 ? (ushort)1 : currentSellCount;
			updateSellCount();
		}
		
		private void onSellClicked(GameObject go) {
			// Refuses a zero quantity or more than is owned, re-checked against the current stack
			// at send time.
			if (currentSellCount == 0 || currentSellCount > Singleton<GoodsView>.Instance.currentGoods.count) {
				return;
			}
			
			MemoryStream stream = new MemoryStream();
			// The request carries the stack's instance id, not its template id, together with the
			// chosen quantity.
			Module_5.write_5_5(stream, Singleton<GoodsView>.Instance.currentGoods.id, currentSellCount);
			gameNet.send(stream, 5, 5);
			// The waiting view is opened through DelayOpenView before the dialog closes.
			Singleton<WaitingView>.Instance.DelayOpenView(btnSell);
			CloseView();
		}
		
		public void updateSellCount() {
			// This method is public and may run before Init has found the labels. The null check
			// makes it do nothing in that case.
			if (lblSellCount == null) {
				return;
			}
			
			// Shows the quantity over the owned count, for example "3/10".
			lblSellCount.text = String.Format("{0}/{1}", currentSellCount, Singleton<GoodsView>.Instance.currentGoods.count.ToString());
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);
			// The total is the quantity times the template's unit price. Example: 3 at price 20
			// shows 60.
			lblSellTotal.text = (currentSellCount * vo.price).ToString();
		}
		
		protected override void HandleAfterOpenView() {
			base.HandleAfterOpenView();
			
			PCustomDataType.PGoods goods = Singleton<GoodsView>.Instance.currentGoods;
			if (goods != null) {
				// showGoodsDetail resets the quantity to 1 and refreshes the labels itself. The
				// call below also covers the case with no selected goods.
				showGoodsDetail(goods);
			}
			
			updateSellCount();
		}
		
		private void showGoodsDetail(PCustomDataType.PGoods goods) {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
			lblGoodsName.text = vo.name;
            lblGoodsCount.text = LanguageManager.GetWord("GoodsSellView_100") + (String.Format("[03cc04]{0}[-]", goods.count)) + LanguageManager.GetWord("GoodsSellView_200");
			lblPrice.text = vo.price.ToString();
			// The icon gets both the template id and the stack's instance id.
			iconContainer.setGoods((uint)vo.id,Singleton<GoodsView>.Instance.currentGoods.id, true);
			iconContainer.updateGoodsSprite();
			currentSellCount = 1;
			updateSellCount();
		}
		
		
	}
}
