/*
 * Holds a route target: a map id, an x/y position and an optional NPC id with a kind tag.
 * GetDisplay resolves the id through AppMap, by name for kind "n" and as a number for "tznpc".
 */
using com.u3d.bases.display;

namespace com.game.autoroad
{
	public class RunPathVo
	{
		public const string TYPE_NPC = "n";
		public const string TYPE_TZ_NPC = "tznpc";
		public uint MapId;
		public float x;
		public float y;
		public string NpcId;
		private string type = "n";
		public RunPathVo(uint mapId, float x, float y, string npcId = "", string type = "n")
		{
			this.MapId = mapId;
			this.x = x;
			this.y = y;
			// An id of "0" is skipped, so NpcId stays null; like the default "", this makes
			// GetDisplay return null.
			if (npcId != "0")
			{
				this.NpcId = npcId;
			}
			this.type = type;
		}
		public BaseDisplay GetDisplay()
		{
			if (string.IsNullOrEmpty(this.NpcId))
			{
				return null;
			}
			if (this.type == "n")
			{
				return AppMap.Instance.GetNpc(this.NpcId);
			}
			if (this.type == RunPathVo.TYPE_TZ_NPC)
			{
				// uint.Parse throws on non-numeric text, so a tznpc id such as "1024" must be all
				// digits.
				return AppMap.Instance.GetServerNpc(uint.Parse(this.NpcId));
			}
			return null;
		}
		public bool IsTZNpc()
		{
			return this.type == RunPathVo.TYPE_TZ_NPC;
		}
	}
}
