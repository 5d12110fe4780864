/*
 * Holds the current group, world and subworld ids, plus hasBoxDic, a map from key to id list that
 * is created empty.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
	public class CopyMapInfo
	{
		public uint curGroupId;

		public uint curWorldId;

		public uint curSubworldId;

		public Dictionary<uint, List<uint>> hasBoxDic = new Dictionary<uint, List<uint>>();

		public CopyMapInfo()
		{
		}
	}
}
