/*
 * Decodes message 0x50f (5 and 15), carrying only a ushort code.
 */
namespace Proto
{
    using System.IO;

    public class GoodsRefreshRecycleMsg_5_15
    {
        public ushort code;

        public GoodsRefreshRecycleMsg_5_15()
        {
        }

        public static int getCode()
        {
            return 0x50f;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
