/*
 * Decodes reply 9745, which carries only a ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 出战返回
/// </summary>
namespace Proto
{
    public class TrumpPetFollowMsg_38_17
    {
		public ushort code = default(ushort);

		public TrumpPetFollowMsg_38_17()
        {
        }

        public static int getCode()
        {
            return 9745;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
