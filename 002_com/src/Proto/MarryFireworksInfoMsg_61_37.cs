/*
 * Decodes a two-byte body, one unsigned byte into totalTimes and the next into useTimes, each read
 * advancing the stream by one.
 */
using System.IO;

namespace Proto
{
    public class MarryFireworksInfoMsg_61_37
    {
        public byte totalTimes;
        public byte useTimes;

        public static int getCode()
        {
            return 15653;
        }

        public void read(MemoryStream msdata)
        {
            totalTimes = proto_util.readUByte(msdata);
            useTimes = proto_util.readUByte(msdata);
        }
    }
}
