/*
 * Decodes messages numbered 1794 to 1812 (7*256 plus the class suffix, e.g. 1792+20 = 1812). Every
 * class except RelationApplyListMsg_7_20 reads a ushort code first; three of them then read a
 * ulong roleId, and the apply-list message consists only of PRelationApply entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RelationAcceptMsg_7_2
	{
		public ushort code ;
		
		public RelationAcceptMsg_7_2()
		{
		}
		
		public static int getCode()
		{
			return 1794;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}


	public class RelationAcceptNameMsg_7_10
	{
		public ushort code ;
		
		public RelationAcceptNameMsg_7_10()
		{
		}
		
		public static int getCode()
		{
			return 1802;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}


	public class RelationAnswerAcceptMsg_7_4
	{
		public ushort code ;
		public ulong roleId ;
		
		public RelationAnswerAcceptMsg_7_4()
		{
		}
		
		public static int getCode()
		{
			return 1796;
		}
		
		public void read(MemoryStream msdata)
		{
			// code then roleId; the same two-field layout is read by RelationDeleteBlackMsg_7_11
			// and RelationDeleteMsg_7_6.
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}


	public class RelationApplyListMsg_7_20
	{
		public List<PCustomDataType.PRelationApply> list = new List<PCustomDataType.PRelationApply>();
		
		public RelationApplyListMsg_7_20()
		{
		}
		
		public static int getCode()
		{
			return 1812;
		}
		
		public void read(MemoryStream msdata)
		{

			// The payload is the PRelationApply entries with no scalar header read here.
			PCustomDataType.PRelationApply.readLoop(msdata,list);
		}
	}


	public class RelationBatchDelMsg_7_16
	{
		public ushort code ;
		
		public RelationBatchDelMsg_7_16()
		{
		}
		
		public static int getCode()
		{
			return 1808;
		}
		
		public void read(MemoryStream msdata)
		{
			// Only a ushort code is read, as in RelationAcceptMsg_7_2 and
			// RelationAcceptNameMsg_7_10.
			code = proto_util.readUShort(msdata);
		}
	}


	public class RelationDeleteBlackMsg_7_11
	{
		public ushort code ;
		public ulong roleId ;
		
		public RelationDeleteBlackMsg_7_11()
		{
		}
		
		public static int getCode()
		{
			return 1803;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}


	public class RelationDeleteMsg_7_6
	{
		public ushort code ;
		public ulong roleId ;
		
		public RelationDeleteMsg_7_6()
		{
		}
		
		public static int getCode()
		{
			return 1798;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}

}
