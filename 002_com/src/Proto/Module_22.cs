/*
 * Every writer here is empty, so each request sends no body bytes and the passed stream is left
 * unchanged.
 */
using System.IO;

namespace Proto
{
    public class Module_22
    {
        public static void write_22_1(MemoryStream msdata)
        {
        }
        public static void write_22_3(MemoryStream msdata)
        {
        }
        public static void write_22_4(MemoryStream msdata)
        {
        }
        public static void write_22_7(MemoryStream msdata)
        {
        }
    }
}
