/*
 * Decodes group 25 (0x19) messages that each carry one list of PWandInfo records, under codes
 * 0x1902 and 0x1903.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class WandCommonPrizeMsg_25_2
    {
        public List<PCustomDataType.PWandInfo> commonList = new List<PCustomDataType.PWandInfo>();


        public WandCommonPrizeMsg_25_2()
        {
        }

        public static int getCode()
        {
            return 0x1902;
        }

        public void read(MemoryStream msdata)
        {
            // The body is only the list; it has the same layout as WandGrandPrizeMsg_25_3 and
            // differs only in code.
            PCustomDataType.PWandInfo.readLoop(msdata, commonList);
        }

    }

    public class WandGrandPrizeMsg_25_3
    {
        public List<PCustomDataType.PWandInfo> grandList = new List<PCustomDataType.PWandInfo>();


        public WandGrandPrizeMsg_25_3()
        {
        }

        public static int getCode()
        {
            return 0x1903;
        }

        public void read(MemoryStream msdata)
        {
            // Same body as WandCommonPrizeMsg_25_2, under code 0x1903.
            PCustomDataType.PWandInfo.readLoop(msdata, grandList);
        }

    }
}
