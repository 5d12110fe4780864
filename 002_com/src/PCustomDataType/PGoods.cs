/*
 * Reads and writes goods records in a binary message. read and write handle the same six parts in
 * the same order, ending with the nested equip list, and readLoop reads a count followed by that
 * many records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PGoods
    {
        public uint id;
        public uint goodsId;
        public byte pos;
        public ushort count;
        public uint expire;
        public List<PEquip> equip = new List<PEquip>();

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            goodsId = proto_util.readUInt(msdata);
            pos = proto_util.readUByte(msdata);
            count = proto_util.readUShort(msdata);
            expire = proto_util.readUInt(msdata);
            PEquip.readLoop(msdata, equip);
        }

        /// <summary>
        /// Must stay in step with read: a field added to, removed from or moved in one method and
        /// not the other misaligns every field after it.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUShort(msdata, count);
            proto_util.writeUInt(msdata, expire);
            PEquip.writeLoop(msdata, equip);
        }

        /// <summary>
        /// Records are appended to p in stream order; the local count here is separate from the
        /// count field of each item.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGoods> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGoods item = new PGoods();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
