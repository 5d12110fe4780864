/*
 * Decodes message 0x3108 (49 and 8): ten fields read strictly in declaration order, mixing bytes,
 * uints, a ulong and a string.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonInviteMsg_49_8
    {
        public byte channel;
        public uint mapId;
        public uint teamId;
        /// <summary>
        /// leaderId is a ulong, wider than the uint teamId read just before it.
        /// </summary>
        public ulong leaderId;
        public string leaderName = string.Empty;
        public uint myFight;
        public byte sex;
        public byte job;
        public byte lvl;
        public byte vip;

        public TeamDungeonInviteMsg_49_8()
        {
        }

        public static int getCode()
        {
            return 0x3108;
        }

        public void read(MemoryStream msdata)
        {
            this.channel = proto_util.readUByte(msdata);
            this.mapId = proto_util.readUInt(msdata);
            this.teamId = proto_util.readUInt(msdata);
            this.leaderId = proto_util.readULong(msdata);
            this.leaderName = proto_util.readString(msdata);
            this.myFight = proto_util.readUInt(msdata);
            // The last four fields are single bytes: sex, job, lvl and vip.
            this.sex = proto_util.readUByte(msdata);
            this.job = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUByte(msdata);
            this.vip = proto_util.readUByte(msdata);
        }
    }
}
