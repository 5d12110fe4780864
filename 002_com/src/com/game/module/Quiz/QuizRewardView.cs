/*
 * Shows the end-of-quiz reward popup. OpenView(msg) stores the result message before opening,
 * HandleAfterOpenView shows the gold as a stack of goods 900002 and the number of correct answers
 * out of 30 with a percentage, and tapping the mask leaves the copy and closes the view.
 */
using com.game.module.test;
using Com.Game.Module.Copy;
using Proto;
using UnityEngine;
namespace com.game.module.Quiz
{
	public class QuizRewardView : BaseView<QuizRewardView>
	{
		private QuizQuizResultMsg_46_3 rewardMsg;
		private UILabel labTime;
		private UILabel labItemName;
		private ItemContainer item;
		public override string url
		{
			get
			{
				return "UI/Quiz/QuizRewardView.assetbundle";
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public override void Destroy()
		{
			base.Destroy();
			// Drops widget references after the base destroy, since isDestroy makes the view
			// rebuild them in Init on the next open.
			this.item = null;
			this.labItemName = null;
			this.labTime = null;
		}
		protected override void Init()
		{
			Button btn = this.FindInChild<Button>("mask");
			btn.onClick = delegate(GameObject obj)
			{
				// Leaving the copy comes first, so dismissing the reward also ends the quiz scene.
				Singleton<CopyMode>.Instance.ApplyQuitCopy();
				this.CloseView();
			};
			this.item = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("window/body/Award/item")).initContainer();
			this.labItemName = this.FindInChild<UILabel>("window/body/Award/itemName");
			this.labTime = this.FindInChild<UILabel>("window/body/RemainTime/Value");
		}
		protected override void HandleAfterOpenView()
		{
			// The same goods id supplies the icon, the count display and the name lookup.
			uint num = 900002u;
			this.item.setGoods(num, 0u, true);
			this.item.setItemCount(this.rewardMsg.gold, true, false);
			this.item.updateGoodsSprite();
			this.labItemName.text = com.game.manager.BaseDataMgr.instance.getGoodsVo(num).name;
			// Correct answers out of 30 with a percentage, e.g. 30 correct shows "30/30 (100%)".
			this.labTime.text = string.Concat(new object[]
			{
				this.rewardMsg.bingoNum,
				"/30 (",
				this.rewardMsg.bingoNum * 100 / 30,
				"%)"
			});
		}
		public void OpenView(QuizQuizResultMsg_46_3 msg)
		{
			this.rewardMsg = msg;
			this.OpenView();
		}
	}
}
