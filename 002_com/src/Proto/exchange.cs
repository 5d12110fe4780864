/*
 * Decodes group 16 (0x10) exchange messages, with codes 0x1001 to 0x1003. Each class reads its
 * fields from a MemoryStream in a fixed order, and the PExchange record type is shared by the full
 * list and the single-entry update.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class ExchangeDoMsg_16_2
    {
        public ushort code;
        public ushort id;
        public ushort num;


        public ExchangeDoMsg_16_2()
        {
        }

        public static int getCode()
        {
            return 0x1002;
        }

        /// <summary>
        /// Three 16-bit values are read in the order code, id, num, and each read moves the stream
        /// forward, so this order must match the sender's.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);
            num = proto_util.readUShort(msdata);
        }

    }

    public class ExchangeInfoMsg_16_1
    {
        public List<PCustomDataType.PExchange> list = new List<PCustomDataType.PExchange>();


        public ExchangeInfoMsg_16_1()
        {
        }

        public static int getCode()
        {
            return 0x1001;
        }

        public void read(MemoryStream msdata)
        {
            // The whole body is the PExchange list; no scalar field comes before it.
            PCustomDataType.PExchange.readLoop(msdata, list);
        }

    }

    public class ExchangeUpdateMsg_16_3
    {
        public byte type;
        /// <summary>
        /// Created up front because read calls info.read on this instance instead of assigning a
        /// new one.
        /// </summary>
        public PCustomDataType.PExchange info = new PCustomDataType.PExchange();


        public ExchangeUpdateMsg_16_3()
        {
        }

        public static int getCode()
        {
            return 0x1003;
        }

        public void read(MemoryStream msdata)
        {
            // The type byte must be read before info, because the record's fields begin right
            // after it.
            type = proto_util.readUByte(msdata);
            info.read(msdata);
        }

    }
}
