/*
 * Field-only record for one group point; its reward goods id list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
	public class CopyGroupPointVo
	{
		public uint MapId;

		public string icon;

		public int needVigour;

		public bool hasBox;

		public bool unLock;

		public List<uint> rewardGoodsIdList = new List<uint>();

		public CopyGroupPointVo()
		{
		}
	}
}
