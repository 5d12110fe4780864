/*
 * Has no fields; read takes nothing from the stream, so the body is empty.
 */
using System.IO;

namespace Proto
{
    public class ZifuLogStateMsg_60_13
    {
        public static int getCode()
        {
            return 15373;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
