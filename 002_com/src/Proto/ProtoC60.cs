/*
 * Decodes a family of messages from a MemoryStream. Each class holds decoded fields, a static
 * getCode returning its fixed message number, and a read method that pulls fields through
 * proto_util in one fixed sequence, with PCustomDataType readLoop calls for repeated entries
 * placed after the scalars. Every helper call advances the stream, so statement order inside read
 * is the byte layout; swapping two lines shifts every later field. Each getCode number is the
 * first number in the class name times 256 plus the second, e.g. 61*256+21 = 15637. Where a class
 * has a code field, read takes it first.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class MarryOnlineStatusMsg_61_21
    {
        public ulong loveId;
        public byte status;
        /// <summary>
        /// Initialized to an empty string so the field is not null before read assigns it.
        /// </summary>
        public string loveName = string.Empty;

        public MarryOnlineStatusMsg_61_21()
        {
        }

        public static int getCode()
        {
            return 15637;
        }

        public void read(MemoryStream msdata)
        {
            // Wire order here is loveId, loveName, then status, which is not the declaration order
            // of the fields above; keep read in step with the sender, not with the declarations.
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
            status = proto_util.readUByte(msdata);
        }
    }


    public class MarryOrderRoomMsg_61_7
    {
        public ushort code;
        public ushort roomId;

        public MarryOrderRoomMsg_61_7()
        {
        }

        public static int getCode()
        {
            return 15623;
        }

        public void read(MemoryStream msdata)
        {
            // Both fields are ushorts read back to back, code then roomId; swapping them would
            // still parse but exchange the two values.
            code = proto_util.readUShort(msdata);
            roomId = proto_util.readUShort(msdata);
        }
    }


    public class MarryPrayInfoMsg_61_9
    {
        public bool isPray;
        /// <summary>
        /// Allocated with the object so readLoop receives a list instance rather than null.
        /// </summary>
        public List<PCustomDataType.PMarryPray> list = new List<PCustomDataType.PMarryPray>();

        public MarryPrayInfoMsg_61_9()
        {
        }

        public static int getCode()
        {
            return 15625;
        }

        public void read(MemoryStream msdata)
        {
            isPray = proto_util.readBool(msdata);

            // The repeated PMarryPray entries follow isPray in the stream, so this call must stay
            // after readBool.
            PCustomDataType.PMarryPray.readLoop(msdata, list);
        }
    }


    public class MarryPrayMsg_61_10
    {
        public ushort code;
        public byte type;
        public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();

        public MarryPrayMsg_61_10()
        {
        }

        public static int getCode()
        {
            return 15626;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);

            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }
    }


    public class MarryProposeMsg_61_1
    {
        public ushort code;
        public ulong roleId;

        public MarryProposeMsg_61_1()
        {
        }

        public static int getCode()
        {
            return 15617;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }


    public class MarryPushAnwserMsg_61_5
    {
        public byte type;
        public ulong roleId;
        public string name = string.Empty;
        public bool isAgree;

        public MarryPushAnwserMsg_61_5()
        {
        }

        public static int getCode()
        {
            return 15621;
        }

        public void read(MemoryStream msdata)
        {
            // Same leading layout as MarryPushRequestMsg_61_4 (type byte, roleId ulong, name
            // string) with one bool isAgree appended, so a change to that shared prefix has to be
            // made in both classes.
            type = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            isAgree = proto_util.readBool(msdata);
        }
    }


    public class MarryPushRequestMsg_61_4
    {
        public byte type;
        public ulong roleId;
        public string name = string.Empty;

        public MarryPushRequestMsg_61_4()
        {
        }

        public static int getCode()
        {
            return 15620;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
        }
    }


    public class MarryPushRitualReadyMsg_61_30
    {
        public ulong loveId;
        public string loveName = string.Empty;

        public MarryPushRitualReadyMsg_61_30()
        {
        }

        public static int getCode()
        {
            // The same number 15646 is returned by MarryWeddingStartMsg_61_30.getCode, whose read
            // consumes a ushort roomId and two id/name pairs rather than one id/name pair, so the
            // number alone does not fix which layout a payload has.
            return 15646;
        }

        public void read(MemoryStream msdata)
        {
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
        }
    }


    public class MarryRoomInfoMsg_61_6
    {
        public List<PCustomDataType.PMarryRoom> list = new List<PCustomDataType.PMarryRoom>();

        public MarryRoomInfoMsg_61_6()
        {
        }

        public static int getCode()
        {
            return 15622;
        }

        public void read(MemoryStream msdata)
        {
            // The payload is nothing but the repeated PMarryRoom entries; no scalar field is read
            // here before them.
            PCustomDataType.PMarryRoom.readLoop(msdata, list);
        }
    }


    public class MarryShowLogAndCurrentWeddingsMsg_61_11
    {
        public List<PCustomDataType.PMarryLog> logList = new List<PCustomDataType.PMarryLog>();
        public List<PCustomDataType.PCurrentWedding> currentList = new List<PCustomDataType.PCurrentWedding>();

        public MarryShowLogAndCurrentWeddingsMsg_61_11()
        {
        }

        public static int getCode()
        {
            return 15627;
        }

        public void read(MemoryStream msdata)
        {
            // Log entries are decoded before current weddings on the same stream; swapping these
            // two calls would hand log bytes to the PCurrentWedding decoder.
            PCustomDataType.PMarryLog.readLoop(msdata, logList);
            PCustomDataType.PCurrentWedding.readLoop(msdata, currentList);
        }
    }


    public class MarrySprinkleCandyMsg_61_36
    {
        public ushort code;

        public MarrySprinkleCandyMsg_61_36()
        {
        }

        public static int getCode()
        {
            return 15652;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }


    public class MarryStartWeddingRitualMsg_61_31
    {
        public ushort code;

        public MarryStartWeddingRitualMsg_61_31()
        {
        }

        public static int getCode()
        {
            return 15647;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }


    public class MarryUpdateGuestMsg_61_20
    {
        public byte inviteNum;
        public byte enterNum;
        public byte loveInviteNum;
        public byte loveEnterNum;
        public List<PCustomDataType.PMarryGuest> updateList = new List<PCustomDataType.PMarryGuest>();

        public MarryUpdateGuestMsg_61_20()
        {
        }

        public static int getCode()
        {
            return 15636;
        }

        public void read(MemoryStream msdata)
        {
            // Four one-byte counters, each limited to 0 to 255, precede the guest update entries,
            // in the fixed order invite, enter, love invite, love enter.
            inviteNum = proto_util.readUByte(msdata);
            enterNum = proto_util.readUByte(msdata);
            loveInviteNum = proto_util.readUByte(msdata);
            loveEnterNum = proto_util.readUByte(msdata);

            PCustomDataType.PMarryGuest.readLoop(msdata, updateList);
        }
    }


    public class MarryUpdateLoveInfoMsg_61_12
    {
        public ulong roleId;
        public ulong loveId;
        public string loveName = string.Empty;

        public MarryUpdateLoveInfoMsg_61_12()
        {
        }

        public static int getCode()
        {
            return 15628;
        }

        public void read(MemoryStream msdata)
        {
            // Two ulongs in a row, roleId then loveId; both have the same width, so swapping them
            // would still parse but put each id in the wrong field.
            roleId = proto_util.readULong(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
        }
    }


    public class MarryUseFireworksMsg_61_32
    {
        public ushort code;

        public MarryUseFireworksMsg_61_32()
        {
        }

        public static int getCode()
        {
            return 15648;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }


    public class MarryWeddingStartMsg_61_30
    {
        public ushort roomId;
        public ulong aId;
        public string aName = string.Empty;
        public ulong bId;
        public string bName = string.Empty;

        public MarryWeddingStartMsg_61_30()
        {
        }

        public static int getCode()
        {
            return 15646;
        }

        public void read(MemoryStream msdata)
        {
            // roomId comes first as a ushort, then the a side and the b side, each as a ulong id
            // followed by its string name.
            roomId = proto_util.readUShort(msdata);
            aId = proto_util.readULong(msdata);
            aName = proto_util.readString(msdata);
            bId = proto_util.readULong(msdata);
            bName = proto_util.readString(msdata);
        }
    }


    public class MarryWeddingStartNotifyMsg_61_34
    {
        public MarryWeddingStartNotifyMsg_61_34()
        {
        }

        public static int getCode()
        {
            return 15650;
        }

        /// <summary>
        /// Consumes no bytes; everything this message conveys is its code 15650.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }


    public class MarryWeddingStateMsg_61_29
    {
        public byte state;
        public ushort roomId;
        public ulong aId;
        public string aName = string.Empty;
        public byte aJob;
        public ushort aLvl;
        public ulong bId;
        public string bName = string.Empty;
        public byte bJob;
        public ushort bLvl;
        public uint countdown;
        public bool haveInvited;
        public uint marrySeq;

        public MarryWeddingStateMsg_61_29()
        {
        }

        public static int getCode()
        {
            return 15645;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            roomId = proto_util.readUShort(msdata);
            // For each side the stream carries id, job byte, level ushort, then name, which
            // differs from the declaration order id, name, job, level; the b side repeats the same
            // four-field pattern.
            aId = proto_util.readULong(msdata);
            aJob = proto_util.readUByte(msdata);
            aLvl = proto_util.readUShort(msdata);
            aName = proto_util.readString(msdata);
            bId = proto_util.readULong(msdata);
            bJob = proto_util.readUByte(msdata);
            bLvl = proto_util.readUShort(msdata);
            bName = proto_util.readString(msdata);
            // After both sides come a uint countdown, a bool haveInvited and a uint marrySeq, the
            // last fields read.
            countdown = proto_util.readUInt(msdata);
            haveInvited = proto_util.readBool(msdata);
            marrySeq = proto_util.readUInt(msdata);
        }
    }
}
