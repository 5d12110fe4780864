/*
 * Decodes a message whose whole body is a PFieldBoss list, read into info by PFieldBoss.readLoop.
 * getCode gives 14849, which is 58 × 256 + 1.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class FieldBossInfoMsg_58_1
    {
        public List<PFieldBoss> info = new List<PFieldBoss>();

        public static int getCode()
        {
            return 14849;
        }

        public void read(MemoryStream msdata)
        {
            PFieldBoss.readLoop(msdata, info);
        }
    }
}
