/*
 * Identifies message 8964. Its read consumes nothing, so instances carry no decoded data.
 */
using Proto;
using System.IO;

/// <summary>
/// 通知（玩家）buff减少
/// </summary>
namespace Proto
{
    public class BuffRemoveMsg_35_4
    {

		public BuffRemoveMsg_35_4()
        {
        }

        public static int getCode()
        {
            return 8964;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
