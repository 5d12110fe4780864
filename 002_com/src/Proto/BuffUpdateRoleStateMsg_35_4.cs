/*
 * Decodes message 8964 into roleId and state, two uint values read in that order. Both stay 0
 * until read is called.
 */
using Proto;
using System.IO;

/// <summary>
/// （玩家）角色状态修改
/// </summary>
namespace Proto
{
    public class BuffUpdateRoleStateMsg_35_4
    {
		public uint roleId = default(uint);
		public uint state = default(uint);

		public BuffUpdateRoleStateMsg_35_4()
        {
        }

        public static int getCode()
        {
            return 8964;
        }
				
  		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
		}
    }
}
