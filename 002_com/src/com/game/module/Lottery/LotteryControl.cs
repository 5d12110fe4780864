/*
 * Registers a lottery network command with the app's network layer and declares plain data classes
 * for lottery rewards and for per-star lottery state.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using HNet = com.net.interfaces.INetData;
using com.game;
using Com.Game.Module.Lottery;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.utils;
namespace Com.Game.Module.Lottery
{
	public class LotteryControl : BaseControl<LotteryControl>
	{
		protected override void NetListener ()
		{
            // The command is registered by a string key, and its handler receives the message
            // through HNet, the alias for INetData.
            AppNet.main.addCMD("4097", Fun_16_1);
		}
		
		
		void Fun_16_1 (HNet data)
		{
		}
	
		void Fun_16_2 (HNet data)
		{
		}
	
		void Fun_16_3 (HNet data)
		{
		}
	
	}

	public class RewardItem
	{
		/// <summary>
		/// 0 表示没抽
		/// </summary>
		public int RewardId;
		/// <summary>
		/// 0 表示没抽
		/// </summary>
		public int Count;
		/// <summary>
		/// <para>出现的概率:</para>
		/// <para>0 表示LOW难度的普通奖励 </para>
		/// <para>10000 0.01% 出现的概率</para>
		/// </summary>
		public int Chance;
	}

	/// <summary>
	/// Per-star lottery state. RewardList holds full RewardItem entries, while HighRewardList and
	/// CurRewardList hold bare int and uint values.
	/// </summary>
	public class LotteryDataItem
	{
		/// <summary>
		/// 剩余抽奖次数
		/// </summary>
		public int LotteryRemain;
	/// <summary>
	/// The name of the star.
	/// </summary>
		public string StarName;
	/// <summary>
	/// 抽奖次数上限
	/// </summary>
		public int LotteryLimit;
    /// <summary>
    /// The star remain.
    /// </summary>
		public int StarRemain;
        public int StarId;
        public int StarIcon;
        public int StarNeeds;
        public IList<RewardItem> RewardList;
        public IList<int> HighRewardList;
        public IList<uint> CurRewardList;
	}
}
