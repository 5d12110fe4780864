/*
 * Decodes a message whose body is only a list of PMarryPray items. PMarryPray.readLoop receives
 * the stream and list, which starts empty for each new instance.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class MarryApplyListMsg_61_18
    {
        public List<PMarryPray> list = new List<PMarryPray>();

        public static int getCode()
        {
            return 15634;
        }

        public void read(MemoryStream msdata)
        {
            PMarryPray.readLoop(msdata, list);
        }
    }
}
