/*
 * Decodes messages numbered 16897 to 16904 (66*256 plus the class suffix). Replies start with a
 * ushort code, usually followed by a uint id; longer payloads add byte and uint fields, repeated
 * PMount or PKeyValue entry lists, or a nested PBaseAttr decoded in place by its own read.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class MountAttrUpdateMsg_66_8
	{
		public uint id ;
		public uint fightPoint ;
		/// <summary>
		/// Allocated with the message so read can call attr.read on it directly; attr is decoded
		/// after id and fightPoint, so that call must stay last.
		/// </summary>
		public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();
		
		public MountAttrUpdateMsg_66_8()
		{
		}
		
		public static int getCode()
		{
			return 16904;
		}
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			fightPoint = proto_util.readUInt(msdata);
			attr.read(msdata);
		}
	}


	public class MountEvolveMsg_66_7
	{
		public ushort code ;
		public uint id ;
		public byte star ;
		
		public MountEvolveMsg_66_7()
		{
		}
		
		public static int getCode()
		{
			return 16903;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
		}
	}


	public class MountFeedMsg_66_4
	{
		public ushort code ;
		public uint id ;
		/// <summary>
		/// lvl is a single byte, 0 to 255, while exp is a uint read after it.
		/// </summary>
		public byte lvl ;
		public uint exp ;
		
		public MountFeedMsg_66_4()
		{
		}
		
		public static int getCode()
		{
			return 16900;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
		}
	}


	public class MountGetMsg_66_2
	{
		public ushort code ;
		public List<PCustomDataType.PMount> mount = new List<PCustomDataType.PMount>();
		
		public MountGetMsg_66_2()
		{
		}
		
		public static int getCode()
		{
			return 16898;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);

			// Same PMount entry decoder as MountInfoMsg_66_1, but here the entries follow a ushort
			// code.
			PCustomDataType.PMount.readLoop(msdata,mount);
		}
	}


	public class MountInfoMsg_66_1
	{
		public List<PCustomDataType.PMount> list = new List<PCustomDataType.PMount>();
		
		public MountInfoMsg_66_1()
		{
		}
		
		public static int getCode()
		{
			return 16897;
		}
		
		public void read(MemoryStream msdata)
		{

			PCustomDataType.PMount.readLoop(msdata,list);
		}
	}


	public class MountRideMsg_66_3
	{
		public ushort code ;
		public uint id ;
		public byte grade ;
		public uint oldId ;
		
		public MountRideMsg_66_3()
		{
		}
		
		public static int getCode()
		{
			return 16899;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			// oldId is read after grade, so the new id and the previous id are separated by one
			// byte in the stream.
			oldId = proto_util.readUInt(msdata);
		}
	}


	public class MountTrainMsg_66_5
	{
		public ushort code ;
		public uint id ;
		public bool isAuto ;
		public List<PCustomDataType.PKeyValue> value = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PKeyValue> talent = new List<PCustomDataType.PKeyValue>();
		
		public MountTrainMsg_66_5()
		{
		}
		
		public static int getCode()
		{
			return 16901;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			isAuto = proto_util.readBool(msdata);

			// value and talent are both PKeyValue lists decoded by the same routine, so only this
			// call order tells them apart; swapping the calls would parse cleanly and exchange the
			// two lists.
			PCustomDataType.PKeyValue.readLoop(msdata,value);
			PCustomDataType.PKeyValue.readLoop(msdata,talent);
		}
	}


	public class MountTrainSaveMsg_66_6
	{
		public ushort code ;
		public uint id ;
		public List<PCustomDataType.PKeyValue> value = new List<PCustomDataType.PKeyValue>();
		
		public MountTrainSaveMsg_66_6()
		{
		}
		
		public static int getCode()
		{
			return 16902;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);

			// Only one PKeyValue list here, read after code and id.
			PCustomDataType.PKeyValue.readLoop(msdata,value);
		}
	}

}
