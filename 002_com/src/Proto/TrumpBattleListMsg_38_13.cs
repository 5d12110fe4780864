/*
 * Decodes message 9741 as a uint mapId and a byte nowGroup, followed by PTrumpSetInfo entries that
 * PTrumpSetInfo.readLoop reads into list.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 出战阵容列表
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class TrumpBattleListMsg_38_13
    {
		public uint mapId = default(uint);
		/// <summary>
		/// This is a byte, so nowGroup ranges from 0 to 255.
		/// </summary>
		public byte nowGroup = default(byte);
		public List<PTrumpSetInfo> list = new List<PTrumpSetInfo>();

		public TrumpBattleListMsg_38_13()
        {
        }

        public static int getCode()
        {
            return 9741;
        }
				
  		public void read(MemoryStream msdata)
		{
			mapId = proto_util.readUInt(msdata);
			nowGroup = proto_util.readUByte(msdata);
			PTrumpSetInfo.readLoop(msdata, list);
		}
    }
}
