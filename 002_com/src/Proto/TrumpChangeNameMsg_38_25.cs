/*
 * Decodes reply 9753 as a ushort code, a uint id and a string name, read in that sequence. name
 * defaults to string.Empty.
 */
using Proto;
using System.IO;

/// <summary>
/// 修改昵称返回
/// </summary>
namespace Proto
{
    public class TrumpChangeNameMsg_38_25
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public string name = string.Empty;

		public TrumpChangeNameMsg_38_25()
        {
        }

        public static int getCode()
        {
            return 9753;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
		}
    }
}
