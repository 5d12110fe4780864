/*
 * Drains a fixed amount of MP from a type 100 enemy after an attack when a chance roll passes. It
 * then shows a blue label, and if the map needs sync and the attacker is the local player, it
 * sends the change.
 */
using com.u3d.bases.display;
using com.game.vo;
using com.game.Public.Hud;
using com.game.consts;
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.core;
using com.game.manager;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillReduceMPAction : TopSkillBaseAction
	{
		public override void OnAttackOver(com.u3d.bases.display.BaseDisplay attacker, com.u3d.bases.display.BaseDisplay enemy, uint cutHp)
		{
			// There is no cooldown check here, so every qualifying attack can roll.
			if(enemy==null||enemy.Type!=100)
				return;

			//条件判断
			if(!CheckRate(skillVO.spcArg[0]))
				return;

			uint val = (uint)skillVO.spcArg[1];
			if(val>0)
			{
				BaseRoleVo vo = enemy.GetMeVoByType<BaseRoleVo>();
				// Clamps at zero because subtracting from an unsigned value would wrap; CurMp 30
				// with val 50 becomes 0.
				if(vo.CurMp<val)
					vo.CurMp = 0;
				else
					vo.CurMp-=val;
				Debug.Log("巅峰技能消除对方法力值："+val);
				// The label and the sync message carry the configured val, not the amount actually
				// removed.
				ShowEffect(new Tuple<uint,ActionDisplay>(val,enemy as ActionDisplay));
				//加载控制
				if(NeedSyn&&attacker is MeDisplay)
				Singleton<SkillMode>.Instance.SendChangeOtherMp(vo.Id,(ushort)val);
			}
		}

		public override void ShowEffect(object parm)
		{
			Tuple<uint,ActionDisplay> acts = (Tuple<uint,ActionDisplay>)parm;
			ActionDisplay pd = acts.item2;

			if(pd!=null)
			{
				// Assumes the target has a base object and a box collider; only a null display is
				// skipped.
				Vector3 point = pd.GoBase.transform.position;
				point.y = pd.BoxCollider.size.y + point.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TopSkillReduceMPAction_100")+acts.item1,Color.blue,point,4,HeadInfoItemType.TypePetTalentMp,2,36);
			}
		}
	}
}
