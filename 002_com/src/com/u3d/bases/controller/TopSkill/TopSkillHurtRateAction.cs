/*
 * Adds extra damage equal to a share of the defender's current HP, gated by cooldown and a chance
 * roll from spcArg[0].
 */
using System;
using com.u3d.bases.display;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillHurtRateAction : TopSkillBaseAction
	{
		public override void OnAttackDamageCheck(TopSkillDamageCheckVO checkVO)
		{
			if(checkVO.der==null||checkVO.der.Type==400)//宠物 陷阱
				return;
			//条件判断
			if(isCD)
				return;
			if(!CheckRate(skillVO.spcArg[0]))
				return;

			StartCD();
			// spcArg[1] is in ten-thousandths: 500 gives 0.05, so a defender at 20000 HP adds 1000
			// damage.
			float rate = skillVO.spcArg[1]/10000f;
			int rtVal = (int)((float)checkVO.der.CurHp * rate);
			// Cooldown is already spent even when the bonus truncates to zero.
			if(rtVal==0)
				return;
			UnityEngine.Debug.Log("比例扣血触发 原伤害:"+checkVO.damageVal+" 加成后："+(checkVO.damageVal+rtVal));
			checkVO.damageVal+=rtVal;
		}
	}
}
