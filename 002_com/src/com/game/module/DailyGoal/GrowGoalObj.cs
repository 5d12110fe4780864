/*
 * Wraps one grow-goal row, binding the labels and buttons of a row object and filling them from a
 * server PGrowTask plus the SysGrowTaskVo table entry with the same id. The join button requests
 * the reward through DailyGoalMode, and the go button closes DailyGoalView and opens another UI.
 * Reward strings are read either as one id,count pair or as a list of vip-threshold triples, by
 * SetRewardLab for the label and by getReward for the popup.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;
namespace com.game.module.DailyGoal
{
	public class GrowGoalObj
	{
		public GameObject item;
		public Button join;
		public Button btnGo;
		private UILabel numLabel;
		private UILabel noLabel;
		private UILabel labName;
		private UILabel labLastDay;
		private UILabel labInfo;
		public float startTime;
		public float endTime;
		private UISprite icon;
		/// <summary>
		/// Set only by Update, so the button handlers need Update to have run first.
		/// </summary>
		public SysGrowTaskVo growGoal
		{
			get;
			private set;
		}
		public GrowGoalObj(GameObject item)
		{
			this.item = item;
			this.labName = NGUITools.FindInChild<UILabel>(item, "name");
			this.labLastDay = NGUITools.FindInChild<UILabel>(item, "lastDay");
			this.labInfo = NGUITools.FindInChild<UILabel>(item, "info");
			this.join = NGUITools.FindInChild<Button>(item, "btn_join");
			this.join.onClick = delegate(GameObject obj)
			{
				// Shows the waiting view for this button, then requests the reward for this row's
				// task id.
				Singleton<WaitingView>.Instance.DelayOpenView(this.join);
				Singleton<DailyGoalMode>.Instance.GetGrowReward((uint)this.growGoal.id);
			};
			this.join.SetActive(false);
			this.btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
			this.btnGo.onClick = delegate(GameObject obj)
			{
				Singleton<DailyGoalView>.Instance.CloseView();
				object obj2 = null;
				// For task types 14, 15 and 16, the second integer of the condition string is
				// passed as an argument to the opened UI.
				if (this.growGoal.type == 14 || this.growGoal.type == 15 || this.growGoal.type == 16)
				{
					obj2 = StringUtils.GetStringToInt(this.growGoal.condition)[1];
				}
				UIGuideConst.openByUIGuideID(this.growGoal.jump_ui, obj2);
			};
			this.btnGo.SetActive(false);
			this.numLabel = NGUITools.FindInChild<UILabel>(item, "numlabel");
			this.noLabel = NGUITools.FindInChild<UILabel>(item, "noLabel");
			NGUITools.SetActive(this.numLabel, false);
			NGUITools.SetActive(this.numLabel, true);
			NGUITools.SetActive(this.noLabel, false);
			this.icon = NGUITools.FindInChild<UISprite>(item, "item/icon");
			this.icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
		}
		/// <summary>
		/// A reward string of 2 characters or fewer leaves the label unchanged. Under 20 characters
		/// its first two integers are id and count; otherwise it is read as triples of threshold,
		/// id and count, taking the first whose threshold is at least the player's vip. With
		/// triples 3,A,5,6,B,10 and vip 4 it shows B x10.
		/// </summary>
		private void SetRewardLab(GameObject item)
		{
			UILabel component = NGUITools.FindInChild<UILabel>(item, "reward");
			if (this.growGoal.reward.Length <= 2)
			{
				return;
			}
			if (this.growGoal.reward.Length < 20)
			{
				int[] arrayStringToInt = StringUtils.GetArrayStringToInt(this.growGoal.reward);
				uint num = (uint)arrayStringToInt[0];
				string name;
				if (GoodsConst.IsEquip(num))
				{
					name = BaseDataMgr.instance.getEquipVo(num).name;
				}
				else
				{
					name = BaseDataMgr.instance.getGoodsVo(num).name;
				}
				component.text = LanguageManager.GetWord("GrowGoalObj_100") + name + " X " + arrayStringToInt[1];
			}
			else
			{
				int[] arrayStringToInt = StringUtils.GetArrayStringToInt(this.growGoal.reward);
				for (int i = 0; i < arrayStringToInt.Length; i += 3)
				{
					if (MeVo.instance.vip <= arrayStringToInt[i])
					{
						uint num = (uint)arrayStringToInt[i + 1];
						string name;
						if (GoodsConst.IsEquip(num))
						{
							name = BaseDataMgr.instance.getEquipVo(num).name;
						}
						else
						{
							name = BaseDataMgr.instance.getGoodsVo(num).name;
						}
						component.text = LanguageManager.GetWord("GrowGoalObj_200") + name + " X " + arrayStringToInt[i + 2];
						break;
					}
				}
			}
		}
		/// <summary>
		/// Parses the reward the same way as SetRewardLab; returns 0 and 0 when no triple matches.
		/// </summary>
		public void getReward(uint id, out uint itemId, out uint itemNum)
		{
			SysGrowTaskVo dataById = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>((ulong)id);
			int[] arrayStringToInt = StringUtils.GetArrayStringToInt(dataById.reward);
			if (dataById.reward.Length < 20)
			{
				itemId = (uint)arrayStringToInt[0];
				itemNum = (uint)arrayStringToInt[1];
				return;
			}
			int[] arrayStringToInt2 = StringUtils.GetArrayStringToInt(dataById.reward);
			for (int i = 0; i < arrayStringToInt2.Length; i += 3)
			{
				if (MeVo.instance.vip <= arrayStringToInt2[i])
				{
					itemId = (uint)arrayStringToInt2[i + 1];
					itemNum = (uint)arrayStringToInt2[i + 2];
					return;
				}
			}
			itemId = 0u;
			itemNum = 0u;
		}
		public void SetActive(bool isActive)
		{
			this.item.SetActive(isActive);
		}
		/// <summary>
		/// State 0 means in progress, 1 means claimable; any other state hides the row.
		/// </summary>
		public void Update(PGrowTask pdg)
		{
			this.growGoal = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>((ulong)pdg.id);
			this.labInfo.text = this.growGoal.dec;
			this.labName.text = this.growGoal.name;
			NGUITools.SetActive(this.labLastDay, false);
			if (pdg.state == 0)
			{
				this.join.SetActive(false);
				this.btnGo.SetActive(this.growGoal.jump_ui > 0);
				if (pdg.sum > 0u)
				{
					NGUITools.SetActive(this.noLabel, false);
					NGUITools.SetActive(this.numLabel, true);
					this.numLabel.text = pdg.n + "/" + pdg.sum;
				}
				else
				{
					NGUITools.SetActive(this.noLabel, true);
					NGUITools.SetActive(this.numLabel, false);
				}
				// An in-progress row is named "200000" plus the task id, a claimable one "100000"
				// plus the id.
				this.item.name = "200000" + this.growGoal.id.ToString();
			}
			else if (pdg.state == 1)
			{
				this.item.SetActive(true);
				NGUITools.SetActive(this.numLabel, false);
				NGUITools.SetActive(this.noLabel, false);
				this.btnGo.SetActive(false);
				this.join.SetActive(true);
				this.item.name = "100000" + this.growGoal.id.ToString();
			}
			else
			{
				this.item.SetActive(false);
			}
			this.SetRewardLab(this.item);
			this.icon.spriteName = this.growGoal.icon.ToString();
		}
	}
}
