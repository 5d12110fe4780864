/*
 * Decodes message 0x3104 (49 and 4): code is read last here, after the uint mapId.
 */
namespace Proto
{
    using System.IO;

    public class TeamDungeonCreateTeamMsg_49_4
    {
        public uint mapId;
        public ushort code;

        public TeamDungeonCreateTeamMsg_49_4()
        {
        }

        public static int getCode()
        {
            return 0x3104;
        }

        public void read(MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
