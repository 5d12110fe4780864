/*
 * Decodes message 8451 into two uint fields, todayId and weekHot. These are followed by a list of
 * uint values that proto_util.readLoopUInt puts into todayHot; all are read in that order.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 魂玉宝箱抽奖信息
/// </summary>
namespace Proto
{
    public class ChoujiangSoulChestInfoMsg_33_3
    {
		public uint todayId = default(uint);
		public uint weekHot = default(uint);
		public List<uint> todayHot = new List<uint>();

		public ChoujiangSoulChestInfoMsg_33_3()
        {
        }

        public static int getCode()
        {
            return 8451;
        }
				
  		public void read(MemoryStream msdata)
		{
			todayId = proto_util.readUInt(msdata);
			weekHot = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, todayHot);
		}
    }
}
