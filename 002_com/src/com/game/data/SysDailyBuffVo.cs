/*
 * Serializable record with no logic; type is a bare integer code, listed in its comment, not an
 * enum.
 */
using System;
namespace com.game.data {
	/**
	 * 日常BUFF表
	 */
	[Serializable]
		public class SysDailyBuffVo
		{
			public UInt32 unikey;
			
			/**
			 * :ID
			 */
			public int id;
			
			/**
			 * :类型。1-经验，2-金币，3-银币，4-体力，5-战魂，6-银两
			 */
			public int type;
			
			/**
			 * :名字
			 */
			public String name;
			/**
			 * :描述
			 */
			public String desc;
		}
}
