/*
 * Decodes a body that is only a list of PMarryPray items, passing the stream and the empty newList
 * to PMarryPray.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class MarryNewApplyMsg_61_19
    {
        public List<PMarryPray> newList = new List<PMarryPray>();

        public static int getCode()
        {
            return 15635;
        }

        public void read(MemoryStream msdata)
        {
            PMarryPray.readLoop(msdata, newList);
        }
    }
}
