/*
 * Both writers are empty and leave the caller's stream unchanged.
 */
using System.IO;

namespace Proto
{
    public class Module_28
    {
        public static void write_28_1(MemoryStream msdata)
        {
        }
        public static void write_28_2(MemoryStream msdata)
        {
        }
    }
}
