/*
 * Plain record of a warning effect id, two scale factors and a warning duration.
 */
namespace com.u3d.bases.controller
{
	public class SkillWarnData
	{
		public string effectId;
		public float scaleX;
		public float scaleZ;
		public float warnTime;
	}
}
