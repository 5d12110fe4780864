/*
 * Serializable record holding typeList and posList as raw strings, parsed nowhere here.
 */
using System;
namespace com.game.data {
	/**
	 * 战域部分点配置
	 */
	[Serializable]
		public class SysCopyPointVo
		{
			public UInt32 unikey;
			/**
			 * :类型List
			 */
			public String typeList;
			/**
			 * :坐标List
			 */
			public String posList;
			
		}
}
