/*
 * Decodes message 8966 as two uint values, monId then state. Reading them in the other order would
 * swap their values, and both stay 0 until read runs.
 */
using Proto;
using System.IO;

/// <summary>
/// （怪）怪状态修改
/// </summary>
namespace Proto
{
    public class BuffUpdateMonStateMsg_35_6
    {
		public uint monId = default(uint);
		public uint state = default(uint);

		public BuffUpdateMonStateMsg_35_6()
        {
        }

        public static int getCode()
        {
            return 8966;
        }
				
  		public void read(MemoryStream msdata)
		{
			monId = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
		}
    }
}
