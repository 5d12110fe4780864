/*
 * Has no fields: read takes nothing from the stream, so the body is empty.
 */
using System.IO;

namespace Proto
{
    public class MarryFireworksEffectMsg_61_33
    {
        public static int getCode()
        {
            return 15649;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
