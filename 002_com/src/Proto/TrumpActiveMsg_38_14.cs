/*
 * Decodes message 9742 as a ushort code and a byte type, then three lists in fixed order:
 * PTrumpSet, PTrump and PKeyValue entries.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

using PCustomDataType;
namespace Proto
{
    public class TrumpActiveMsg_38_14
    {
		public ushort code = default(ushort);
		public byte type = default(byte);
		public List<PTrumpSet> activeList = new List<PTrumpSet>();
		public List<PTrump> theirTrump = new List<PTrump>();
		public List<PKeyValue> petHpInfo = new List<PKeyValue>();

		public TrumpActiveMsg_38_14()
        {
        }

        public static int getCode()
        {
            return 9742;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			// The three loops run back to back on one stream, so each list starts where the
			// previous one ended.
			PTrumpSet.readLoop(msdata, activeList);
			PTrump.readLoop(msdata, theirTrump);
			PKeyValue.readLoop(msdata, petHpInfo);
		}
    }
}
