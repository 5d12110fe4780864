/*
 * Public-field record with no logic; start_time and end_time are strings, not numbers, so any day
 * offset they hold must be parsed before use. direction is one integer code from the four its
 * comment lists.
 */
using System;
namespace com.game.data {
	/**
	 * 运营目标
	 */
	public class SysDailyGoalVo
	{
		public UInt32 unikey;
		/**
		 * :主键
		 */
		public int id;
		
		/**
		 * :目标名称
		 */
		public String name;
		
		/**
		 * :图标
		 */
		public int icon;
		
		/**
		 * :描述
		 */
		public String desc;
		
		/**
		 * :物品奖励
		 */
		public String item_reward;
		
		/**
		 * :需要完成次数
		 */
		public int need_times;
		
		/**
		 * :等级限制
		 */
		public int need_lvl;
		
		/**
		 * :可领取时间(开服+x天)
		 */
		public String start_time;
		
		/**
		 * :可领取时间(开服+y天)，时间到未完成则作废
		 */
		public String end_time;
		
		/**
		 * :资源ID
		 */
		public int res_id;
		
		/**
		 * :方向(左上101，右上102，左下201，右下202)
		 */
		public int direction;
		
	}
}
