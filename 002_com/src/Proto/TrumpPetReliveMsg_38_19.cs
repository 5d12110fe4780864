/*
 * Decodes message 9747 with the same layout as TrumpPetReliveMsg_38_18: a uint petId first, then a
 * ushort code.
 */
using Proto;
using System.IO;

/// <summary>
/// 宠物复活返回
/// </summary>
namespace Proto
{
    public class TrumpPetReliveMsg_38_19
    {
		public uint petId = default(uint);
		public ushort code = default(ushort);

		public TrumpPetReliveMsg_38_19()
        {
        }

        public static int getCode()
        {
            return 9747;
        }
				
  		public void read(MemoryStream msdata)
		{
			petId = proto_util.readUInt(msdata);
			code = proto_util.readUShort(msdata);
		}
    }
}
