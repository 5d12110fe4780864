/*
 * Carries attacker and defender role data plus a damage value that hooks such as the hurt-rate
 * skill raise in place.
 */
using com.game.vo;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillDamageCheckVO
	{
		public BaseRoleVo aer;
		public BaseRoleVo der;
		public int damageVal;
		public TopSkillDamageCheckVO(BaseRoleVo aer,BaseRoleVo der,int damageVal)
		{
			this.aer = aer;
			this.der = der;
			this.damageVal = damageVal;
		}
	}
}
