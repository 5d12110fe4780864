/*
 * Decodes a message body of roleId, roleName, roleJob, roleLvl, roleVip, fightPoint and isOnline
 * in that order. getCode returns the message number.
 */
using System.IO;

namespace Proto
{
    public class ChatBasicInfoReqMsg_10_10
    {
        public ulong roleId;
        public string roleName = string.Empty;
        public byte roleJob;
        public byte roleLvl;
        public byte roleVip;
        public uint fightPoint;
        public bool isOnline;

        public static int getCode()
        {
            // 2570 equals 10 × 256 + 10, built from the two numbers in the class name. The other
            // messages follow the same pattern.
            return 2570;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            roleName = proto_util.readString(msdata);
            roleJob = proto_util.readUByte(msdata);
            roleLvl = proto_util.readUByte(msdata);
            roleVip = proto_util.readUByte(msdata);
            fightPoint = proto_util.readUInt(msdata);
            isOnline = proto_util.readBool(msdata);
        }
    }
}
