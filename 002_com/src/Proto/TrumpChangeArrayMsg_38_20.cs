/*
 * Identifies message 9748. Read takes no bytes from the stream, so no fields are decoded.
 */
using Proto;
using System.IO;

/// <summary>
/// 切换阵容
/// </summary>
namespace Proto
{
    public class TrumpChangeArrayMsg_38_20
    {

		public TrumpChangeArrayMsg_38_20()
        {
        }

        public static int getCode()
        {
            return 9748;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
