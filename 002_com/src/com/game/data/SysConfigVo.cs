/*
 * Serializable name/value pair keyed by num; value stays a string, whatever it encodes.
 */
using System;
namespace com.game.data {
	/**
	 * 系统配置
	 */
	[Serializable]
		public class SysConfigVo
		{
			public UInt32 unikey;
			/**
			 * :主键
			 */
			public int num;
			/**
			 * :名称
			 */
			public String name;
			/**
			 * :参数
			 */
			public 	String value;
			
		}
}
