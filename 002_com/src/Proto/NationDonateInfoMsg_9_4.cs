/*
 * Decodes one server message, id 2308, by reading a ushort code and then the uints gold and diam,
 * in that fixed order.
 */
using System.IO;

namespace Proto
{
	public class NationDonateInfoMsg_9_4
	{
		public ushort code;
		public uint gold;
		public uint diam;

		public NationDonateInfoMsg_9_4()
		{
		}

		public static int getCode()
		{
			return 2308;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			gold = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
		}

	}

}
