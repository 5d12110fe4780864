/*
 * Caches summon-boss data that arrives as protocol messages and turns it into state the UI can
 * read. Boss info and summon logs are stored per boss type, and damage ranks and rank tracks per
 * boss sequence id. Each Update method replaces or merges its cache entry and then calls
 * DataUpdate with one of the UPDATE_ codes, so views subscribed to dataUpdated can read the data
 * again through the Get methods. Boss info updates also recompute two reminder flags and push them
 * to ExperienceMode. Reward lookups read a config row by sequence id and pick the entries that
 * match the player's job.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.Experience;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.SummonBoss
{
	public class SummonBossMode : BaseMode<SummonBossMode>
	{
		public const byte BossTypeWeapon 	= 1;	//类型：神兵
		public const byte BossTypeFashion 	= 2;	//类型：神装
		
		/// <summary>
		/// These are the values of PSummonBoss.bossState; UpdateTips treats only NotSummon and
		/// Alive as bosses that can still be entered.
		/// </summary>
		public const byte BossStateNotSummon 	= 1;
		public const byte BossStateAlive 		= 2;
		public const byte BossStateKilled		= 3;
		public const byte BossStateFlee 		= 4;

		/// <summary>
		/// These codes go to DataUpdate, and listeners compare the int they receive against these
		/// fields.
		/// </summary>
		public readonly int UPDATE_WEAPON_BOSS_INFO	= 1; //神兵BOSS信息
		public readonly int UPDATE_FASHION_BOSS_INFO= 2; //神装BOSS信息
		public readonly int UPDATE_SUMMON_BOSS		= 3; //召唤BOSS
		public readonly int UPDATE_AUCTION_BOSS		= 4; //竞价BOSS
		public readonly int UPDATE_BOSS_RANK		= 5; //BOSS输出排名
		public readonly int UPDATE_BOSS_SUMMON_LOG	= 6; //召唤日志
		
		/// <summary>
		/// Keyed by boss type (BossTypeWeapon or BossTypeFashion); the bosses inside one list are
		/// told apart by seqId.
		/// </summary>
		private Dictionary<byte, List<PSummonBoss>> bossInfos = new Dictionary<byte, List<PSummonBoss>>();
		private Dictionary<uint, List<PSummonBossRank>> bossRanks = new Dictionary<uint, List<PSummonBossRank>>();	//Boss排名数据
		private Dictionary<uint, List<PSummonBossTrack>> bossTracks = new Dictionary<uint, List<PSummonBossTrack>>();//Boss排名贡献数据
		/// <summary>
		/// Formatted log lines per boss type, built by MakeSummonLog and replaced whole on each log
		/// message.
		/// </summary>
		private Dictionary<byte, List<string>> bossSummonLogs = new Dictionary<byte, List<string>>();
		public uint CurPrice = 0;	//当前竞拍价格

		private bool _showTipsWeapon = false;
		private bool _showTipsFashion = false;
		private float trackCd;
		
		public bool ShowTipsWeapon
		{
			// Reads true only when the last UpdateTips found an enterable weapon boss and
			// open-level id 56 passes; the level check runs again on every read.
			get { return _showTipsWeapon && OpenLevelLimitManager.CheckOpenState(56, false); }
		}

		public bool ShowTipsFashion
		{
			get { return _showTipsFashion && OpenLevelLimitManager.CheckOpenState(57, false); }
		}

		/// <summary>
		/// This and the Get methods below return the cached list itself, or null when nothing has
		/// been received for the key, so callers must handle null.
		/// </summary>
		public List<PSummonBoss> GetSummonBoss(byte type)
		{
			if (bossInfos.ContainsKey(type))
				return bossInfos[type];
			return null;
		}

		public List<PSummonBossRank> GetBossRank(uint seqId)
		{
			if (bossRanks.ContainsKey(seqId))
				return bossRanks[seqId];
			return null;
		}

		public List<PSummonBossTrack> GetBossTrack(uint seqId)
		{
			if (bossTracks.ContainsKey(seqId))
				return bossTracks[seqId];
			return null;
		}

		public List<string> GetBossLog(byte type)
		{
			if (bossSummonLogs.ContainsKey(type))
				return bossSummonLogs[type];
			return null;
		}

		/// <summary>
		/// When bOverride is true, newList replaces the cached list; when it is false, newList is
		/// merged into it by seqId. A type seen for the first time stores newList as given,
		/// whatever bOverride is.
		/// </summary>
		public void UpdateBossInfo(byte type, List<PSummonBoss> newList, bool bOverride)
		{
			if (bossInfos.ContainsKey(type))
			{
				if (bOverride)	//覆盖数据
				{
					bossInfos[type] = newList;
				}
				else	//更新数据
				{
					// Each incoming boss replaces the cached entry with the same seqId or is
					// appended. Cached [1001,1002] merged with incoming [1002,1003] gives [1001,
					// new 1002, 1003]. Two incoming items sharing a seqId end as the later one,
					// because the first is appended before the second is checked.
					foreach (var newItem in newList)
					{
						bool bNew = true;
						for (int i = 0; i < bossInfos[type].Count; i++)
						{
							if (bossInfos[type][i].seqId == newItem.seqId)
							{
								bossInfos[type][i] = newItem;
								bNew = false;
								break;
							}
						}
						if (bNew)
							bossInfos[type].Add(newItem);
					}
				}
				
			}
			else
			{
				bossInfos.Add(type, newList);
			}
			// The flags are recomputed before listeners are notified, so views see the current
			// tips.
			UpdateTips();
			// Any type other than BossTypeWeapon raises the fashion code.
			if (type == BossTypeWeapon)
				DataUpdate(UPDATE_WEAPON_BOSS_INFO);
			else
				DataUpdate(UPDATE_FASHION_BOSS_INFO);
		}
		
		//检测Boss界面提醒状态
		private void UpdateTips()
		{
			//神兵
			_showTipsWeapon = false;
			// A flag turns true when at least one boss of its type is not summoned or still alive
			// and has restEnterTimes above zero. It stays false when that type has no cached list.
			if (bossInfos.ContainsKey(BossTypeWeapon))
			{
				for (int i = 0; i < bossInfos[BossTypeWeapon].Count; i++)
				{
					if (bossInfos[BossTypeWeapon][i].bossState == BossStateNotSummon
						|| bossInfos[BossTypeWeapon][i].bossState == BossStateAlive)
					{
						if (bossInfos[BossTypeWeapon][i].restEnterTimes > 0)
						{
							_showTipsWeapon = true;
							break;
						}
					}
				}
			}
			//神装
			_showTipsFashion = false;
			if (bossInfos.ContainsKey(BossTypeFashion))
			{
				for (int i = 0; i < bossInfos[BossTypeFashion].Count; i++)
				{
					if (bossInfos[BossTypeFashion][i].bossState == BossStateNotSummon
						|| bossInfos[BossTypeFashion][i].bossState == BossStateAlive)
					{
						if (bossInfos[BossTypeFashion][i].restEnterTimes > 0)
						{
							_showTipsFashion = true;
							break;
						}
					}
				}
			}
			
			// Sends both gated flags to ExperienceMode, each paired with the id used in its own
			// open-level check.
			ExperienceMode.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(56, ShowTipsWeapon));
			ExperienceMode.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(57, ShowTipsFashion));
		}
		
		//更新召唤boss信息
		public void UpdateSummonBoss(uint seqId)
		{
			SysSummonBossVo vo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(seqId);
			// Only notifies listeners; no cache is changed.
			DataUpdate(UPDATE_SUMMON_BOSS);
		}

		//更新竞价boss信息
		public void UpdateAuctionBoss(uint seqId, uint price)
		{
			// Only notifies listeners; seqId and price are not stored, and CurPrice is left
			// unchanged.
			DataUpdate(UPDATE_AUCTION_BOSS);
		}

		//更新Boss输出排名
		public void UpdateBossRank(SummonBossRankMsg_47_5 message)
		{
			// The message's rankList replaces any earlier list for this seqId.
			if (bossRanks.ContainsKey(message.seqId))
			{
				bossRanks[message.seqId] = message.rankList;
			}
			else
			{
				bossRanks.Add(message.seqId, message.rankList);
			}
			DataUpdate(UPDATE_BOSS_RANK);
		}

		//更新Boss输出排名动态
		public void UpdateBossTrack(SummonBossTrackMsg_47_8 message)
		{
			// The incoming list is sorted in place before it is cached.
			message.trackList.Sort(SortTrack);
			if (bossTracks.ContainsKey(message.seqId))
			{
				bossTracks[message.seqId] = message.trackList;
			}
			else
			{
				bossTracks.Add(message.seqId, message.trackList);
			}
			// Track updates reuse UPDATE_BOSS_RANK, which is the code SummonBossRankView listens
			// for before it redraws.
			DataUpdate(UPDATE_BOSS_RANK);
		}

		/// <summary>
		/// Orders tracks by bHour ascending and nothing else. Entries with the same hour compare
		/// equal, and List.Sort does not keep their incoming order.
		/// </summary>
		private int SortTrack(PSummonBossTrack left, PSummonBossTrack right)
		{
			if (left.bHour < right.bHour)	{return -1;}
			if (left.bHour > right.bHour)	{return 1;}
			return 0;
		}

		//更新召唤日志
		public void UpdateSummonLogs(SummonBossLogMsg_47_6 message)
		{
			if (bossSummonLogs.ContainsKey(message.type))
			{
				bossSummonLogs[message.type] = MakeSummonLog(message.list);
			}
			else
			{
				bossSummonLogs.Add(message.type, MakeSummonLog(message.list));
			}

			DataUpdate(UPDATE_BOSS_SUMMON_LOG);
		}

		/// <summary>
		/// Each PSummonLog yields up to two lines, one when reward is non-empty and one when
		/// firstReward is non-empty; an entry with neither adds nothing. Only the first key/value
		/// pair of each list is shown, with the item name looked up by key.
		/// </summary>
		private List<string> MakeSummonLog(List<PSummonLog> list)
		{
			List<string> newList = new List<string>();
			for (int i = 0; i < list.Count; i++)
			{
				string log = string.Empty;
				SysSummonBossVo summonBossVo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(list[i].seqId);
				// The monster id comes from the boss config row, and the monster's name appears in
				// both lines.
				SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)summonBossVo.monster);
				if (list[i].reward.Count > 0)
				{
					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].reward[0].key);
					// Hour and minute are padded to two digits, so 9 and 5 show as 09:05.
					log += ColorUtils.GetColorText("[03cc04]", list[i].name) + LanguageManager.GetWord("SummonBossMode_500") + ColorUtils.GetColorText("[03cc04]", PaddingZero((list[i].hour).ToString(), 2) + ":" + PaddingZero((list[i].min).ToString(), 2)) + LanguageManager.GetWord("SummonBossMode_600") + ColorUtils.GetColorText("[db0d0d]", monsterVO.name) + LanguageManager.GetWord("SummonBossMode_700") + ColorUtils.GetColorText("[03cc04]", list[i].reward[0].val.ToString()) + LanguageManager.GetWord("SummonBossMode_800") + ColorUtils.GetColorText("[ff7616]", itemVo.name);
					newList.Add(log);
				}
				if (list[i].firstReward.Count > 0)
				{
					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].firstReward[0].key);
					log = LanguageManager.GetWord("SummonBossMode_1300") + ColorUtils.GetColorText("[03cc04]", LanguageManager.GetWord("SummonBossMode_1400")) + ColorUtils.GetColorText("[db0d0d]", monsterVO.name) + ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("SummonBossMode_1500")) + "：" + ColorUtils.GetColorText("[03cc04]", list[i].firstReward[0].val.ToString()) + LanguageManager.GetWord("SummonBossMode_1600") + ColorUtils.GetColorText("[ff7616]", itemVo.name);
					newList.Add(log);
				}
			}
			return newList;
		}

		//获取面板奖励
		public void GetBossReward(uint seqId, bool isFirst, out int itemId, out int itemNum)
		{
			itemId = 0;
			itemNum = 0;
			SysSummonBossVo vo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(seqId);
			int[] rewards;
			if (isFirst)
			{
				rewards = StringUtils.GetArrayStringToInt(vo.first_reward);
			}
			else
			{
				rewards = StringUtils.GetArrayStringToInt(vo.summon_reward);
			}
			if (rewards.Length > (MeVo.instance.job - 1) * 2)
				itemId = rewards[(MeVo.instance.job - 1) * 2];
			if (rewards.Length > (MeVo.instance.job - 1) * 2 + 1)
				itemNum = rewards[(MeVo.instance.job - 1) * 2 + 1];
		}

		//获取掉落碎片
		public int GetDropReward(uint seqId)
		{
			SysSummonBossVo vo = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(seqId);
			int[] rewards = StringUtils.GetArrayStringToInt(vo.drop_debris);
			// drop_debris holds one value per job, so job 3 reads index 2; a shorter list returns
			// 0.
			if (rewards.Length > MeVo.instance.job - 1)
				return rewards[MeVo.instance.job - 1];
			return 0;
		}
		
		//请求召唤信息
		public void RequestSummonBossInfo(byte type)
		{
 
		}

		//请求召唤
		public void DoSummonBoss(uint seqId)
		{

		}

		//请求竞拍
		public void DoAuctionBoss(uint seqId, uint price)
		{ 

		}

		//请求排名数据
		public void RequestBossTrack(uint seqId)
		{
 
		}

		//请求召唤日志
		public void RequestSummonLog(byte type)
		{
 
		}

		/// <summary>
		/// Fills the rank cache for seqId 1001 with ten identical rows for the local player and
		/// replaces any earlier list. No listeners are notified.
		/// </summary>
		public void TestRank()
		{
			List<PSummonBossRank> list = new List<PSummonBossRank>();
			for (int i = 0; i < 10; i++)
			{
				PSummonBossRank rank = new PSummonBossRank();
				rank.roleId = MeVo.instance.Id;
				rank.name = MeVo.instance.Name;
				rank.rank = 1;
				rank.job = 1;
				rank.damage = 100;
				rank.level = 50;
				list.Add(rank);
			}
			if (bossRanks.ContainsKey(1001))
				bossRanks[1001] = list;
			else
			{
				bossRanks.Add(1001, list);
			}
		}

		/// <summary>
		/// Replaces the weapon boss list with a single boss 1001 marked todayFirst. It bypasses
		/// UpdateBossInfo, so the tips and listeners are not updated.
		/// </summary>
		public void TestBossInfo()
		{
			List<PSummonBoss> list = new List<PSummonBoss>();
			PSummonBoss boss = new PSummonBoss();
			boss.seqId = 1001;
			boss.todayFirst = 1;
			list.Add(boss);
			if (bossInfos.ContainsKey(SummonBossMode.BossTypeWeapon))
				bossInfos[SummonBossMode.BossTypeWeapon] = list;
			else
			{
				bossInfos.Add(SummonBossMode.BossTypeWeapon, list);

			}
		}
		
		//补零
		public static string PaddingZero(string str, int len = 2)
		{
			// Prepends zeros until the string reaches len characters: "7" becomes "07", and "123"
			// comes back unchanged.
			while (str.Length < len)
			{
				str="0"+str;
			}
			return str;
		}
		
		//检测地图状态
		public bool IsSummonBossMap()
		{
			// True only when the current map's type is 6 and its subtype is 3.
			return AppMap.Instance.mapParser.MapVo.type == 6 && AppMap.Instance.mapParser.MapVo.subtype == 3;
		}
	}
}
