/*
 * Identifies message 8967. Read consumes no bytes and leaves the stream position where it was.
 */
using Proto;
using System.IO;

/// <summary>
/// 【自己】（玩家）buff加成
/// </summary>
namespace Proto
{
    public class BuffHpMpDiffMsg_35_7
    {

		public BuffHpMpDiffMsg_35_7()
        {
        }

        public static int getCode()
        {
            return 8967;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
