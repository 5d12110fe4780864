/*
 * Wraps the list of CopyVo world points, which is created empty so callers can add to it directly.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
	public class WorldMapInfo
	{
		public List<CopyVo> WorldPointInfoList = new List<CopyVo>();

		public WorldMapInfo()
		{
		}
	}
}
