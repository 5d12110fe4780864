/*
 * Decodes reply 9740, which is a single ushort code read from the stream.
 */
using Proto;
using System.IO;

/// <summary>
/// 购买天赋点返回
/// </summary>
namespace Proto
{
    public class TrumpBuyPointMsg_38_12
    {
		public ushort code = default(ushort);

		public TrumpBuyPointMsg_38_12()
        {
        }

        public static int getCode()
        {
            return 9740;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
    }
}
