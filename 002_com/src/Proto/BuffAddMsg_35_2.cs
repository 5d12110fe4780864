/*
 * Identifies message 8962. Its read takes nothing from the stream, so the message decodes to no
 * fields.
 */
using Proto;
using System.IO;

/// <summary>
/// （玩家）buff加成
/// </summary>
namespace Proto
{
    public class BuffAddMsg_35_2
    {

		public BuffAddMsg_35_2()
        {
        }

        public static int getCode()
        {
            return 8962;
        }
				
  		public void read(MemoryStream msdata)
		{
		}
    }
}
