/*
 * Holds one achievement record as public fields, marked Serializable; condition and reward stay
 * raw strings, unparsed here.
 */
using System;
namespace com.game.data {
	/**
	 * 成就模块
	 */
	[Serializable]
		public class SysAchieveVo
		{
			public UInt32 unikey;
			
			/**
			 * :主键、成就ID
			 */
			public int id;
			
			/**
			 * :成就类型
			 */
			public int type;
			/**
			 * :成就描述
			 */
			public String describe;
			/**
			 * :条件
			 */
			public String condition;
			/**
			 * :奖励
			 */
			public String reward;
			
		}
}
