/*
 * Decodes reply 9733 as a ushort code and a uint id, followed by two bytes, index and skillId,
 * read in that order.
 */
using Proto;
using System.IO;

/// <summary>
/// 天赋技能升级返回
/// </summary>
namespace Proto
{
    public class TrumpUpgradeSkillMsg_38_5
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public byte index = default(byte);
		/// <summary>
		/// skillId is a byte here, so values above 255 cannot be carried.
		/// </summary>
		public byte skillId = default(byte);

		public TrumpUpgradeSkillMsg_38_5()
        {
        }

        public static int getCode()
        {
            return 9733;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			index = proto_util.readUByte(msdata);
			skillId = proto_util.readUByte(msdata);
		}
    }
}
