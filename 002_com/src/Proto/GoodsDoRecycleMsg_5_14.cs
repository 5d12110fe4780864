/*
 * Decodes message 0x50e (5 and 14), made of a ushort code and one byte pos, read in that order.
 */
namespace Proto
{
    using System.IO;

    public class GoodsDoRecycleMsg_5_14
    {
        public ushort code;
        public byte pos;

        public GoodsDoRecycleMsg_5_14()
        {
        }

        public static int getCode()
        {
            return 0x50e;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.pos = proto_util.readUByte(msdata);
        }
    }
}
