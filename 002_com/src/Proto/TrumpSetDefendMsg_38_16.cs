/*
 * Decodes reply 9744, which holds a single ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 切换防守天赋
/// </summary>
namespace Proto
{
    public class TrumpSetDefendMsg_38_16
    {
		public ushort code = default(ushort);

		public TrumpSetDefendMsg_38_16()
        {
        }

        public static int getCode()
        {
            return 9744;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
