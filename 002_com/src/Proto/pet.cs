/*
 * Decodes group 21 (0x15) pet messages, with codes 0x1501 to 0x1511. Each class reads one message
 * body from a MemoryStream into public fields, and getCode returns the code whose low byte matches
 * the class name's last number; for example, PetAddMsg_21_17 returns 0x1511 because 17 is 0x11.
 * Most classes are replies carrying only a 16-bit result code, sometimes followed by a uint id.
 * The rest deliver pet records (PPet), item lists (PItem), id lists or two public counters.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PetActivateMsg_21_8
    {
        public ushort code;
        /// <summary>
        /// Filled by PPet.readLoop after code, and can hold several pets in one message.
        /// </summary>
        public List<PCustomDataType.PPet> pet = new List<PCustomDataType.PPet>();


        public PetActivateMsg_21_8()
        {
        }

        public static int getCode()
        {
            return 0x1508;
        }

        public void read(MemoryStream msdata)
        {
            // The result code is read before the pet list, so the list's data begins right after
            // those two values.
            code = proto_util.readUShort(msdata);
            PCustomDataType.PPet.readLoop(msdata, pet);
        }

    }

    public class PetAddMsg_21_17
    {
        /// <summary>
        /// Created with the object because read calls pet.read on this instance rather than
        /// replacing it.
        /// </summary>
        public PCustomDataType.PPet pet = new PCustomDataType.PPet();


        public PetAddMsg_21_17()
        {
        }

        public static int getCode()
        {
            return 0x1511;
        }

        public void read(MemoryStream msdata)
        {
            // The body is exactly one PPet record with nothing before or after it.
            pet.read(msdata);
        }

    }

    public class PetAddMsg_21_8
    {
        public PCustomDataType.PPet pet = new PCustomDataType.PPet();


        public PetAddMsg_21_8()
        {
        }

        public static int getCode()
        {
            return 0x1508;
        }

        public void read(MemoryStream msdata)
        {
            // Same single-PPet body as PetAddMsg_21_17, but under code 0x1508.
            pet.read(msdata);
        }

    }

    public class PetBuySkillPointMsg_21_9
    {
        public ushort code;


        public PetBuySkillPointMsg_21_9()
        {
        }

        public static int getCode()
        {
            return 0x1509;
        }

        public void read(MemoryStream msdata)
        {
            // Carries only the result code.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetDeleteMsg_21_11
    {
        public List<uint> ids = new List<uint>();


        public PetDeleteMsg_21_11()
        {
        }

        public static int getCode()
        {
            return 0x150B;
        }

        public void read(MemoryStream msdata)
        {
            // The whole body is a uint list handed to readLoopUInt; no other field is read before
            // or after it.
            proto_util.readLoopUInt(msdata, ids);
        }

    }

    public class PetExpUpMsg_21_10
    {
        public ushort code;
        public uint petId;


        public PetExpUpMsg_21_10()
        {
        }

        public static int getCode()
        {
            return 0x150A;
        }

        public void read(MemoryStream msdata)
        {
            // The uint petId follows the 16-bit code.
            code = proto_util.readUShort(msdata);
            petId = proto_util.readUInt(msdata);
        }

    }

    public class PetFeedMsg_21_4
    {
        public ushort code;
        public uint id;


        public PetFeedMsg_21_4()
        {
        }

        public static int getCode()
        {
            return 0x1504;
        }

        public void read(MemoryStream msdata)
        {
            // The layout is code then a uint id, the same as PetFreeMsg_21_6,
            // PetGradeUpgradeMsg_21_4 and PetStarUpgradeMsg_21_3.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

    }

    public class PetFreeMsg_21_6
    {
        public ushort code;
        public uint id;


        public PetFreeMsg_21_6()
        {
        }

        public static int getCode()
        {
            return 0x1506;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

    }

    public class PetFusionMsg_21_8
    {
        public ushort code;


        public PetFusionMsg_21_8()
        {
        }

        public static int getCode()
        {
            return 0x1508;
        }

        public void read(MemoryStream msdata)
        {
            // Carries only the result code.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetGradeUpgradeMsg_21_4
    {
        public ushort code;
        public uint id;


        public PetGradeUpgradeMsg_21_4()
        {
        }

        public static int getCode()
        {
            return 0x1504;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

    }

    public class PetItemUpdateMsg_21_10
    {
        public uint id;
        public List<PCustomDataType.PItem> info = new List<PCustomDataType.PItem>();


        public PetItemUpdateMsg_21_10()
        {
        }

        public static int getCode()
        {
            return 0x150A;
        }

        public void read(MemoryStream msdata)
        {
            // The owner id comes before the PItem list, the same layout as PetItemUpdateMsg_21_6.
            id = proto_util.readUInt(msdata);
            PCustomDataType.PItem.readLoop(msdata, info);
        }

    }

    public class PetItemUpdateMsg_21_6
    {
        public uint id;
        public List<PCustomDataType.PItem> info = new List<PCustomDataType.PItem>();


        public PetItemUpdateMsg_21_6()
        {
        }

        public static int getCode()
        {
            return 0x1506;
        }

        public void read(MemoryStream msdata)
        {
            // Same id-then-PItem-list layout as PetItemUpdateMsg_21_10, under code 0x1506.
            id = proto_util.readUInt(msdata);
            PCustomDataType.PItem.readLoop(msdata, info);
        }

    }

    public class PetListMsg_21_1
    {
        public List<PCustomDataType.PPet> pet = new List<PCustomDataType.PPet>();


        public PetListMsg_21_1()
        {
        }

        public static int getCode()
        {
            return 0x1501;
        }

        public void read(MemoryStream msdata)
        {
            // The body is only the PPet list, with no leading code.
            PCustomDataType.PPet.readLoop(msdata, pet);
        }

    }

    public class PetPublicInfoMsg_21_9
    {
        public uint growGoodsCount;
        public uint growMaxLv;


        public PetPublicInfoMsg_21_9()
        {
        }

        public static int getCode()
        {
            return 0x1509;
        }

        /// <summary>
        /// Two uint values are read in the order growGoodsCount then growMaxLv; swapping them would
        /// swap their meanings without any error.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            growGoodsCount = proto_util.readUInt(msdata);
            growMaxLv = proto_util.readUInt(msdata);
        }

    }

    public class PetSkillForgetMsg_21_13
    {
        public ushort code;


        public PetSkillForgetMsg_21_13()
        {
        }

        public static int getCode()
        {
            return 0x150D;
        }

        /// <summary>
        /// The skill replies from here through PetSkillUpMsg_21_12 each carry only a 16-bit code
        /// and differ only in the value getCode returns.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetSkillOpenGridMsg_21_16
    {
        public ushort code;


        public PetSkillOpenGridMsg_21_16()
        {
        }

        public static int getCode()
        {
            return 0x1510;
        }

        public void read(MemoryStream msdata)
        {
            // Only the result code is read.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetSkillPosChangeMsg_21_15
    {
        public ushort code;


        public PetSkillPosChangeMsg_21_15()
        {
        }

        public static int getCode()
        {
            return 0x150F;
        }

        public void read(MemoryStream msdata)
        {
            // Only the result code is read.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetSkillSealMsg_21_14
    {
        public ushort code;


        public PetSkillSealMsg_21_14()
        {
        }

        public static int getCode()
        {
            return 0x150E;
        }

        public void read(MemoryStream msdata)
        {
            // Only the result code is read.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetSkillUpMsg_21_12
    {
        public ushort code;


        public PetSkillUpMsg_21_12()
        {
        }

        public static int getCode()
        {
            return 0x150C;
        }

        public void read(MemoryStream msdata)
        {
            // Only the result code is read.
            code = proto_util.readUShort(msdata);
        }

    }

    public class PetStarUpgradeMsg_21_3
    {
        public ushort code;
        public uint id;


        public PetStarUpgradeMsg_21_3()
        {
        }

        public static int getCode()
        {
            return 0x1503;
        }

        public void read(MemoryStream msdata)
        {
            // Result code followed by the uint id.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

    }
}
