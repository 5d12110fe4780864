/*
 * Decodes a ushort code followed by five uint fields, id, goodsid, num, showid and shownum, in
 * declaration order. getCode returns 7460, which is 29 × 256 + 36.
 */
using System.IO;

namespace Proto
{
    public class GiftLuckyRouletteOpenMsg_29_36
    {
        public ushort code;
        public uint id;
        public uint goodsid;
        public uint num;
        public uint showid;
        public uint shownum;

        public static int getCode()
        {
            return 7460;
        }

        public void read(MemoryStream msdata)
        {
            // No field is skipped based on code, so all six values are read every time.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            goodsid = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            showid = proto_util.readUInt(msdata);
            shownum = proto_util.readUInt(msdata);
        }
    }
}
