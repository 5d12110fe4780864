/*
 * Plain data holder for one boss round: timing, health, map, win and fail rewards, boss ids and
 * bet amounts.
 */
namespace Com.Game.Module.SummonBoss{
	
	using System;
	using System.Collections.Generic;
	
	public class RightInfo
	{	
		public ushort id = 1;
		public ushort boss_time;
		public ushort boss_hp;
		public UInt32 mapId;
		public UInt32 fail_reward;
		public UInt32 win_reward;
		public List<UInt32> list_boss;
		public List<ushort> list_betMoney;
		public RightInfo()
		{
			
		}
	}
	
}
