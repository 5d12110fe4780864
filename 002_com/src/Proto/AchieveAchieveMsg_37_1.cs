/*
 * Decodes message 9473 into a list of PAchieve entries, which PAchieve.readLoop reads from the
 * stream.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 成就信息返回
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class AchieveAchieveMsg_37_1
    {
		/// <summary>
		/// Starts as an empty list, and read passes this same instance to PAchieve.readLoop to
		/// fill.
		/// </summary>
		public List<PAchieve> list = new List<PAchieve>();

		public AchieveAchieveMsg_37_1()
        {
        }

        public static int getCode()
        {
            return 9473;
        }
				
  		public void read(MemoryStream msdata)
		{
			PAchieve.readLoop(msdata, list);
		}
    }
}
