/*
 * Reads update entries of a type and a value from a binary message, singly with read or as a
 * counted list with readLoop.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPvpLdUpdate
    {
        public byte type;
        public ushort val;

        /// <summary>
        /// A one-byte type comes before a 16-bit value, so val ranges from 0 to 65535.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            val = proto_util.readUShort(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPvpLdUpdate item = new PPvpLdUpdate();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
