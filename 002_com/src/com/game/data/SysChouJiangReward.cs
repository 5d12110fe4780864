/*
 * Public-field record with no logic; item is one integer, special an unparsed string.
 */
using System;
namespace com.game.data {
	/**
	 * 抽奖奖励
	 */
	public class SysChouJiangReward
	{
		public UInt32 unikey;
		/**
		 * :类型
		 */
		public int type;
		
		/**
		 * :等级
		 */
		public int lvl;
		
		/**
		 * :物品
		 */
		public int item;
		
		/**
		 * :额外奖励
		 */
		public String special;
		
	}
}
