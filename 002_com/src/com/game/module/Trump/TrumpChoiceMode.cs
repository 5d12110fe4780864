/*
 * Holds the rented trump list and resolves ids to PTrump records. It searches three sources in
 * order: owned trumps in TrumpMode, the rent list, and the LingBaoGroupMode group of the given
 * type. getActiveSuits checks each SysTrumpSuit config against an id list, which holds either
 * instance ids or config trumpIds depending on a flag. Changes are announced to listeners through
 * DataUpdate event codes.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
namespace Com.Game.Module.Trump
{
	internal class TrumpChoiceMode : BaseMode<TrumpChoiceMode>
	{
		/// <summary>
		/// Event codes passed to DataUpdate; listeners compare against these values.
		/// </summary>
		public const int updateRentList = 100;

		public const int updateCurActiveTrumps = 101;

		public List<PTrump> rentList
		{
			get;
			private set;
		}

		public TrumpChoiceMode()
		{
			this.rentList = new List<PTrump>();
		}

		/// <summary>
		/// Stores the given list itself, replacing the previous one; passing needCallUpdate false
		/// updates it without notifying listeners.
		/// </summary>
		public void setRentList(List<PTrump> list, bool needCallUpdate = true)
		{
			this.rentList = list;
			if (needCallUpdate)
			{
				base.DataUpdate(updateRentList);
			}
		}

		public PTrump getPTrupFromRentList(uint id)
		{
			for (int i = 0; i < this.rentList.Count; i++)
			{
				PTrump pTrump = this.rentList[i];
				if (pTrump.id == id)
				{
					return this.rentList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// A type-1 suit's contents are read as (title, count) pairs: parsed as [3,2,5,1], it needs
		/// at least two title-3 trumps and one title-5 trump. Any other type lists trumpIds that
		/// must all be present. A suit whose contents parse to nothing stays active, because flag
		/// starts true.
		/// </summary>
		public List<SysTrumpSuit> getActiveSuits(List<uint> idList, bool isTrumpId = false, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
		{
			List<SysTrumpSuit> activeSuits = new List<SysTrumpSuit>();
			Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysTrumpSuit>();
			foreach (SysTrumpSuit sysTrumpSuit in dicByType.Values)
			{
				bool flag = true;
				if (sysTrumpSuit.type == 1)
				{
					int[] arrayStringToInt = StringUtils.GetArrayStringToInt(sysTrumpSuit.contents);
					for (int i = 0; i < arrayStringToInt.Length; i += 2)
					{
						if (!this.checkTrumpListTitleEnough(idList, arrayStringToInt[i], arrayStringToInt[i + 1], isTrumpId, type))
						{
							flag = false;
							break;
						}
					}
				}
				else
				{
					int[] stringToInt = StringUtils.GetStringToInt(sysTrumpSuit.contents);
					for (int j = 0; j < stringToInt.Length; j++)
					{
						if (!this.checkTurmpListContains(idList, (uint)stringToInt[j], isTrumpId, type))
						{
							flag = false;
							break;
						}
					}
				}
				if (flag)
				{
					activeSuits.Add(sysTrumpSuit);
				}
			}
			return activeSuits;
		}

		/// <summary>
		/// With isTrumpId, each id is looked up directly as a config trumpId. Otherwise each id is
		/// resolved to a PTrump, and ids with no record or no config are skipped rather than
		/// failing. A duplicate id is counted each time it appears.
		/// </summary>
		private bool checkTrumpListTitleEnough(List<uint> trumpList, int title, int count, bool isTrumpId, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
		{
			int num = 0;
			for (int i = 0; i < trumpList.Count; i++)
			{
				if (isTrumpId)
				{
					SysTrumpVo sysTrump = BaseDataMgr.instance.GetSysTrump(trumpList[i]);
					if (sysTrump.title == title)
					{
						num++;
					}
				}
				else
				{
					PTrump pTrumpById = this.getPTrumpById(trumpList[i], type);
					if (pTrumpById == null)
					{
						continue;
					}
					SysTrumpVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pTrumpById.trumpId);
					if (dataById == null)
					{
						continue;
					}
					if (dataById.title == title)
					{
						num++;
					}
				}
			}
			return num >= count;
		}

		/// <summary>
		/// A trumpId list is searched directly. An instance-id list resolves each id and matches on
		/// its trumpId, stopping at the first hit.
		/// </summary>
		private bool checkTurmpListContains(List<uint> idList, uint trumpId, bool listIsTrumpId, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
		{
			if (listIsTrumpId)
			{
				return idList.IndexOf(trumpId) != -1;
			}
			for (int i = 0; i < idList.Count; i++)
			{
				PTrump pTrumpById = this.getPTrumpById(idList[i], type);
				if (pTrumpById != null && pTrumpById.trumpId == trumpId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Raises event 4, which is not one of the named constants above.
		/// </summary>
		public void defTrumpSetSuccesd()
		{
			base.DataUpdate(4);
		}

		/// <summary>
		/// An owned trump returns its existing TrumpVo. Rented or group trumps are wrapped in a new
		/// TrumpVo on every call, and the result is null when no source has the id.
		/// </summary>
		public TrumpVo getTrumpVoById(uint id, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
		{
			TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(id);
			if (trumpById == null)
			{
				PTrump pTrump = this.getRentPTrumpById(id);
				if (pTrump == null)
				{
					pTrump = Singleton<LingBaoGroupMode>.Instance.getTheirTrump(type, id);
				}
				if (pTrump != null)
				{
					trumpById = TrumpLogic.CreateTrumpVo(pTrump);
				}
			}
			return trumpById;
		}

		/// <summary>
		/// Uses the same source order as getTrumpVoById but returns the raw PTrump, so an owned id
		/// never reaches the rent list or the group.
		/// </summary>
		public PTrump getPTrumpById(uint id, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
		{
			TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(id);
			if (trumpById != null)
			{
				return trumpById.pTrump;
			}
			PTrump rentPTrumpById = this.getRentPTrumpById(id);
			if (rentPTrumpById != null)
			{
				return rentPTrumpById;
			}
			return Singleton<LingBaoGroupMode>.Instance.getTheirTrump(type, id);
		}

		public PTrump getRentPTrumpById(uint id)
		{
			return this.findPTrumpById(id, this.rentList);
		}

		public PTrump findPTrumpById(uint id, List<PTrump> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				PTrump pTrump = list[i];
				if (pTrump.id == id)
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false when no group of that type has been stored.
		/// </summary>
		public bool checkGrounpListHaveTrump(TRUMP_GROUP_TYPE type, uint id)
		{
			if (Singleton<LingBaoGroupMode>.Instance.groupDic.ContainsKey(type))
			{
				LingBaoGroupVO lingBaoGroupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[type];
				return lingBaoGroupVO.CheckTrumpByID(id);
			}
			return false;
		}

		public Proto.TrumpActiveMsg_38_14 getChoiceData(byte c)
		{
			return null;
		}
	}
}
