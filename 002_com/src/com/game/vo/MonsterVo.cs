/*
 * Two plain records with no logic: MonsterParamStruct carries a single monster id, and Hatred
 * holds one entry of a type, a ulong id and a uint value.
 */
using com.game.data;
using com.game.manager;
using com.game.module.role;
using com.u3d.bases.display.character;
using UnityEngine;
using com.u3d.bases.display.action;
using PCustomDataType;
using PCounter;
using com.u3d.bases.display;
using com.game.module.monster;
using com.game.Public.Message;
using com.net;
using com.game.exceptions;
using com.u3d.bases.debug;
using Mogo.Util;
using MogoEngine.Events;
using com.game.events;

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
