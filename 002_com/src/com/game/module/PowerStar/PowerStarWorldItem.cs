/*
 * One star slot on the PowerStar screen, built and positioned by PowerStarView. SetInfo stores the
 * row the slot shows and draws its name, cost icon and amount. A click runs a chain of checks
 * (full bag, a different recommended star on display, no attempts left) that may show a
 * confirmation before StarHit is sent for the stored id, and holding the help button shows a tip
 * for that star.
 */
using Assets.Scripts.com.game.module.Power;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Proto;
using System;
using UnityEngine;

namespace com.game.module.PowerStar
{
	public class PowerStarWorldItem : SimpleView
	{
		private UILabel name;

		private UILabel value;

		private UISprite icon;

		private UISprite bg;

		/// <summary>
		/// Set by SetInfo; until then it is null, which makes the click and tip handlers do
		/// nothing.
		/// </summary>
		private SysPowerStarVo vo;

		private Button btn_help;

		protected override void Init()
		{
			this.name = base.FindInChild<UILabel>("name");
			this.value = base.FindInChild<UILabel>("value");
			this.icon = base.FindInChild<UISprite>("icon");
			this.bg = base.FindInChild<UISprite>("bg");
			this.btn_help = base.FindInChild<Button>("btn_help");
			this.btn_help.onPress = new UIWidgetContainer.BoolDelegate(this.OnTipsPress);
			base.view.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
		}

		public void SetInfo(SysPowerStarVo vo)
		{
			this.vo = vo;
			this.name.text = vo.name;
			// cost must parse to at least two ints. The first picks the currency icon (1 gives
			// icon_ls_1, anything else icon_yb_1) and the second is the amount shown; for example,
			// [1, 50] shows icon_ls_1 and 50.
			int[] stringToInt = StringUtils.GetStringToInt(vo.cost);
			if (stringToInt[0] == 1)
			{
				this.icon.spriteName = "icon_ls_1";
			}
			else
			{
				this.icon.spriteName = "icon_yb_1";
			}
			this.bg.spriteName = "Ball_" + vo.res;
			this.value.text = stringToInt[1].ToString();
		}

		private void OnClick(GameObject go)
		{
			if (this.vo == null)
			{
				return;
			}
			// A bag holding 150 or more items blocks the hit, and confirming jumps to the Power
			// tab of PracticeMainView.
			if (Singleton<PowerStarMode>.Instance.GetBagAllItemCount() >= 150u)
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("PowerStarWorldItem_100"), LanguageManager.GetWord("ConfirmView.Ok"), new ClickCallback(this.OnGoToPower), NGUIText.Alignment.Automatic);
				return;
			}
			PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
			if (info == null)
			{
				return;
			}
			// If the next recommended star is on display but a different star was clicked, ask
			// before hitting. Clicking the recommended star itself, or having no pending
			// recommendation, hits directly.
			if ((int)info.recoIndex < info.recoList.Count)
			{
				ushort value = info.recoList[(int)info.recoIndex];
				if (info.showList.IndexOf(value) != -1 && info.recoList[(int)info.recoIndex] != this.vo.id)
				{
					ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarWorldItem_200"), LanguageManager.GetWord("ConfirmView.Ok"), new ClickCallback(this.SendHit));
					return;
				}
			}
			this.SendHit();
		}

		private void SendHit()
		{
			PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
			// With no free attempts, purchases still available and no goods 100010 in the bag, a
			// purchase is offered instead of a hit, priced as in PowerStarView.OnAddStarMapClick
			// from entry 4201 at index 4 - remBuyTimes. In every other case StarHit is sent.
			if (info.remTimes == 0 && info.remBuyTimes > 0)
			{
				int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010u);
				if (goodsCountInBag == 0)
				{
					int[] stringToInt = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)4201).diam);
					string text = string.Format(LanguageManager.GetWord("PowerStarWorldItem_300"), stringToInt[4 - info.remBuyTimes], info.remBuyTimes);
					ConfirmMgr.Instance.ShowOkCancelAlert(text, LanguageManager.GetWord("ConfirmView.Ok"), new ClickCallback(Singleton<PowerStarControl>.Instance.BuyStarMap), NGUIText.Alignment.Automatic);
					return;
				}
			}
			Singleton<PowerStarControl>.Instance.StarHit(this.vo.id);
		}

		/// <summary>
		/// Opens the Power tab and closes the PowerStar screen.
		/// </summary>
		private void OnGoToPower()
		{
			Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
			Singleton<PowerStarView>.Instance.CloseView();
		}

		/// <summary>
		/// A press shows the tip for this slot's star at the button's position, and release closes
		/// it.
		/// </summary>
		private void OnTipsPress(GameObject go, bool state)
		{
			if (this.vo == null)
			{
				return;
			}
			if (state)
			{
				Singleton<PowerStarTips>.Instance.openViewByStarID((uint)this.vo.id, PopupRule.Auto, go.transform.position.x, go.transform.position.y);
				return;
			}
			Singleton<PowerStarTips>.Instance.CloseView();
		}
	}
}
