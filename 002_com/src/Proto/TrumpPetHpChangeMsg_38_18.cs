/*
 * Decodes message 9746 as a ulong rid followed by a list of PPetHp entries. PPetHp.readLoop reads
 * those entries into petList after rid.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 宠物血量变化返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class TrumpPetHpChangeMsg_38_18
    {
		public ulong rid = default(ulong);
		public List<PPetHp> petList = new List<PPetHp>();

		public TrumpPetHpChangeMsg_38_18()
        {
        }

        public static int getCode()
        {
            return 9746;
        }
				
  		public void read(MemoryStream msdata)
		{
			rid = proto_util.readULong(msdata);
			PPetHp.readLoop(msdata, petList);
		}
    }
}
