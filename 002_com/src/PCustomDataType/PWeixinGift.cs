/*
 * Decodes one record of four strings, then startTime and endTime, then a goods list. This type has
 * no readLoop of its own, so it is read one record at a time.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PWeixinGift
    {
        public string title = string.Empty;
        public string top = string.Empty;
        public string rule = string.Empty;
        public string way = string.Empty;
        public uint startTime;
        public uint endTime;
        public List<PKeyValue> goods = new List<PKeyValue>();

        public void read(MemoryStream msdata)
        {
            title = proto_util.readString(msdata);
            top = proto_util.readString(msdata);
            rule = proto_util.readString(msdata);
            way = proto_util.readString(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            // goods is handed to PKeyValue.readLoop instead of being reassigned, so the list
            // created with the instance is the one that gets filled.
            PKeyValue.readLoop(msdata, goods);
        }
    }
}
