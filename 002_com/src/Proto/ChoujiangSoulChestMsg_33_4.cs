/*
 * Decodes draw reply 8452 as a ushort code followed by PGift entries. PGift.readLoop reads those
 * entries into reward after the code.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 魂玉宝箱抽奖返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class ChoujiangSoulChestMsg_33_4
    {
		public ushort code = default(ushort);
		public List<PGift> reward = new List<PGift>();

		public ChoujiangSoulChestMsg_33_4()
        {
        }

        public static int getCode()
        {
            return 8452;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PGift.readLoop(msdata, reward);
		}
    }
}
