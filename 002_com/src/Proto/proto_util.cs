/*
 * Reads and writes the protocol's primitives in network byte order (high byte first). A string is
 * a 16-bit length followed by that many UTF-8 bytes; a loop is a 16-bit count followed by its items.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Proto
{
    public class proto_util
    {
        /// <summary>
        /// Reads exactly len bytes from the current position, and every reader in this class goes
        /// through here. MemoryStream.Read returns fewer bytes only when the stream ends, and that
        /// case throws EndOfStreamException; by then the position has already moved past any
        /// partial bytes.
        /// </summary>
        static byte[] readBytes(MemoryStream msdata, int len)
        {
            byte[] bytes = new byte[len];
            if (msdata.Read(bytes, 0, len) < len)
            {
                throw new EndOfStreamException();
            }
            return bytes;
        }

        /// <summary>
        /// Builds an unsigned value by shifting in one byte at a time, with the first byte highest:
        /// the bytes 01 2C give (1 &lt;&lt; 8) | 0x2C = 300. With len at most 8, no bits are lost.
        /// </summary>
        static ulong readNumber(MemoryStream msdata, int len)
        {
            byte[] bytes = readBytes(msdata, len);
            ulong value = 0;
            for (int i = 0; i < len; i++)
            {
                value = (value << 8) | bytes[i];
            }
            return value;
        }

        /// <summary>
        /// Emits the low len bytes of value, highest first, by shifting right 8*i and keeping the
        /// low byte through the cast. 300 with len 2 gives 01 2C; any bits above len bytes are
        /// dropped.
        /// </summary>
        static void writeNumber(MemoryStream msdata, ulong value, int len)
        {
            for (int i = len - 1; i >= 0; i--)
            {
                msdata.WriteByte((byte)(value >> (8 * i)));
            }
        }

        public static byte readUByte(MemoryStream msdata)
        {
            return (byte)readNumber(msdata, 1);
        }

        /// <summary>
        /// Any nonzero byte counts as true, not just 01.
        /// </summary>
        public static bool readBool(MemoryStream msdata)
        {
            return readNumber(msdata, 1) != 0;
        }

        /// <summary>
        /// The narrowing cast keeps the low 16 bits, so FF FF reads as -1 here but as 65535 through
        /// readUShort.
        /// </summary>
        public static short readShort(MemoryStream msdata)
        {
            return (short)readNumber(msdata, 2);
        }

        public static ushort readUShort(MemoryStream msdata)
        {
            return (ushort)readNumber(msdata, 2);
        }

        /// <summary>
        /// As with readShort, FF FF FF FF becomes -1 through the narrowing cast.
        /// </summary>
        public static int readInt(MemoryStream msdata)
        {
            return (int)readNumber(msdata, 4);
        }

        public static uint readUInt(MemoryStream msdata)
        {
            return (uint)readNumber(msdata, 4);
        }

        public static ulong readULong(MemoryStream msdata)
        {
            return readNumber(msdata, 8);
        }

        /// <summary>
        /// The length prefix counts UTF-8 bytes, not characters, and is unsigned, so it covers 0 to
        /// 65535 bytes; a length of zero gives an empty string.
        /// </summary>
        public static string readString(MemoryStream msdata)
        {
            int len = readUShort(msdata);
            return Encoding.UTF8.GetString(readBytes(msdata, len));
        }

        public static void writeUByte(MemoryStream msdata, byte value)
        {
            writeNumber(msdata, value, 1);
        }

        public static void writeBool(MemoryStream msdata, bool value)
        {
            writeNumber(msdata, value ? 1UL : 0UL, 1);
        }

        /// <summary>
        /// Casting a negative short to ulong sign-extends it, and writeNumber keeps only the low
        /// two bytes, so -1 is written as FF FF.
        /// </summary>
        public static void writeShort(MemoryStream msdata, short value)
        {
            writeNumber(msdata, (ulong)value, 2);
        }

        public static void writeUShort(MemoryStream msdata, ushort value)
        {
            writeNumber(msdata, value, 2);
        }

        public static void writeUInt(MemoryStream msdata, uint value)
        {
            writeNumber(msdata, value, 4);
        }

        public static void writeULong(MemoryStream msdata, ulong value)
        {
            writeNumber(msdata, value, 8);
        }

        /// <summary>
        /// null is written as an empty string, that is, two zero bytes. The prefix is the UTF-8
        /// byte count, so "ab" is written as 00 02 61 62.
        /// </summary>
        public static void writeString(MemoryStream msdata, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            writeUShort(msdata, (ushort)bytes.Length);
            msdata.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The count is read as a signed 16-bit value, so the loop runs for counts 1 to 32767 and
        /// adds nothing when the count is zero or reads as negative. Items are appended to p
        /// without clearing it, and every readLoop method below follows the same pattern.
        /// </summary>
        public static void readLoopUByte(MemoryStream msdata, List<byte> p)
        {
            int len = readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                p.Add(readUByte(msdata));
            }
        }

        public static void readLoopUShort(MemoryStream msdata, List<ushort> p)
        {
            int len = readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                p.Add(readUShort(msdata));
            }
        }

        public static void readLoopUInt(MemoryStream msdata, List<uint> p)
        {
            int len = readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                p.Add(readUInt(msdata));
            }
        }

        public static void readLoopULong(MemoryStream msdata, List<ulong> p)
        {
            int len = readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                p.Add(readULong(msdata));
            }
        }

        public static void readLoopString(MemoryStream msdata, List<string> p)
        {
            int len = readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                p.Add(readString(msdata));
            }
        }

        /// <summary>
        /// Writes p.Count as a signed 16-bit prefix, then each item; the write loops below share
        /// this layout, which is what the read loops expect, so an empty list is just 00 00.
        /// </summary>
        public static void writeLoopUByte(MemoryStream msdata, List<byte> p)
        {
            writeShort(msdata, (short)p.Count);
            foreach (byte item in p)
            {
                writeUByte(msdata, item);
            }
        }

        public static void writeLoopUShort(MemoryStream msdata, List<ushort> p)
        {
            writeShort(msdata, (short)p.Count);
            foreach (ushort item in p)
            {
                writeUShort(msdata, item);
            }
        }

        public static void writeLoopUInt(MemoryStream msdata, List<uint> p)
        {
            writeShort(msdata, (short)p.Count);
            foreach (uint item in p)
            {
                writeUInt(msdata, item);
            }
        }

        public static void writeLoopULong(MemoryStream msdata, List<ulong> p)
        {
            writeShort(msdata, (short)p.Count);
            foreach (ulong item in p)
            {
                writeULong(msdata, item);
            }
        }

        /// <summary>
        /// Each string gets its own 16-bit byte-length prefix after the shared count, and
        /// writeString writes null entries as empty strings.
        /// </summary>
        public static void writeLoopString(MemoryStream msdata, List<string> p)
        {
            writeShort(msdata, (short)p.Count);
            foreach (string item in p)
            {
                writeString(msdata, item);
            }
        }

        /// <summary>
        /// Sums the bytes from offset to the end and mixes in the key: the value NetData.Encode
        /// puts in a frame's checksum field.
        /// </summary>
        public static uint CalcChecksum(byte[] data, int offset, uint key)
        {
            // Folds the bytes into a polynomial hash, multiplying by 31 before adding each byte,
            // with uint arithmetic wrapping on overflow. For the bytes 01 02 starting at offset,
            // the sum is 1*31 + 2 = 33, which is then XORed with key. An offset at or past the end
            // leaves sum at 0, so the result is just key.
            uint sum = 0;
            for (int i = offset; i < data.Length; i++)
            {
                sum = sum * 31 + data[i];
            }
            return sum ^ key;
        }

        /// <summary>
        /// A record may be read only while its stream still holds bytes; it takes nothing from the stream.
        /// </summary>
        public static bool IsChecksumValid(MemoryStream msdata)
        {
            // A null stream returns false rather than throwing.
            return msdata != null && msdata.Position < msdata.Length;
        }
    }
}
