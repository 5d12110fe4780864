/*
 * Decodes group 22 (0x16) world boss messages, with codes 0x1601 to 0x160B. Each class reads its
 * fields from a MemoryStream in a fixed order, and getCode returns the code whose low byte matches
 * the class name's last number; for example, WorldBossAttackMsg_22_10 returns 0x160A. Field widths
 * vary: most result codes are 16-bit, but the end message's code is a single byte. Two rank
 * messages share the PDamageRankRole layout and are told apart only by code.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class WorldBossActivityInfoMsg_22_1
    {
        public uint countdownTime;
        public byte bossState;
        public ushort guwuTimes;
        public ushort restTimes;
        public uint bossHp;
        public uint guwuCost;
        /// <summary>
        /// Starts as an empty string so the field is not null before read runs.
        /// </summary>
        public string activityTime = string.Empty;


        public WorldBossActivityInfoMsg_22_1()
        {
        }

        public static int getCode()
        {
            return 0x1601;
        }

        public void read(MemoryStream msdata)
        {
            // The order is the uint countdown, the bossState byte, the two 16-bit counters, the
            // two uint values, and finally the string; the string is last, so no fixed-size field
            // depends on its length.
            countdownTime = proto_util.readUInt(msdata);
            bossState = proto_util.readUByte(msdata);
            guwuTimes = proto_util.readUShort(msdata);
            restTimes = proto_util.readUShort(msdata);
            bossHp = proto_util.readUInt(msdata);
            guwuCost = proto_util.readUInt(msdata);
            activityTime = proto_util.readString(msdata);
        }

    }

    public class WorldBossAttackMsg_22_10
    {
        public ushort code;
        public uint hurt;


        public WorldBossAttackMsg_22_10()
        {
        }

        public static int getCode()
        {
            return 0x160A;
        }

        public void read(MemoryStream msdata)
        {
            // The 16-bit code comes first, then the uint hurt value.
            code = proto_util.readUShort(msdata);
            hurt = proto_util.readUInt(msdata);
        }

    }

    public class WorldBossBossFightMsg_22_11
    {
        public uint skillId;
        public byte type;


        public WorldBossBossFightMsg_22_11()
        {
        }

        public static int getCode()
        {
            return 0x160B;
        }

        public void read(MemoryStream msdata)
        {
            // The uint skillId comes before the one-byte type.
            skillId = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
        }

    }

    public class WorldBossBroadcastRankMsg_22_2
    {
        public ushort myRank;
        public uint myTotalDamge;
        public List<PCustomDataType.PDamageRankRole> rankList = new List<PCustomDataType.PDamageRankRole>();


        public WorldBossBroadcastRankMsg_22_2()
        {
        }

        public static int getCode()
        {
            return 0x1602;
        }

        public void read(MemoryStream msdata)
        {
            // Rank and total damage come before the PDamageRankRole list, the same layout as
            // WorldBossTopRankMsg_22_3.
            myRank = proto_util.readUShort(msdata);
            myTotalDamge = proto_util.readUInt(msdata);
            PCustomDataType.PDamageRankRole.readLoop(msdata, rankList);
        }

    }

    public class WorldBossEndMsg_22_7
    {
        /// <summary>
        /// Declared and read as a byte, unlike the 16-bit code fields in the other replies, so the
        /// uint time begins right after one byte.
        /// </summary>
        public byte code;
        public uint time;


        public WorldBossEndMsg_22_7()
        {
        }

        public static int getCode()
        {
            return 0x1607;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
        }

    }

    public class WorldBossEndTypeMsg_22_6
    {
        public byte type;


        public WorldBossEndTypeMsg_22_6()
        {
        }

        public static int getCode()
        {
            return 0x1606;
        }

        public void read(MemoryStream msdata)
        {
            // The whole body is one unsigned byte.
            type = proto_util.readUByte(msdata);
        }

    }

    public class WorldBossGuwuMsg_22_4
    {
        public ushort code;
        public ushort count;


        public WorldBossGuwuMsg_22_4()
        {
        }

        public static int getCode()
        {
            return 0x1604;
        }

        public void read(MemoryStream msdata)
        {
            // Two 16-bit values, code then count.
            code = proto_util.readUShort(msdata);
            count = proto_util.readUShort(msdata);
        }

    }

    public class WorldBossRewardMsg_22_5
    {
        public bool isQuit;
        public ushort myRank;
        public uint myTotalDamge;
        public uint expReward;


        public WorldBossRewardMsg_22_5()
        {
        }

        public static int getCode()
        {
            return 0x1605;
        }

        public void read(MemoryStream msdata)
        {
            // The bool comes first, read with readBool, followed by the rank, total damage and exp
            // reward in that order.
            isQuit = proto_util.readBool(msdata);
            myRank = proto_util.readUShort(msdata);
            myTotalDamge = proto_util.readUInt(msdata);
            expReward = proto_util.readUInt(msdata);
        }

    }

    public class WorldBossSelfGuwuMsg_22_8
    {
        public uint attTime;
        public uint dmageTime;


        public WorldBossSelfGuwuMsg_22_8()
        {
        }

        public static int getCode()
        {
            return 0x1608;
        }

        public void read(MemoryStream msdata)
        {
            // Two uint values in the order attTime then dmageTime.
            attTime = proto_util.readUInt(msdata);
            dmageTime = proto_util.readUInt(msdata);
        }

    }

    public class WorldBossTopRankMsg_22_3
    {
        public ushort myRank;
        public uint myTotalDamge;
        public List<PCustomDataType.PDamageRankRole> rankList = new List<PCustomDataType.PDamageRankRole>();


        public WorldBossTopRankMsg_22_3()
        {
        }

        public static int getCode()
        {
            return 0x1603;
        }

        public void read(MemoryStream msdata)
        {
            // Same body as WorldBossBroadcastRankMsg_22_2, under code 0x1603.
            myRank = proto_util.readUShort(msdata);
            myTotalDamge = proto_util.readUInt(msdata);
            PCustomDataType.PDamageRankRole.readLoop(msdata, rankList);
        }

    }
}
