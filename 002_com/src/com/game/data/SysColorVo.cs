/*
 * Public-field record of four integers plus unikey, with no logic.
 */
using System;
namespace com.game.data {
	public class SysColorVo
	{
		public UInt32 unikey;
		

		public int item;
		public int number;
		public int need_lvl;
		public int effect;
		
	}
}
