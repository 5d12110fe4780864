/*
 * Decodes message 9750 as a ushort code followed by one PTrump record. That record's own read
 * parses the bytes after the code into trumpInfo.
 */
using Proto;
using System.IO;

using PCustomDataType;
namespace Proto
{
    public class TrumpGetShowMsg_38_22
    {
		public ushort code = default(ushort);
		public PTrump trumpInfo = new PTrump();

		public TrumpGetShowMsg_38_22()
        {
        }

        public static int getCode()
        {
            return 9750;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			trumpInfo.read(msdata);
		}
    }
}
