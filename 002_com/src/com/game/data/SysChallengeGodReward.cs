/*
 * Plain record holding keys and a raw, unparsed goods_reward string.
 */
using System;
namespace com.game.data {
	/**
	 * 挑战众神提升表
	 */
	public class SysChallengeGodReward
	{
		public UInt32 unikey;
		/**
		 * :主键
		 */
		public int id;
		
		/**
		 * :物品奖励
		 */
		public String goods_reward;
		
	}
}
