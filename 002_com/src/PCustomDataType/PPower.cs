/*
 * Reads power records from a binary message: read fills one record in a fixed order, readLoop
 * collects a counted run of them, and ShallowCopy gives an independent copy.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPower
    {
        public uint id;
        public uint powerId;
        public byte repos;
        public ushort level;
        public uint exp;
        public uint count;
        public uint fight;

        /// <summary>
        /// repos is a single byte and level a 16-bit value, while the rest are 32-bit; the widths
        /// and order must match the sender's.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            powerId = proto_util.readUInt(msdata);
            repos = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
            fight = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PPower> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPower item = new PPower();
                item.read(msdata);
                p.Add(item);
            }
        }

        /// <summary>
        /// MemberwiseClone copies each field, and since every field is a value type, changing the
        /// copy leaves the original as it was.
        /// </summary>
        public PPower ShallowCopy()
        {
            return (PPower)MemberwiseClone();
        }
    }
}
