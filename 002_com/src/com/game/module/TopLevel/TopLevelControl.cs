/*
 * Sends top-level skill requests to the server and applies the replies to TopLevelMode. Each
 * request writes a module 3 command (52 to 55) into a MemoryStream and sends it. The handlers
 * registered in NetListener read the matching message, update TopLevelMode.skillStateList and
 * MeVo.instance.topSkills, then raise a TopLevelMode event code for the view. Activate, upgrade
 * and reset open WaitingView before sending, and their handlers close it first, so a reply with a
 * nonzero code still clears the wait before the error is shown.
 */
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace com.game.module.TopLevel
{
	public class TopLevelControl : BaseControl<TopLevelControl>
	{
		public TopLevelControl()
		{
		}

		protected override void NetListener()
		{
			AppNet.main.addCMD("820", Fun_3_52);
			AppNet.main.addCMD("821", Fun_3_53);
			AppNet.main.addCMD("822", Fun_3_54);
			AppNet.main.addCMD("823", Fun_3_55);
		}

		public void ReqInfo()
		{
			var ms = new MemoryStream();
			Module_3.write_3_52(ms);
			AppNet.gameNet.send(ms, 3, 52);
		}

		private void Fun_3_52(INetData data)
		{
			RoleTopSkilInfoMsg_3_52 msg = new RoleTopSkilInfoMsg_3_52();
			msg.read(data.GetMemoryStream());
			// The reply carries the full skill list, so the old entries are dropped first and each
			// skill is stored under its id. If an id repeats, the last entry wins.
			TopLevelMode.Instance.skillStateList.Clear();
			foreach (PCustomDataType.PTopSkill pTopSkill in msg.list)
			{
				TopLevelMode.Instance.skillStateList[pTopSkill.skillId] = pTopSkill;
			}
			// topSkills is rebuilt from the active entries before the view is told to refresh.
			TopLevelMode.Instance.UpdateMyTopSkillList();
			TopLevelMode.Instance.DataUpdateWithParam(TopLevelMode.Update_Info, null);
		}



		/// <summary>
		/// 激活技能
		/// </summary>
		public void ActiveSkill(int skillID)
		{
			var ms = new MemoryStream();
			Module_3.write_3_53(ms, (uint)skillID);
			AppNet.gameNet.send(ms, 3, 53);
			WaitingView.Instance.OpenView();
		}

		private void Fun_3_53(INetData data)
		{
			WaitingView.Instance.CloseView();
			RoleActiveTopSkillMsg_3_53 msg = new RoleActiveTopSkillMsg_3_53();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only an entry that is already known is marked active, but topSkills gets the id
			// either way.
			if (TopLevelMode.Instance.skillStateList.ContainsKey(msg.skillId))
			{
				TopLevelMode.Instance.skillStateList[msg.skillId].isActive = true;
			}
            MeVo.instance.topSkills.Add(msg.skillId);
			TopLevelMode.Instance.DataUpdateWithParam(TopLevelMode.Update_Skill_Active, msg.skillId);
		}


		/// <summary>
		/// 技能升级
		/// </summary>
		public void UpgradeSkill(int skillID)
		{
			var ms = new MemoryStream();
			Module_3.write_3_54(ms, (uint)skillID);
			AppNet.gameNet.send(ms, 3, 54);
			WaitingView.Instance.OpenView();
		}

		private void Fun_3_54(INetData data)
		{
			WaitingView.Instance.CloseView();
			RoleUpgradeTopSkillMsg_3_54 msg = new RoleUpgradeTopSkillMsg_3_54();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// An upgrade changes the skill's id, so the same entry is moved to a new key. For
			// skill 10 upgraded to 11, the entry is removed under 10 and stored under 11.
			// msg.skillId must already be a key.
			PCustomDataType.PTopSkill skill = TopLevelMode.Instance.skillStateList[msg.skillId];
			skill.skillId = msg.newSkillId;
			TopLevelMode.Instance.skillStateList.Remove(msg.skillId);
			TopLevelMode.Instance.skillStateList[skill.skillId] = skill;
			TopLevelMode.Instance.UpdateMyTopSkillList();
			// The whole message is passed so the view can find its item by the old id and rebind
			// it to the new one.
			TopLevelMode.Instance.DataUpdateWithParam(TopLevelMode.Update_Skill_Upgrade, msg);
		}


		/// <summary>
		/// 重置、洗点
		/// </summary>
		public void ReqResetPoint(int type)
		{
			var ms = new MemoryStream();
			Module_3.write_3_55(ms, (byte)type);
			AppNet.gameNet.send(ms, 3, 55);
			WaitingView.Instance.OpenView();
		}

		private void Fun_3_55(INetData data)
		{
			WaitingView.Instance.CloseView();
			RoleResetTopPointMsg_3_55 msg = new RoleResetTopPointMsg_3_55();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// A successful reset deactivates every skill but keeps the entries, so the list still
			// shows them as activatable.
			foreach (PCustomDataType.PTopSkill skill in TopLevelMode.Instance.skillStateList.Values)
			{
			    var vo = BaseDataMgr.instance.GetSysSkillBaseVo(skill.skillId);
				skill.isActive = false;
			}
            MeVo.instance.topSkills.Clear();
			TopLevelMode.Instance.DataUpdateWithParam(TopLevelMode.Update_Reset_Point, msg.type);
		}

	}
}
