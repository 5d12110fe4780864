/*
 * Decodes a body that is only a list of PPvpLdUpdate items, passed together with the empty info
 * list to PPvpLdUpdate.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class PvpLdRecordUpdateMsg_59_6
    {
        public List<PPvpLdUpdate> info = new List<PPvpLdUpdate>();

        public static int getCode()
        {
            return 15110;
        }

        public void read(MemoryStream msdata)
        {
            PPvpLdUpdate.readLoop(msdata, info);
        }
    }
}
