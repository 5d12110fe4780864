/*
 * Decodes message 9741 as three consecutive lists: uint values for skillList, PTrump entries for
 * activeTrump, and uint values for trumpIdList.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 激活天赋技能
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class TrumpActiveSkillMsg_38_13
    {
		public List<uint> skillList = new List<uint>();
		public List<PTrump> activeTrump = new List<PTrump>();
		public List<uint> trumpIdList = new List<uint>();

		public TrumpActiveSkillMsg_38_13()
        {
        }

        public static int getCode()
        {
            return 9741;
        }
				
  		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, skillList);
			PTrump.readLoop(msdata, activeTrump);
			// The second uint list is read only after every PTrump entry has been consumed.
			proto_util.readLoopUInt(msdata, trumpIdList);
		}
    }
}
