/*
 * Restores a fixed amount of the owner's HP whenever it is off cooldown, clamps it to max HP, and
 * shows the healed amount above the character.
 */
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.vo;
using com.game.Public.Hud;
using com.game.consts;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillHpUpAction : TopSkillBaseAction
	{
		public override void Update()
		{
			if(isCD)
				return;
			if(controller==null)
				return;
			if(controller.baseControler==null)
				return;

			BaseRoleVo vo = controller.baseControler.Me.GetMeVoByType<BaseRoleVo>();
			// Skipping when dead or already full means the cooldown does not start, so healing
			// fires at once after the next HP loss.
			if(vo.CurHp==0||vo.CurHp==vo.Hp)
				return;
			uint val = (uint)skillVO.spcArg[0];
			// With Hp 1000, CurHp 950 and val 100, the sum would pass the maximum, so CurHp is set
			// to 1000.
			if(vo.CurHp+val<vo.Hp)
				vo.CurHp+=val;
			else
				vo.CurHp = vo.Hp;
			// The label shows the configured amount, not the amount actually restored after
			// clamping.
			ShowEffect(val);
			StartCD();
		}

		public override void ShowEffect(object parm)
		{
			uint val = (uint)parm;
			ActionDisplay pd = controller.baseControler.Me as ActionDisplay;
			// No label is shown if the display, its base object or its collider is missing.
			if(pd==null||pd.GoBase==null||pd.BoxCollider==null)
				return;
			
			Vector3 point = pd.GoBase.transform.position;
			point.y = pd.BoxCollider.size.y + point.y;
			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TopSkillHpUpAction_100")+val,ColorConst.FIGHT_SHENGMING,point,4,HeadInfoItemType.TypeAddHp,2,36);
		}
	}
}
