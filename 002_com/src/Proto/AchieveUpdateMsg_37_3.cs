/*
 * Decodes update 9475 as one PAchieve record. The instance built at construction is reused, and
 * PAchieve.read parses the bytes, so the layout is whatever that method expects.
 */
using Proto;
using System.IO;

/// <summary>
/// 成就更新
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class AchieveUpdateMsg_37_3
    {
		public PAchieve achieveInfo = new PAchieve();

		public AchieveUpdateMsg_37_3()
        {
        }

        public static int getCode()
        {
            return 9475;
        }
				
  		public void read(MemoryStream msdata)
		{
			achieveInfo.read(msdata);
		}
    }
}
