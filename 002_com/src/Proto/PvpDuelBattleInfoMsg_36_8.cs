/*
 * Decodes message 9224 as a list of PBattleRole entries, which PBattleRole.readLoop reads from the
 * stream into role.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 战斗信息返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class PvpDuelBattleInfoMsg_36_8
    {
		public List<PBattleRole> role = new List<PBattleRole>();

		public PvpDuelBattleInfoMsg_36_8()
        {
        }

        public static int getCode()
        {
            return 9224;
        }
				
  		public void read(MemoryStream msdata)
		{
			PBattleRole.readLoop(msdata, role);
		}
    }
}
