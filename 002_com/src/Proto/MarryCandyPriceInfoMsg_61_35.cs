/*
 * Decodes a seven-byte body in fixed order: four bytes into price, then one byte each into
 * totalTimes and useTimes.
 */
using System.IO;

namespace Proto
{
    public class MarryCandyPriceInfoMsg_61_35
    {
        public uint price;
        public byte totalTimes;
        public byte useTimes;

        public static int getCode()
        {
            return 15651;
        }

        public void read(MemoryStream msdata)
        {
            price = proto_util.readUInt(msdata);
            totalTimes = proto_util.readUByte(msdata);
            useTimes = proto_util.readUByte(msdata);
        }
    }
}
