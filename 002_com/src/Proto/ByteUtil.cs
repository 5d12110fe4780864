/*
 * Converts between unsigned integers and big-endian byte arrays, where the first byte is the most
 * significant. Number2Bytes writes arrays that Byte2Int2 reads back as the same value.
 */
#region
using UnityEngine;
#endregion

namespace Proto
{
    public class ByteUtil : MonoBehaviour
    {
        public static int Byte2Int(byte[] data)
        {
            var tmp_int = 0;
            // Each byte except the last is shifted left by eight bits for each byte after it, so
            // {1, 2} gives (1 << 8) + 2 = 258. An empty array throws when the last byte is read.
            for (var i = 0; i < data.Length - 1; i++)
            {
                tmp_int += data[i] << (8 * (data.Length - i - 1));
            }
            tmp_int += data[data.Length - 1];

            return tmp_int;
        }

        public static uint Byte2Int2(byte[] data)
        {
            uint tmp_int = 0;
            for (var i = 0; i < data.Length - 1; i++)
            {
                var tmp_byte = (uint)data[i];
                tmp_byte <<= 8 * (data.Length - i - 1);
                tmp_int += tmp_byte;
            }

            tmp_int += data[data.Length - 1];

            return tmp_int;
        }

        /// <summary>
        ///     Number to bytes.
        /// </summary>
        /// <returns>The to bytes.</returns>
        /// <param name="src">Source.</param>
        /// <param name="len">Length.</param>
        public static byte[] Number2Bytes(uint src, int len)
        {
            var bytes = new byte[len];
            // Fills the array from the end, so src 258 with len 2 gives {1, 2}. Bits beyond len
            // bytes are dropped.
            for (short i = 0; i < len; i++)
            {
                var aByte = src%256;
                bytes[len - i - 1] = (byte) (aByte & 0xFF);
                src = src/256;
            }
            return bytes;
        }
    }
}
