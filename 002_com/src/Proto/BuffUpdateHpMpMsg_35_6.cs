/*
 * Identifies message 8966. Read leaves the stream untouched, so the message decodes to no fields.
 */
using Proto;
using System.IO;

/// <summary>
/// 【他人】（玩家）buff加成
/// </summary>
namespace Proto
{
    public class BuffUpdateHpMpMsg_35_6
    {

		public BuffUpdateHpMpMsg_35_6()
        {
        }

        public static int getCode()
        {
            return 8966;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
