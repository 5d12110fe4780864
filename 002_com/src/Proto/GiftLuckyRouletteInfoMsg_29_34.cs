/*
 * Decodes a body that is only a PLuckyRoulette list, passed as info to PLuckyRoulette.readLoop.
 * getCode gives 7458, which is 29 × 256 + 34.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftLuckyRouletteInfoMsg_29_34
    {
        public List<PLuckyRoulette> info = new List<PLuckyRoulette>();

        public static int getCode()
        {
            return 7458;
        }

        public void read(MemoryStream msdata)
        {
            PLuckyRoulette.readLoop(msdata, info);
        }
    }
}
