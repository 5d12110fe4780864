/*
 * Identifies message 9219. Read consumes nothing, so the message decodes to no fields at all.
 */
using Proto;
using System.IO;

/// <summary>
/// 更换阵容
/// </summary>
namespace Proto
{
    public class PvpDuelChangeArrayMsg_36_3
    {

		public PvpDuelChangeArrayMsg_36_3()
        {
        }

        public static int getCode()
        {
            return 9219;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
