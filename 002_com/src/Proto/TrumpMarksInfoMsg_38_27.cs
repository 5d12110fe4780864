/*
 * Decodes message 9755 as two ushort values read in order, remainTime then price. Each falls
 * within 0–65535 and stays 0 until read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// 印记信息
/// </summary>
namespace Proto
{
    public class TrumpMarksInfoMsg_38_27
    {
		public ushort remainTime = default(ushort);
		public ushort price = default(ushort);

		public TrumpMarksInfoMsg_38_27()
        {
        }

        public static int getCode()
        {
            return 9755;
        }
				
  		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUShort(msdata);
			price = proto_util.readUShort(msdata);
		}
    }
}
