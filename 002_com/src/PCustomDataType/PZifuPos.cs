/*
 * Decodes a record of two bytes, type and state, followed by a data list filled through
 * PKeyValue.readLoop. readLoop decodes a counted list of such records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PZifuPos
    {
        public byte type;
        public byte state;
        public List<PKeyValue> data = new List<PKeyValue>();

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, data);
        }

        public static void readLoop(MemoryStream msdata, List<PZifuPos> p)
        {
            // Each record is read into a new PZifuPos, so every record keeps its own data list.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PZifuPos item = new PZifuPos();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
