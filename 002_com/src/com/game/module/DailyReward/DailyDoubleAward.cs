/*
 * Confirmation popup listing reward goods and a diamond price, running one of two caller callbacks
 * by the player's choice. OpenView stores the list, price and callbacks before opening, and
 * HandleAfterOpenView then fills the price label and adds one row per list entry.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.DailyReward
{
    public class DailyDoubleAward : BaseView<DailyDoubleAward>
	{
        public override string url
        {
            get { return "UI/DailyDungeon/DailyDoubleAward.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}
		private UIScrollView itemsScrollview;
		private UIGrid grid;
		private UILabel lab_diam;
		private UILabel lab_content;
		private GameObject itemModel;
		private UILabel lab_title;
		private Button btn_queding;
		private Button btn_quxiao;
		/// <summary>
		/// leftCallBack runs on cancel, rightCallBack on confirm.
		/// </summary>
		private Action leftCallBack;
		private Action rightCallBack;
		List<PKeyValue> list;
		uint diamVal;
		
        protected override void Init()
        {
			itemsScrollview = this.FindInChild<UIScrollView>("panel");
			grid = this.FindInChild<UIGrid>("panel/Grid");

			// Hidden template row; addOneGoods clones it into the grid.
			itemModel = this.FindChild("panel/Grid/0");
			itemModel.SetActive(false);

			
			lab_diam = this.FindInChild<UILabel>("lab_diam");
			btn_queding = this.FindInChild<Button>("btn_queding");
			btn_queding.onClick = OKHandler;
			btn_quxiao = this.FindInChild<Button>("btn_quxiao");
			btn_quxiao.onClick = CancelHandler;
		
        }

        protected override void HandleAfterOpenView()
        {
			lab_diam.text = diamVal.ToString();
			// list is set only by the OpenView overload, which must be used to open this view.
			foreach (var item in list)
			{
				addOneGoods(item.key,item.val);

			}
			itemsScrollview.ResetPosition();
		}

        public void OpenView(List<PKeyValue> list,uint diam,Action rightCallBack = null, Action leftCallBack = null)
        {
			this.rightCallBack = rightCallBack;
			this.leftCallBack = leftCallBack;
			this.list = list;
			this.diamVal = diam;
			base.OpenView();
        }
		/// <summary>
		/// Builds an ItemContainer on a fresh clone; the name is colored by equipment or item color
		/// and stays empty when neither is found.
		/// </summary>
		public void addOneGoods(uint goodsId, uint count)
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject, itemModel);
			ItemContainer container = obj.AddComponent<ItemContainer>();
			container.initContainer();
			container.setTipsActive(false);
			container.setGoods(goodsId, count, true);
			container.setItemCount(count, true, false);
			container.updateGoodsSprite();
			string nameStr = string.Empty;
			if (container.IsEquip && container.EquipVo != null)
			{
				nameStr = ColorUtils.GetEquipColor(container.EquipVo.color, container.EquipVo.name);
			}
			else if (container.ItemVo != null)
			{
				nameStr = ColorUtils.GetEquipColor(container.ItemVo.color, container.ItemVo.name);
			}
			NGUITools.FindInChild<UILabel>(obj, "item_name_1").text = nameStr;
			obj.SetActive(true);
		}

		/// <summary>
		/// Without enough diamonds a message is shown, the view stays open and no callback runs;
		/// otherwise the view closes first and then the confirm callback runs.
		/// </summary>
		void OKHandler(GameObject go)
		{
			if (MeVo.instance.diamond < diamVal)
			{
				MessageManager.Show(LanguageManager.GetWord("CommonTips.DiamondNotEnough"), MessageManager.ShowType.NORMAL);
				return;
			}
			else {
				CloseView();
			}
			if (rightCallBack != null)
				rightCallBack();
		}

		void CancelHandler(GameObject go)
		{
			// Closes first, then runs the cancel callback if one was given.
			CloseView();
			if (leftCallBack != null)
				leftCallBack();
		}

    }
}
