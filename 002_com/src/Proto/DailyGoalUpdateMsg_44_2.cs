/*
 * Decodes message 11266 with the same layout as 11265: the body is only a list of PDailyGoal
 * entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class DailyGoalUpdateMsg_44_2 {
		public System.Collections.Generic.List<PCustomDataType.PDailyGoal> goalInfo = new System.Collections.Generic.List<PCustomDataType.PDailyGoal>();
		
		public static int getCode() {
			return 11266;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PDailyGoal.readLoop(msdata, goalInfo);
		}
	}
}
