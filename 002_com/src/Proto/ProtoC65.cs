/*
 * Decodes messages numbered 16641 to 16661 (65*256 plus the class suffix). Most reads are a short
 * run of scalars; the three ranking messages share a header of page byte, pageSum byte and myRank
 * ushort ahead of their own PCustomDataType entry lists, and several messages consist only of a
 * repeated entry list. KingWarWinnerMsg_65_21 hands its whole payload to a nested PKwWinner.read.
 * KingWarQualifyMatchResultMsg_65_7 and KingWarQualifyVsInfoMsg_65_7 return the same number 16647
 * from getCode while reading different layouts.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class KingWarCancelMatchMsg_65_6
	{
		public ushort code ;
		
		public KingWarCancelMatchMsg_65_6()
		{
		}
		
		public static int getCode()
		{
			return 16646;
		}
		
		public void read(MemoryStream msdata)
		{
			// The reply carries only a ushort code.
			code = proto_util.readUShort(msdata);
		}
	}


	public class KingWarCrossQualifyRankMsg_65_4
	{
		/// <summary>
		/// page and pageSum are single bytes, 0 to 255 each, while myRank is a ushort up to 65535;
		/// the same three-field header is read by KingWarFinalRankMsg_65_13 and
		/// KingWarQualifyRankMsg_65_3.
		/// </summary>
		public byte page ;
		public byte pageSum ;
		public ushort myRank ;
		public List<PCustomDataType.PCrossKwQualifyRank> list = new List<PCustomDataType.PCrossKwQualifyRank>();
		
		public KingWarCrossQualifyRankMsg_65_4()
		{
		}
		
		public static int getCode()
		{
			return 16644;
		}
		
		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			myRank = proto_util.readUShort(msdata);

			// The rank entries follow the header directly, so this call must stay after myRank.
			PCustomDataType.PCrossKwQualifyRank.readLoop(msdata,list);
		}
	}


	public class KingWarEncourageInfoMsg_65_17
	{
		public List<PCustomDataType.PKwFinalActor> list = new List<PCustomDataType.PKwFinalActor>();
		
		public KingWarEncourageInfoMsg_65_17()
		{
		}
		
		public static int getCode()
		{
			return 16657;
		}
		
		public void read(MemoryStream msdata)
		{

			// The payload is only the PKwFinalActor entries; nothing scalar is read before them.
			PCustomDataType.PKwFinalActor.readLoop(msdata,list);
		}
	}


	public class KingWarFightCountdownMsg_65_9
	{
		public uint countdown ;
		
		public KingWarFightCountdownMsg_65_9()
		{
		}
		
		public static int getCode()
		{
			return 16649;
		}
		
		public void read(MemoryStream msdata)
		{
			countdown = proto_util.readUInt(msdata);
		}
	}


	public class KingWarFinalInfoMsg_65_12
	{
		public bool canMatch ;
		public uint score ;
		
		public KingWarFinalInfoMsg_65_12()
		{
		}
		
		public static int getCode()
		{
			return 16652;
		}
		
		public void read(MemoryStream msdata)
		{
			// A bool canMatch precedes the uint score; KingWarPhaseChangeMsg_65_11 also ends in a
			// uint score but starts with a byte phase instead.
			canMatch = proto_util.readBool(msdata);
			score = proto_util.readUInt(msdata);
		}
	}


	public class KingWarFinalMatchMsg_65_16
	{
		public ushort code ;
		
		public KingWarFinalMatchMsg_65_16()
		{
		}
		
		public static int getCode()
		{
			return 16656;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}


	public class KingWarFinalRankMsg_65_13
	{
		public byte page ;
		public byte pageSum ;
		public ushort myRank ;
		public List<PCustomDataType.PKwFinalRank> list = new List<PCustomDataType.PKwFinalRank>();
		
		public KingWarFinalRankMsg_65_13()
		{
		}
		
		public static int getCode()
		{
			return 16653;
		}
		
		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			myRank = proto_util.readUShort(msdata);

			PCustomDataType.PKwFinalRank.readLoop(msdata,list);
		}
	}


	public class KingWarFinalResultMsg_65_19
	{
		public List<ulong> serverRoles = new List<ulong>();
		public List<PCustomDataType.PKwWinner> list = new List<PCustomDataType.PKwWinner>();
		
		public KingWarFinalResultMsg_65_19()
		{
		}
		
		public static int getCode()
		{
			return 16659;
		}
		
		public void read(MemoryStream msdata)
		{

			// The ulong serverRoles list is read before the PKwWinner entries; the two repeated
			// sections sit back to back, so their order is fixed.
			proto_util.readLoopULong(msdata, serverRoles);

			PCustomDataType.PKwWinner.readLoop(msdata,list);
		}
	}


	public class KingWarFinalTopMsg_65_20
	{
		public List<PCustomDataType.PKwWinner> list = new List<PCustomDataType.PKwWinner>();
		
		public KingWarFinalTopMsg_65_20()
		{
		}
		
		public static int getCode()
		{
			return 16660;
		}
		
		public void read(MemoryStream msdata)
		{

			// Same PKwWinner entry list as the second section of KingWarFinalResultMsg_65_19, but
			// here it is the whole payload, with no serverRoles list before it.
			PCustomDataType.PKwWinner.readLoop(msdata,list);
		}
	}


	public class KingWarPhaseChangeMsg_65_11
	{
		public byte phase ;
		public uint score ;
		
		public KingWarPhaseChangeMsg_65_11()
		{
		}
		
		public static int getCode()
		{
			return 16651;
		}
		
		public void read(MemoryStream msdata)
		{
			phase = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
		}
	}


	public class KingWarQualifyBattleResultMsg_65_10
	{
		public byte result ;
		public ushort win ;
		public ushort times ;
		public bool isScoreInc ;
		public uint score ;
		public List<PCustomDataType.PKeyValue> itemReward = new List<PCustomDataType.PKeyValue>();
		
		public KingWarQualifyBattleResultMsg_65_10()
		{
		}
		
		public static int getCode()
		{
			return 16650;
		}
		
		public void read(MemoryStream msdata)
		{
			// Reads a result byte, win and times ushorts, the isScoreInc bool and a score uint,
			// then the item reward entries; the bool sits between the counts and the score, so
			// moving it would misalign score and every entry after it.
			result = proto_util.readUByte(msdata);
			win = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
			isScoreInc = proto_util.readBool(msdata);
			score = proto_util.readUInt(msdata);

			PCustomDataType.PKeyValue.readLoop(msdata,itemReward);
		}
	}


	public class KingWarQualifyInfoMsg_65_2
	{
		public byte phase ;
		public uint score ;
		public ushort win ;
		public ushort lose ;
		public ushort tie ;
		public uint diff ;
		public ushort crossRank ;
		
		public KingWarQualifyInfoMsg_65_2()
		{
		}
		
		public static int getCode()
		{
			return 16642;
		}
		
		public void read(MemoryStream msdata)
		{
			// Fields arrive as phase byte, score uint, three ushort tallies win, lose and tie,
			// diff uint, then crossRank ushort; win, lose and tie share one width, so a swap among
			// them would parse without error yet mislabel the counts.
			phase = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			win = proto_util.readUShort(msdata);
			lose = proto_util.readUShort(msdata);
			tie = proto_util.readUShort(msdata);
			diff = proto_util.readUInt(msdata);
			crossRank = proto_util.readUShort(msdata);
		}
	}


	public class KingWarQualifyMatchMsg_65_5
	{
		public ushort code ;
		
		public KingWarQualifyMatchMsg_65_5()
		{
		}
		
		public static int getCode()
		{
			return 16645;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}


	public class KingWarQualifyMatchResultMsg_65_7
	{
		public ushort code ;
		public byte group ;
		public ulong otherId ;
		public byte job ;
		public string name = string.Empty ;
		
		public KingWarQualifyMatchResultMsg_65_7()
		{
		}
		
		public static int getCode()
		{
			// Returns 16647 like KingWarQualifyVsInfoMsg_65_7.getCode; this read takes a leading
			// ushort code and then the same group, otherId, job, name sequence as that class.
			return 16647;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			group = proto_util.readUByte(msdata);
			otherId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
		}
	}


	public class KingWarQualifyRankMsg_65_3
	{
		public byte page ;
		public byte pageSum ;
		public ushort myRank ;
		public List<PCustomDataType.PKwQualifyRank> list = new List<PCustomDataType.PKwQualifyRank>();
		
		public KingWarQualifyRankMsg_65_3()
		{
		}
		
		public static int getCode()
		{
			return 16643;
		}
		
		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			myRank = proto_util.readUShort(msdata);

			PCustomDataType.PKwQualifyRank.readLoop(msdata,list);
		}
	}


	public class KingWarQualifyVsInfoMsg_65_7
	{
		public byte group ;
		public ulong otherId ;
		public byte job ;
		public string name = string.Empty ;
		
		public KingWarQualifyVsInfoMsg_65_7()
		{
		}
		
		public static int getCode()
		{
			// Same number as KingWarQualifyMatchResultMsg_65_7, whose read has an extra ushort
			// code in front of these four fields, so the number alone does not say which layout a
			// payload uses.
			return 16647;
		}
		
		public void read(MemoryStream msdata)
		{
			group = proto_util.readUByte(msdata);
			otherId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
		}
	}


	public class KingWarRaceStateMsg_65_1
	{
		public byte state ;
		
		public KingWarRaceStateMsg_65_1()
		{
		}
		
		public static int getCode()
		{
			return 16641;
		}
		
		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}
	}


	public class KingWarRealRecordMsg_65_14
	{
		public byte roleNum ;
		public uint score ;
		public ushort kill ;
		public ushort assist ;
		public ushort dead ;
		public ushort hurtAdd ;
		
		public KingWarRealRecordMsg_65_14()
		{
		}
		
		public static int getCode()
		{
			return 16654;
		}
		
		public void read(MemoryStream msdata)
		{
			// roleNum is a byte, score a uint, and the four tallies kill, assist, dead and hurtAdd
			// are ushorts read in that order.
			roleNum = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUShort(msdata);
			assist = proto_util.readUShort(msdata);
			dead = proto_util.readUShort(msdata);
			hurtAdd = proto_util.readUShort(msdata);
		}
	}


	public class KingWarRecordUpdateMsg_65_15
	{
		public List<PCustomDataType.PKwUpdate> info = new List<PCustomDataType.PKwUpdate>();
		
		public KingWarRecordUpdateMsg_65_15()
		{
		}
		
		public static int getCode()
		{
			return 16655;
		}
		
		public void read(MemoryStream msdata)
		{

			// The whole payload is PKwUpdate entries.
			PCustomDataType.PKwUpdate.readLoop(msdata,info);
		}
	}


	public class KingWarUpdateEncourageMsg_65_18
	{
		public ulong rid ;
		public uint flower ;
		public ushort hurtAdd ;
		
		public KingWarUpdateEncourageMsg_65_18()
		{
		}
		
		public static int getCode()
		{
			return 16658;
		}
		
		public void read(MemoryStream msdata)
		{
			// rid is a ulong, flower a uint and hurtAdd a ushort, read in that order; hurtAdd has
			// the same ushort width as in KingWarRealRecordMsg_65_14.
			rid = proto_util.readULong(msdata);
			flower = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUShort(msdata);
		}
	}


	public class KingWarWinnerMsg_65_21
	{
		/// <summary>
		/// Created at field initialization so read can call role.read on this instance directly
		/// without creating a new object.
		/// </summary>
		public PCustomDataType.PKwWinner role = new PCustomDataType.PKwWinner();
		
		public KingWarWinnerMsg_65_21()
		{
		}
		
		public static int getCode()
		{
			return 16661;
		}
		
		public void read(MemoryStream msdata)
		{
			role.read(msdata);
		}
	}

}
