/*
 * NPC display data: its id, a current enter count, and a maximum defaulting to five.
 */
using com.u3d.bases.display;
using UnityEngine;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;

namespace com.game.vo
{
	public class NpcVo : DisplayVo
	{
		public uint NpcId;

		public uint currEnterNum;

		public uint enterNumMax = 5;
	}
}
