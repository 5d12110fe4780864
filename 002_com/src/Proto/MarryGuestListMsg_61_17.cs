/*
 * Decodes four single-byte counts followed by a PMarryGuest list. The four bytes are read first,
 * in the declared order, and only then does PMarryGuest.readLoop get the stream and list, so the
 * counts sit at offsets zero to three of the body.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class MarryGuestListMsg_61_17
    {
        public byte inviteNum;
        public byte enterNum;
        public byte loveInviteNum;
        public byte loveEnterNum;
        public List<PMarryGuest> list = new List<PMarryGuest>();

        public static int getCode()
        {
            return 15633;
        }

        public void read(MemoryStream msdata)
        {
            inviteNum = proto_util.readUByte(msdata);
            enterNum = proto_util.readUByte(msdata);
            loveInviteNum = proto_util.readUByte(msdata);
            loveEnterNum = proto_util.readUByte(msdata);
            PMarryGuest.readLoop(msdata, list);
        }
    }
}
