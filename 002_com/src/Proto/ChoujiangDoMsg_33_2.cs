/*
 * Decodes draw reply 8450 as a ushort code, a byte type, and then a list of PGift rewards.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 天赋抽奖返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class ChoujiangDoMsg_33_2
    {
		public ushort code = default(ushort);
		public byte type = default(byte);
		public List<PGift> reward = new List<PGift>();

		public ChoujiangDoMsg_33_2()
        {
        }

        public static int getCode()
        {
            return 8450;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			// The reward entries come after the two fixed fields, so they are parsed last, by
			// PGift.readLoop into the reward list.
			PGift.readLoop(msdata, reward);
		}
    }
}
