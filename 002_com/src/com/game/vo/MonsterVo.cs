/*
 * Two plain records with no logic: MonsterParamStruct carries a single monster id, and Hatred
 * holds one entry of a type, a ulong id and a uint value.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using UnityEngine;
using PCustomDataType;
using com.u3d.bases.display;
using com.game.Public.Message;
using com.net;
using com.u3d.bases.debug;

namespace com.game.vo
{
	public class MonsterParamStruct
	{
		public uint MonsterId;
	}

	public class Hatred
	{
		public int type;

		public ulong id;

		public uint value;
	}
}
