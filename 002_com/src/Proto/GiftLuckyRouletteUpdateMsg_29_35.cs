/*
 * Decodes a body made only of a PLuckyRouletteUpdate list, handed as info to that type's readLoop.
 * getCode returns 7459, which is 29 × 256 + 35.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftLuckyRouletteUpdateMsg_29_35
    {
        public List<PLuckyRouletteUpdate> info = new List<PLuckyRouletteUpdate>();

        public static int getCode()
        {
            return 7459;
        }

        public void read(MemoryStream msdata)
        {
            PLuckyRouletteUpdate.readLoop(msdata, info);
        }
    }
}
