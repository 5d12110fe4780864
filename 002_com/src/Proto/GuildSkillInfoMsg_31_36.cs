/*
 * Decodes message 7972 into a list of uint values, which proto_util.readLoopUInt reads from the
 * stream into list.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 公会技能加成信息
/// </summary>
namespace Proto
{
    public class GuildSkillInfoMsg_31_36
    {
		public List<uint> list = new List<uint>();

		public GuildSkillInfoMsg_31_36()
        {
        }

        public static int getCode()
        {
            return 7972;
        }
				
  		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, list);
		}
    }
}
