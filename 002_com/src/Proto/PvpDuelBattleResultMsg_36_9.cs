/*
 * Decodes battle result 9225 as seven scalar fields read in declared order, followed by a list of
 * PKeyValue item rewards.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 战斗结果反馈
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class PvpDuelBattleResultMsg_36_9
    {
		public byte result = default(byte);
		public ushort times = default(ushort);
		public byte winningStreak = default(byte);
		public uint winningStreakScore = default(uint);
		public uint dragonCard = default(uint);
		public byte scoreOperate = default(byte);
		public uint score = default(uint);
		public List<PKeyValue> itemReward = new List<PKeyValue>();

		public PvpDuelBattleResultMsg_36_9()
        {
        }

        public static int getCode()
        {
            return 9225;
        }
				
  		public void read(MemoryStream msdata)
		{
			// The reads go byte, ushort, byte, uint, uint, byte, uint. Each call's width sets
			// where the next field starts, so changing one type misaligns every later field and
			// the reward list.
			result = proto_util.readUByte(msdata);
			times = proto_util.readUShort(msdata);
			winningStreak = proto_util.readUByte(msdata);
			winningStreakScore = proto_util.readUInt(msdata);
			dragonCard = proto_util.readUInt(msdata);
			scoreOperate = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			// The item rewards are read last, after all the fixed-width fields.
			PKeyValue.readLoop(msdata, itemReward);
		}
    }
}
