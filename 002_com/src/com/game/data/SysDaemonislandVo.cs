/*
 * Serializable record with public fields only; parentId and type, per their comments, place each
 * entry in a parent/child layout hierarchy.
 */
using System;
namespace com.game.data {
	/**
	 * 封神台
	 */
	[Serializable]
		public class SysDaemonislandVo
		{
			public UInt32 unikey;
			
			/**
			 * :潜藏ID
			 */
			public int id;
			/**
			 * :封神台类型(0总layout，1小layout)
			 */
			public int type;
			
			/**
			 * :父结点
			 */
			public int parentId;
			
			/// <summary>
			/// Kept as a raw string; nothing in this class splits or checks it.
			/// </summary>
			public String list;
			
			public String name;
			
			public String icon;
			/**
			 * :怪合图标
			 */
			public string monster_icon;
			/**
			 * :BOSS图标
			 */
			public string boss_icon;
			/**
			 * :封神台类型(A)
			 */
			public String award1;
			/**
			 * :封神台类型(B)
			 */
			public String award2;
			/**
			 * :封神台类型(C)
			 */
			public String award3;
			/**
			 * :城市名称
			 */
			public String remark;
		}
}
