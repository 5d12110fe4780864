/*
 * Decodes a six-byte body, a two-byte code then a four-byte skillId; the bytes 00 00 00 00 03 E9
 * give code 0 and skillId 1001.
 */
using System.IO;

namespace Proto
{
    public class RoleActiveTopSkillMsg_3_53
    {
        public ushort code;
        public uint skillId;

        public static int getCode()
        {
            return 821;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            skillId = proto_util.readUInt(msdata);
        }
    }
}
