/*
 * Registers handlers for formation-related server messages and sends formation requests. An
 * incoming formation list rebuilds the per-group companion lists in LingBaoGroupMode and the
 * player's active companions in MeVo. A group-switch reply then reloads MeVo from those stored
 * lists, so the list message must have filled PetGroup before a switch reply is handled. Other
 * replies update slot open state, formation data or live companion health. A nonzero error code
 * stops a reply before any state changes.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupControl : BaseControl<LingBaoGroupControl>
	{
		public LingBaoGroupControl()
		{
		}

		/// <summary>
		/// The config is initialised before any handler is registered, so it is in place when the
		/// first message arrives.
		/// </summary>
		protected override void NetListener()
		{
			Singleton<LingBaoGroupMode>.Instance.initConfig();
			//阵形列表
			AppNet.main.addCMD("9742", Func_38_14);
			//阵形开启
			AppNet.main.addCMD("9751", Func_38_23);
			AppNet.main.addCMD("9741", Fun_38_13);
			AppNet.main.addCMD("9752", Func_38_24);
			AppNet.main.addCMD("9746", Func_38_18);
		}

		private void Func_38_18(INetData data)
		{
			TrumpPetHpChangeMsg_38_18 trumpPetHpChangeMsg_38_ = new TrumpPetHpChangeMsg_38_18();
			trumpPetHpChangeMsg_38_.read(data.GetMemoryStream());
			// Health updates are dropped for a player not currently on the map and for pets
			// without a display.
			PlayerDisplay player = AppMap.Instance.GetPlayer(trumpPetHpChangeMsg_38_.rid.ToString());
			if (player != null)
			{
				foreach (PPetHp current in trumpPetHpChangeMsg_38_.petList)
				{
					PetDisplay petDisplay = player.GetPetDisplay(current.id);
					if (petDisplay != null)
					{
						petDisplay.GetMeVoByType<TrumpVo>().Hp = current.hpFull;
						petDisplay.GetMeVoByType<TrumpVo>().CurHp = current.hp;
					}
				}
			}
		}

		private void Fun_38_13(INetData data)
		{
			TrumpBattleListMsg_38_13 trumpBattleListMsg_38_ = new TrumpBattleListMsg_38_13();
			trumpBattleListMsg_38_.read(data.GetMemoryStream());
			// The active group is recorded first, then MeVo's companion list is rebuilt from
			// scratch for it.
			Singleton<LingBaoGroupMode>.Instance.nowPetGroup = trumpBattleListMsg_38_.nowGroup;
			MeVo.instance.ClearLingBaoList();

			SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)trumpBattleListMsg_38_.mapId);
			// Map type 1 loads every received companion straight onto the player and leaves
			// PetGroup empty. Any other map type sorts the companions into per-group lists.
			int mapType = map.type;
			List<List<TrumpVo>> petGroup = Singleton<LingBaoGroupMode>.Instance.PetGroup;
			petGroup.Clear();
			if (mapType == 1)
			{
				TrumpLogic.AddPlayerVOTrumpList(MeVo.instance, trumpBattleListMsg_38_.list);

				// Pets are reset only once the player's display and controller exist.
				if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
				{
					AppMap.Instance.me.ResetAllPet(null);
				}
			}
			else
			{
				foreach (PTrumpSetInfo current in trumpBattleListMsg_38_.list)
				{
					// Groups are 1-based, so the list is grown until index group - 1 exists. For
					// example, with 1 list and group 3, i starts at 2 and the loop adds 2 lists,
					// giving 3.
					if (current.group > petGroup.Count)
					{
						for (int i = current.group - petGroup.Count; --i > -1;)
						{
							petGroup.Add(new List<TrumpVo>());
						}
					}
					TrumpVo data2 = TrumpLogic.CreateTrumpVOByPTrumpSetInfo(current);
					// Only members of the active group become the player's current companions.
					// Every member is still kept in its group list for later switches.
					if (current.group == trumpBattleListMsg_38_.nowGroup && data2 != null)
					{
						MeVo.instance.AddLingBaoVO(data2);
					}
					petGroup[(int)(current.group - 1)].Add(data2);
				}
			}
			Singleton<SkillMode>.Instance.DataUpdate(3);
		}

		public void SendChangeFightPetGroup(int group)
		{
			MemoryStream stream = new MemoryStream();
			// The group number is sent as a single byte.
			Module_38.write_38_24(stream, (byte)group);
			AppNet.gameNet.send(stream, 38, 24);
		}
		public void Func_38_24(INetData data)
		{
			TrumpUseGroupMsg_38_24 trumpUseGroupMsg_38_ = new TrumpUseGroupMsg_38_24();
			trumpUseGroupMsg_38_.read(data.GetMemoryStream());
			// A nonzero code shows the error and leaves the active group and companions untouched.
			if (trumpUseGroupMsg_38_.code != 0)
			{
				ErrorCodeManager.ShowError((ushort)trumpUseGroupMsg_38_.code);
				return;
			}
			Singleton<LingBaoGroupMode>.Instance.nowPetGroup = (int)trumpUseGroupMsg_38_.group;
			MeVo.instance.ClearLingBaoList();
			// Reads the lists stored by the formation-list handler. Groups are 1-based, so group 2
			// reads PetGroup[1].
			List<TrumpVo> list = Singleton<LingBaoGroupMode>.Instance.PetGroup[(int)(trumpUseGroupMsg_38_.group - 1u)];
			SysMapVo map= BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
			foreach (TrumpVo current in list)
			{
				if (current == null)
				{
					continue;
				}
				// On maps whose pet_revive is positive, fallen companions return at full health
				// when their group is switched in.
				if (map.pet_revive>0&&current.CurHp <= 0u)
				{
					current.CurHp = current.Hp;
				}
				MeVo.instance.AddLingBaoVO(current);
			}

			// Pets are rebuilt and listeners notified only after MeVo holds the new group.
			AppMap.Instance.me.ResetAllPet(null);
			Singleton<LingBaoGroupMode>.Instance.DataUpdate(9001);
			Singleton<SkillMode>.Instance.DataUpdate(3);
		}

		//申请
		public void SendRequest38_14(TRUMP_GROUP_TYPE type)
		{
			// A NULL type sends nothing.
			if (type == TRUMP_GROUP_TYPE.NULL)
			{
				return;
			}
			MemoryStream stream = new MemoryStream();
			Module_38.write_38_14(stream, (byte)type);
			AppNet.gameNet.send(stream, 38, 14);
		}

		private void Func_38_14(INetData data)
		{
			TrumpActiveMsg_38_14 msg = new TrumpActiveMsg_38_14();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError((ushort)msg.code);
				return;
			}

			// A successful reply is handed whole to the model.
			Singleton<LingBaoGroupMode>.Instance.setGroupData(msg);
		}

		//保存阵形
		public void SaveGroup(TRUMP_GROUP_TYPE type)
		{
			MemoryStream stream = new MemoryStream();
			// Sends the type byte followed by the list the model builds for that type.
			Module_38.write_38_20(stream, (byte)type, Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(type));
			AppNet.gameNet.send(stream, 38, 20);
		}

		private void Func_38_23(INetData data)
		{
			TrumpArrayOpenIdMsg_38_23 msg = new TrumpArrayOpenIdMsg_38_23();
			msg.read(data.GetMemoryStream());
			// The message's group and set go straight to the model's open-state update.
			Singleton<LingBaoGroupMode>.Instance.SetGroupOpenState(msg.group, msg.set);
		}
	}
}
