/*
 * Decodes relation messages and, in the same file, star-maze messages. Each class's static getCode
 * gives its id, which equals the first suffix number times 256 plus the second: for example 1809 =
 * 7*256+17 and 18952 = 74*256+8. Its read takes the public fields from the MemoryStream in the
 * order written, using proto_util for scalars and strings and the PCustomDataType readers for
 * nested records and lists. No two classes here return the same id.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{

	public class RelationFriendsCountMsg_7_17
	{
		public ushort nowCount;
		public ushort maxCount;

		public RelationFriendsCountMsg_7_17()
		{
		}

		public static int getCode()
		{
			return 1809;
		}

		public void read(MemoryStream msdata)
		{
			// Two ushorts, nowCount then maxCount, so each lies between 0 and 65535.
			nowCount = proto_util.readUShort(msdata);
			maxCount = proto_util.readUShort(msdata);
		}

	}

	public class RelationFriendsLvlMsg_7_12
	{
		/// <summary>
		/// Every roleId in this file is a ulong read with readULong, so a role id of this width is
		/// read the same way in each message.
		/// </summary>
		public ulong roleId;
		public byte lvl;

		public RelationFriendsLvlMsg_7_12()
		{
		}

		public static int getCode()
		{
			return 1804;
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			// lvl is a single byte, so it ranges from 0 to 255.
			lvl = proto_util.readUByte(msdata);
		}

	}

	public class RelationInfoMsg_7_1
	{
		public System.Collections.Generic.List<PCustomDataType.PRelationInfo> friends = new System.Collections.Generic.List<PCustomDataType.PRelationInfo>();
		public System.Collections.Generic.List<PCustomDataType.PRelationInfo> blacks = new System.Collections.Generic.List<PCustomDataType.PRelationInfo>();

		public RelationInfoMsg_7_1()
		{
		}

		public static int getCode()
		{
			return 1793;
		}

		public void read(MemoryStream msdata)
		{
			// friends is read first and blacks second, using the same PRelationInfo reader; each
			// readLoop call consumes its own list from the current position.
			PCustomDataType.PRelationInfo.readLoop(msdata, friends);
			PCustomDataType.PRelationInfo.readLoop(msdata, blacks);
		}

	}

	public class RelationIsFriendsMaxMsg_7_13
	{
		public ushort code;
		public ulong roleId;

		public RelationIsFriendsMaxMsg_7_13()
		{
		}

		public static int getCode()
		{
			return 1805;
		}

		public void read(MemoryStream msdata)
		{
			// A ushort code followed by the ulong roleId.
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}

	}

	public class RelationManageInfoMsg_7_15
	{
		public System.Collections.Generic.List<PCustomDataType.PManageInfo> manage = new System.Collections.Generic.List<PCustomDataType.PManageInfo>();

		public RelationManageInfoMsg_7_15()
		{
		}

		public static int getCode()
		{
			return 1807;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one PManageInfo list.
			PCustomDataType.PManageInfo.readLoop(msdata, manage);
		}

	}

	public class RelationMoveMsg_7_7
	{
		public ushort code;
		public ulong roleId;

		public RelationMoveMsg_7_7()
		{
		}

		public static int getCode()
		{
			return 1799;
		}

		public void read(MemoryStream msdata)
		{
			// Same layout as RelationIsFriendsMaxMsg_7_13 (a ushort code and then a ulong roleId),
			// but under a different id, 1799.
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}

	}

	public class RelationNearMsg_7_18
	{
		public System.Collections.Generic.List<PCustomDataType.PRelationNear> near = new System.Collections.Generic.List<PCustomDataType.PRelationNear>();

		public RelationNearMsg_7_18()
		{
		}

		public static int getCode()
		{
			return 1810;
		}

		public void read(MemoryStream msdata)
		{
			// Fills a list of PRelationNear, the same record type that
			// RelationSearchFriendMsg_7_19 reads after its code.
			PCustomDataType.PRelationNear.readLoop(msdata, near);
		}

	}

	public class RelationPushAcceptMsg_7_3
	{
		/// <summary>
		/// Created when the object is built, so read can call applyInfo.read directly.
		/// </summary>
		public PCustomDataType.PRelationApply applyInfo = new PCustomDataType.PRelationApply();

		public RelationPushAcceptMsg_7_3()
		{
		}

		public static int getCode()
		{
			return 1795;
		}

		public void read(MemoryStream msdata)
		{
			applyInfo.read(msdata);
		}

	}

	public class RelationPushAnswerMsg_7_5
	{
		public byte answer;
		public ulong roleId;
		/// <summary>
		/// Starts as String.Empty, so the name is non-null before read assigns it.
		/// </summary>
		public string name = System.String.Empty;
		public byte job;
		public byte lvl;
		public byte sex;
		public byte vip;
		public uint fightPoint;

		public RelationPushAnswerMsg_7_5()
		{
		}

		public static int getCode()
		{
			return 1797;
		}

		public void read(MemoryStream msdata)
		{
			// A flat record: the byte answer, the ulong roleId, the string name, four bytes (job,
			// lvl, sex, vip) and the uint fightPoint. The string sits among fixed-width fields, so
			// every field after it depends on readString consuming exactly the encoded name.
			answer = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			vip = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}

	}

	public class RelationPushDelMsg_7_8
	{
		public ulong roleId;

		public RelationPushDelMsg_7_8()
		{
		}

		public static int getCode()
		{
			return 1800;
		}

		public void read(MemoryStream msdata)
		{
			// The only field is one ulong roleId.
			roleId = proto_util.readULong(msdata);
		}

	}

	public class RelationPushOnlineMsg_7_9
	{
		public ulong roleId;
		public byte isOnline;

		public RelationPushOnlineMsg_7_9()
		{
		}

		public static int getCode()
		{
			return 1801;
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			// isOnline follows the roleId as a single byte.
			isOnline = proto_util.readUByte(msdata);
		}

	}

	public class RelationSearchFriendMsg_7_19
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PRelationNear> list = new System.Collections.Generic.List<PCustomDataType.PRelationNear>();

		public RelationSearchFriendMsg_7_19()
		{
		}

		public static int getCode()
		{
			return 1811;
		}

		public void read(MemoryStream msdata)
		{
			// The code is read first and then the PRelationNear list.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRelationNear.readLoop(msdata, list);
		}

	}

	public class RelationUpdateFriendMsg_7_21
	{
		/// <summary>
		/// This PRelationInfo is the same record type as the entries in RelationInfoMsg_7_1. It is
		/// created up front so that read can call friend.read on it.
		/// </summary>
		public PCustomDataType.PRelationInfo friend = new PCustomDataType.PRelationInfo();

		public RelationUpdateFriendMsg_7_21()
		{
		}

		public static int getCode()
		{
			return 1813;
		}

		public void read(MemoryStream msdata)
		{
			friend.read(msdata);
		}

	}

	public class RelationUpdateIntimateMsg_7_14
	{
		public ulong roleId;
		public uint intimate;

		public RelationUpdateIntimateMsg_7_14()
		{
		}

		public static int getCode()
		{
			return 1806;
		}

		public void read(MemoryStream msdata)
		{
			// A ulong roleId and then the uint intimate.
			roleId = proto_util.readULong(msdata);
			intimate = proto_util.readUInt(msdata);
		}

	}

	public class StarMazeActivityInfoMsg_74_8
	{
		public uint remainTime;
		public System.Collections.Generic.List<PCustomDataType.PStarMazeInfo> list = new System.Collections.Generic.List<PCustomDataType.PStarMazeInfo>();

		public StarMazeActivityInfoMsg_74_8()
		{
		}

		public static int getCode()
		{
			return 18952;
		}

		public void read(MemoryStream msdata)
		{
			// The uint remainTime comes before the PStarMazeInfo list.
			remainTime = proto_util.readUInt(msdata);
			PCustomDataType.PStarMazeInfo.readLoop(msdata, list);
		}

	}

	public class StarMazeEnterMsg_74_1
	{
		public ushort code;

		public StarMazeEnterMsg_74_1()
		{
		}

		public static int getCode()
		{
			return 18945;
		}

		public void read(MemoryStream msdata)
		{
			// The payload is only a ushort status code, as in StarMazeEnterPortalMsg_74_2.
			code = proto_util.readUShort(msdata);
		}

	}

	public class StarMazeEnterPortalMsg_74_2
	{
		public ushort code;

		public StarMazeEnterPortalMsg_74_2()
		{
		}

		public static int getCode()
		{
			return 18946;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	public class StarMazeExchangeInfoMsg_74_4
	{
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> info = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public StarMazeExchangeInfoMsg_74_4()
		{
		}

		public static int getCode()
		{
			return 18948;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one PKeyValue list.
			PCustomDataType.PKeyValue.readLoop(msdata, info);
		}

	}

	public class StarMazeExchangeMsg_74_3
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public StarMazeExchangeMsg_74_3()
		{
		}

		public static int getCode()
		{
			return 18947;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// The code is read first and then the PKeyValue reward list.
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

	}

	public class StarMazeIsInActivityMsg_74_7
	{
		/// <summary>
		/// Here info is a single byte read with readUByte, unlike the PKeyValue list named info in
		/// StarMazeExchangeInfoMsg_74_4.
		/// </summary>
		public byte info;

		public StarMazeIsInActivityMsg_74_7()
		{
		}

		public static int getCode()
		{
			return 18951;
		}

		public void read(MemoryStream msdata)
		{
			info = proto_util.readUByte(msdata);
		}

	}

	public class StarMazeIsPassMsg_74_6
	{
		/// <summary>
		/// Also a single byte named info, read the same way as in StarMazeIsInActivityMsg_74_7 but
		/// under id 18950.
		/// </summary>
		public byte info;

		public StarMazeIsPassMsg_74_6()
		{
		}

		public static int getCode()
		{
			return 18950;
		}

		public void read(MemoryStream msdata)
		{
			info = proto_util.readUByte(msdata);
		}

	}

	public class StarMazeRefreshExchangeMsg_74_5
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> info = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public StarMazeRefreshExchangeMsg_74_5()
		{
		}

		public static int getCode()
		{
			return 18949;
		}

		public void read(MemoryStream msdata)
		{
			// The code is read first and then the PKeyValue list, which has the same layout as the
			// one in StarMazeExchangeInfoMsg_74_4.
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, info);
		}

	}

}
