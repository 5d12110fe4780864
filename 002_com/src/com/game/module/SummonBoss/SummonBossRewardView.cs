/*
 * Shows the reward popup for one summon boss round using the message handed to OpenView, with an
 * item slot and name per reward and the player's damage.
 */
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
	public class SummonBossRewardView : BaseView<SummonBossRewardView>
	{
		private SummonBossRoundRewardMsg_47_3 rewardMsg;
		private UILabel labDamage;
		private UILabel labItemName;
        public override string url
        {
			get { return "UI/SummonBoss/SummonBossRewardView.assetbundle"; }
        }

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override void Destroy()
		{
			base.Destroy();
			// Drops the label references after the base teardown.
			labItemName = null;
			labDamage = null;
		}

		protected override void Init()
		{
			this.FindInChild<Button>("mask").onClick = delegate(GameObject go)
			{
				CloseView();
			};
			labDamage = this.FindInChild<UILabel>("window/body/Damage/Value");
		}

		protected override void HandleAfterOpenView()
		{
			if (rewardMsg.reward.Count > 0)
			{
				for (int i = 0; i < rewardMsg.reward.Count; i++)
				{
					// Reward i is drawn into child Award<i>, so the layout needs one Award child
					// for each possible reward. With two or fewer rewards, each slot is moved 65
					// units to the right on x.
					FindChild("window/body/Award" + i).SetActive(true);
					if (rewardMsg.reward.Count <= 2)
					{
						Vector3 pos = FindChild("window/body/Award" + i).transform.localPosition;
						pos.x += 65;
						FindChild("window/body/Award" + i).transform.localPosition = pos;
					}
					// Adds an ItemContainer when the slot lacks one, then shows the reward's item
					// id and count.
					ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award" + i + "/item")).initContainer();
					ItemManager.Instance.InitItem(item, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
					item.setGoods(rewardMsg.reward[i].key, 0, true);
					item.setItemCount(rewardMsg.reward[i].val, true, false);
					item.updateGoodsSprite();
					this.FindInChild<UILabel>("window/body/Award" + i + "/itemName").text = BaseDataMgr.instance.getGoodsVo(rewardMsg.reward[i].key).name;
				}
			}
			labDamage.text = rewardMsg.myDamge.ToString();
		}
		
		public void OpenView(SummonBossRoundRewardMsg_47_3 msg)
		{
			// The message must be stored before the view opens, because HandleAfterOpenView reads
			// it.
			rewardMsg = msg;
			OpenView();
		}
	}
}
