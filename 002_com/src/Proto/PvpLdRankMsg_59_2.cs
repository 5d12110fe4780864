/*
 * Decodes page and sum as one byte each, then passes the stream and the empty rank list to
 * PPvpLdRank.readLoop for the bytes that remain.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class PvpLdRankMsg_59_2
    {
        public byte page;
        public byte sum;
        public List<PPvpLdRank> rank = new List<PPvpLdRank>();

        public static int getCode()
        {
            return 15106;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            PPvpLdRank.readLoop(msdata, rank);
        }
    }
}
