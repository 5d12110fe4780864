/*
 * Decodes a message whose body is only a list of PKeyValue pairs, handed to PKeyValue.readLoop.
 * Its code, 14852, is 58 × 256 + 4.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class FieldBossStatusMsg_58_4
    {
        public List<PKeyValue> list = new List<PKeyValue>();

        public static int getCode()
        {
            return 14852;
        }

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, list);
        }
    }
}
