/*
 * Decodes two resource-rob server messages, ids 20481 and 20482. One carries only a PResourceRob
 * list; the other reads a code, the single bytes id and count, and then a PKeyValue reward list,
 * in that order.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class ResourceRobDrawMsg_80_2
	{
		public ushort code;
		public byte id;
		public byte count;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

		public ResourceRobDrawMsg_80_2()
		{
		}

		public static int getCode()
		{
			return 20482;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// id and count are single bytes, so each ranges from 0 to 255.
			id = proto_util.readUByte(msdata);
			count = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

	}

	public class ResourceRobInfoMsg_80_1
	{
		public System.Collections.Generic.List<PCustomDataType.PResourceRob> list = new System.Collections.Generic.List<PCustomDataType.PResourceRob>();

		public ResourceRobInfoMsg_80_1()
		{
		}

		public static int getCode()
		{
			return 20481;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PResourceRob.readLoop(msdata, list);
		}

	}

}
