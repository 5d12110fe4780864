/*
 * Decodes four messages numbered 16385 to 16388 (64*256 plus 1 to 4). The info message carries the
 * most: a ushort code, four bytes, two ushorts, then two repeated lists;
 * ChallengeGodBuyCountMsg_64_3 reads a code and a byte countMax; the result message reads a byte
 * and PKeyValue reward entries; the HP sync message reads nothing.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class ChallengeGodBuyCountMsg_64_3
    {
        public ushort code;
        public byte countMax;

        public ChallengeGodBuyCountMsg_64_3()
        {
        }

        public static int getCode()
        {
            return 16387;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            countMax = proto_util.readUByte(msdata);
        }
    }


    public class ChallengeGodInfoMsg_64_1
    {
        public ushort code;
        public byte layer;
        public byte curLayer;
        public byte count;
        public byte countMax;
        public ushort buffAdd;
        public ushort passNum;
        public List<PCustomDataType.PChallengeGodRole> defendRole = new List<PCustomDataType.PChallengeGodRole>();
        public List<PCustomDataType.PFirstKiller> firstKiller = new List<PCustomDataType.PFirstKiller>();

        public ChallengeGodInfoMsg_64_1()
        {
        }

        public static int getCode()
        {
            return 16385;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // layer, curLayer, count and countMax are one byte each, so each ranges 0 to 255, and
            // they are read in this order before the ushorts buffAdd and passNum.
            layer = proto_util.readUByte(msdata);
            curLayer = proto_util.readUByte(msdata);
            count = proto_util.readUByte(msdata);
            countMax = proto_util.readUByte(msdata);
            buffAdd = proto_util.readUShort(msdata);
            passNum = proto_util.readUShort(msdata);

            // defendRole entries are decoded before firstKiller entries from the same stream in
            // turn, so the order of these two calls is part of the layout.
            PCustomDataType.PChallengeGodRole.readLoop(msdata, defendRole);
            PCustomDataType.PFirstKiller.readLoop(msdata, firstKiller);
        }
    }


    public class ChallengeGodResultMsg_64_2
    {
        public byte result;
        public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

        public ChallengeGodResultMsg_64_2()
        {
        }

        public static int getCode()
        {
            return 16386;
        }

        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);

            PCustomDataType.PKeyValue.readLoop(msdata, reward);
        }
    }


    public class ChallengeGodSyncHpMsg_64_4
    {
        public ChallengeGodSyncHpMsg_64_4()
        {
        }

        public static int getCode()
        {
            return 16388;
        }

        /// <summary>
        /// Consumes no bytes; the message is fully described by its code 16388.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
}
