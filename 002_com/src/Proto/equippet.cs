/*
 * Decodes server messages of group 24 (0x18) about pet equipment into plain objects. Each class
 * holds one message's fields, reports its message code through the static getCode, and fills its
 * public fields from a MemoryStream in read. In every code here the high byte is 0x18 and the low
 * byte equals the last number in the class name; for example, PetEquipStrenMsg_24_4 returns
 * 0x1804, which is 24 * 256 + 4 = 6148. Each read takes values one after another from the stream's
 * current position, so the order of calls in read is the message layout; list fields are passed to
 * readLoop helpers to be filled.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PetEquipBagInfoMsg_24_3
    {
        public uint petId;
        /// <summary>
        /// Created with the object so read can pass it straight to PGoods.readLoop without
        /// allocating first.
        /// </summary>
        public List<PCustomDataType.PGoods> equip = new List<PCustomDataType.PGoods>();


        public PetEquipBagInfoMsg_24_3()
        {
        }

        public static int getCode()
        {
            return 0x1803;
        }

        /// <summary>
        /// The pet id comes before the goods list; reading the list first would treat the id's
        /// bytes as the start of the list and shift every value after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            petId = proto_util.readUInt(msdata);
            PCustomDataType.PGoods.readLoop(msdata, equip);
        }

    }

    public class PetEquipDeleteMsg_24_7
    {
        public uint petId;
        /// <summary>
        /// Holds plain uint equipment ids, unlike the record lists in the bag and update messages.
        /// </summary>
        public List<uint> equipId = new List<uint>();


        public PetEquipDeleteMsg_24_7()
        {
        }

        public static int getCode()
        {
            return 0x1807;
        }

        /// <summary>
        /// After the single petId, the remaining ids are read by the uint loop helper into equipId.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            petId = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, equipId);
        }

    }

    public class PetEquipEquipMsg_24_3
    {
        public uint id;
        /// <summary>
        /// Holds PPetEquip records, a different type from the PGoods entries in the bag and update
        /// messages, so these lists cannot be swapped.
        /// </summary>
        public List<PCustomDataType.PPetEquip> list = new List<PCustomDataType.PPetEquip>();


        public PetEquipEquipMsg_24_3()
        {
        }

        public static int getCode()
        {
            return 0x1803;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            PCustomDataType.PPetEquip.readLoop(msdata, list);
        }

    }

    public class PetEquipMaterialMsg_24_2
    {
        public ushort code;
        public uint id;


        public PetEquipMaterialMsg_24_2()
        {
        }

        public static int getCode()
        {
            return 0x1802;
        }

        /// <summary>
        /// The 16-bit result code is read before the uint id, and both are read in one call to
        /// read.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

    }

    public class PetEquipOffMsg_24_2
    {
        public ushort code;


        public PetEquipOffMsg_24_2()
        {
        }

        public static int getCode()
        {
            return 0x1802;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetEquipOnMsg_24_1
    {
        public ushort code;


        public PetEquipOnMsg_24_1()
        {
        }

        public static int getCode()
        {
            return 0x1801;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetEquipStrenMsg_24_4
    {
        public ushort code;
        public byte succ;


        public PetEquipStrenMsg_24_4()
        {
        }

        public static int getCode()
        {
            return 0x1804;
        }

        /// <summary>
        /// succ follows code and is read as a single unsigned byte, not a 16-bit value like code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            succ = proto_util.readUByte(msdata);
        }

    }

    public class PetEquipUpdateMsg_24_6
    {
        public uint petId;
        public List<PCustomDataType.PGoods> equip = new List<PCustomDataType.PGoods>();


        public PetEquipUpdateMsg_24_6()
        {
        }

        public static int getCode()
        {
            return 0x1806;
        }

        /// <summary>
        /// Same layout as PetEquipBagInfoMsg_24_3, a pet id followed by a PGoods list, but sent
        /// under code 0x1806.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            petId = proto_util.readUInt(msdata);
            PCustomDataType.PGoods.readLoop(msdata, equip);
        }

    }

    public class PetEquipUpgradeMsg_24_5
    {
        public ushort code;


        public PetEquipUpgradeMsg_24_5()
        {
        }

        public static int getCode()
        {
            return 0x1805;
        }

        /// <summary>
        /// Carries only the result code; it differs from the on and off replies only in the value
        /// getCode returns.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }
}
