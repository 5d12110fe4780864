/*
 * Decodes invite-code server messages: each class pairs a fixed id from getCode with a read that
 * takes its fields from the stream in order. The ids run from 22785 to 22788, which is 89*256 plus
 * 1 to 4, matching the class suffixes.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{

	public class InviteCodeAckFriendMsg_89_4
	{
		public ushort code;

		public InviteCodeAckFriendMsg_89_4()
		{
		}

		public static int getCode()
		{
			return 22788;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}

	public class InviteCodeGetRewardMsg_89_3
	{
		public ushort code;
		public uint targetId;

		public InviteCodeGetRewardMsg_89_3()
		{
		}

		public static int getCode()
		{
			return 22787;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			targetId = proto_util.readUInt(msdata);
		}

	}

	public class InviteCodeInfoMsg_89_1
	{
		/// <summary>
		/// The strings start as String.Empty, so they are non-null before read runs.
		/// </summary>
		public string myCode = System.String.Empty;
		public ulong friendId;
		public string friendName = System.String.Empty;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public InviteCodeInfoMsg_89_1()
		{
		}

		public static int getCode()
		{
			return 22785;
		}

		public void read(MemoryStream msdata)
		{
			// Two strings with the ulong friendId between them, then the reward list; the string
			// reader must consume exactly the encoded text so that the later fields line up.
			myCode = proto_util.readString(msdata);
			friendId = proto_util.readULong(msdata);
			friendName = proto_util.readString(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

	}

	public class InviteCodeTargetMsg_89_2
	{
		public System.Collections.Generic.List<PCustomDataType.PInviteCodeTarget> list = new System.Collections.Generic.List<PCustomDataType.PInviteCodeTarget>();

		public InviteCodeTargetMsg_89_2()
		{
		}

		public static int getCode()
		{
			return 22786;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PInviteCodeTarget.readLoop(msdata, list);
		}

	}

}
