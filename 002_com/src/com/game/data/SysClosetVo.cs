/*
 * Public-field record with no logic; skill, number and ext_effect are strings, while fragment and
 * resolve_soul are integers.
 */
using System;
namespace com.game.data {

	/**
	 * 幻化模块
	 */
	public class SysClosetVo
	{
		public UInt32 unikey;

		/**
		 * :ID
		 */
		public int id;

		/**
		 * :技能
		 */
		public String skill;

		/**
		 * :碎片
		 */
		public int fragment;

		/**
		 * :数量
		 */
		public String number;

		/**
		 * :分解获得战魂
		 */
		public int resolve_soul;
		
		public String ext_effect;
		
	}
}
