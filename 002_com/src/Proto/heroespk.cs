/*
 * Decodes group 19 (0x13) messages for the heroes challenge feature, with codes 0x1301 to 0x130C.
 * Each class turns one message body from a MemoryStream into public fields, and getCode returns
 * the code whose low byte matches the class name's last number. The messages range from an empty
 * body, through single scalars, to the challenge-begin message, which mixes scalars with three
 * lists. Several classes reuse record types: PHeroes serves both the near list and the top-ten
 * list, while the two history messages use different record types.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class HeroesBeChallengeMsg_19_6
    {


        public HeroesBeChallengeMsg_19_6()
        {
        }

        public static int getCode()
        {
            return 0x1306;
        }

        /// <summary>
        /// Consumes no bytes: this message has no body, so its code alone is the content.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }

    }

    public class HeroesChallengeBeginMsg_19_10
    {
        /// <summary>
        /// The fields are declared in a different order from the one read uses; read alone sets the
        /// layout.
        /// </summary>
        public ushort code;
        public uint weapon;
        public uint fashion;
        public byte weaponStar;
        public byte fashionStar;
        public uint wing;
        public byte wingAwakeLevel;
        public List<PCustomDataType.PBaseAttr> role = new List<PCustomDataType.PBaseAttr>();
        public List<uint> skills = new List<uint>();
        public List<PCustomDataType.PTrumpSetInfo> trumpList = new List<PCustomDataType.PTrumpSetInfo>();


        public HeroesChallengeBeginMsg_19_10()
        {
        }

        public static int getCode()
        {
            return 0x130A;
        }

        /// <summary>
        /// The stream order is code, the role attribute list, the skill id list, weapon, fashion,
        /// the two star bytes, wing, wingAwakeLevel and finally the trump list. Reading the scalars
        /// first, in declaration order, would misplace every value after code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PBaseAttr.readLoop(msdata, role);
            proto_util.readLoopUInt(msdata, skills);
            weapon = proto_util.readUInt(msdata);
            fashion = proto_util.readUInt(msdata);
            weaponStar = proto_util.readUByte(msdata);
            fashionStar = proto_util.readUByte(msdata);
            wing = proto_util.readUInt(msdata);
            wingAwakeLevel = proto_util.readUByte(msdata);
            // The trump list comes last, so it starts only after wingAwakeLevel's single byte has
            // been consumed.
            PCustomDataType.PTrumpSetInfo.readLoop (msdata, trumpList);
        }

    }

    public class HeroesClearCdMsg_19_3
    {
        public ushort code;


        public HeroesClearCdMsg_19_3()
        {
        }

        public static int getCode()
        {
            return 0x1303;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

    }

    public class HeroesHistoryMsg_19_7
    {
        /// <summary>
        /// Holds PHistory records, a different type from the PHeroesHistory records in
        /// HeroesHistoryPeronalMsg_19_8.
        /// </summary>
        public List<PCustomDataType.PHistory> history = new List<PCustomDataType.PHistory>();


        public HeroesHistoryMsg_19_7()
        {
        }

        public static int getCode()
        {
            return 0x1307;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PHistory.readLoop(msdata, history);
        }

    }

    public class HeroesHistoryPeronalMsg_19_8
    {
        public List<PCustomDataType.PHeroesHistory> history = new List<PCustomDataType.PHeroesHistory>();


        public HeroesHistoryPeronalMsg_19_8()
        {
        }

        public static int getCode()
        {
            return 0x1308;
        }

        public void read(MemoryStream msdata)
        {
            // The body is only the PHeroesHistory list, with no code or count field before it in
            // this class.
            PCustomDataType.PHeroesHistory.readLoop(msdata, history);
        }

    }

    public class HeroesNearMsg_19_2
    {
        public List<PCustomDataType.PHeroes> list = new List<PCustomDataType.PHeroes>();


        public HeroesNearMsg_19_2()
        {
        }

        public static int getCode()
        {
            return 0x1302;
        }

        public void read(MemoryStream msdata)
        {
            // Uses the same record type and layout as HeroesTop10Msg_19_1, so only the message
            // code (0x1302 here) tells the two lists apart.
            PCustomDataType.PHeroes.readLoop(msdata, list);
        }

    }

    public class HeroesNewBeChallengedMsg_19_11
    {
        public byte count;


        public HeroesNewBeChallengedMsg_19_11()
        {
        }

        public static int getCode()
        {
            return 0x130B;
        }

        public void read(MemoryStream msdata)
        {
            // A single unsigned byte, so values range from 0 to 255.
            count = proto_util.readUByte(msdata);
        }

    }

    public class HeroesPosMsg_19_9
    {
        public ushort pos;


        public HeroesPosMsg_19_9()
        {
        }

        public static int getCode()
        {
            return 0x1309;
        }

        public void read(MemoryStream msdata)
        {
            // Read as a 16-bit unsigned value, unlike the byte count in
            // HeroesNewBeChallengedMsg_19_11.
            pos = proto_util.readUShort(msdata);
        }

    }

    public class HeroesRewardMoneyTypeMsg_19_12
    {
        public byte diam;


        public HeroesRewardMoneyTypeMsg_19_12()
        {
        }

        public static int getCode()
        {
            return 0x130C;
        }

        public void read(MemoryStream msdata)
        {
            // The whole body is a single unsigned byte.
            diam = proto_util.readUByte(msdata);
        }

    }

    public class HeroesTop10Msg_19_1
    {
        public List<PCustomDataType.PHeroes> list = new List<PCustomDataType.PHeroes>();


        public HeroesTop10Msg_19_1()
        {
        }

        public static int getCode()
        {
            return 0x1301;
        }

        public void read(MemoryStream msdata)
        {
            // Same body as HeroesNearMsg_19_2, under code 0x1301.
            PCustomDataType.PHeroes.readLoop(msdata, list);
        }

    }
}
