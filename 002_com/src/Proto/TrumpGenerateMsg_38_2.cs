/*
 * Decodes reply 9730 as a ushort code then a ushort trumpId, so trumpId cannot exceed 65535.
 */
using Proto;
using System.IO;

/// <summary>
/// 生成天赋
/// </summary>
namespace Proto
{
    public class TrumpGenerateMsg_38_2
    {
		public ushort code = default(ushort);
		public ushort trumpId = default(ushort);

		public TrumpGenerateMsg_38_2()
        {
        }

        public static int getCode()
        {
            return 9730;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			trumpId = proto_util.readUShort(msdata);
		}
    }
}
