/*
 * Heals the owner by a share of the damage just dealt, gated by cooldown and chance, and clamps
 * the result to max HP. It shows the heal and, when syncing from the local player, reports it.
 */
using com.game.Public.Hud;
using com.game.consts;
using com.game.vo;
using com.game.manager;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillSuckHpAction : TopSkillBaseAction
	{
		public override void OnAttackOver(com.u3d.bases.display.BaseDisplay attacker, com.u3d.bases.display.BaseDisplay enemy, uint cutHp)
		{
			if(isCD)
				return;

			if(controller==null||controller.Me==null)
				return;
			//条件判断
			if(!CheckRate(skillVO.spcArg[0]))
				return;

			// Cooldown starts before the amount is computed, so a heal that rounds to zero still
			// spends it.
			StartCD();

			// spcArg[1] is in ten-thousandths: cutHp 800 with 1500 gives 120, truncated toward
			// zero.
			uint val = (uint)(cutHp*skillVO.spcArg[1]/10000f);
			if(val==0)
				return;
			
			PlayerVo vo = controller.Me.GetMeVoByType<PlayerVo>();
			if(vo.CurHp+val>vo.Hp) 
				vo.CurHp = vo.Hp;
			else 
				vo.CurHp+=val;
			ShowEffect(val);
			Debug.Log("巅峰技能吸血："+val);
			//加载控制
			if(NeedSyn&&attacker is MeDisplay)
				Singleton<SkillMode>.Instance.SendAbsorbHp(vo.Id,(byte)controller.Me.GetSkillSynType(),val);
		}

		public override void ShowEffect(object parm)
		{
			uint val = (uint)parm;

			// The label is placed above the owner's cloth object at its collider height.
			Vector3 point = controller.Me.GoCloth.transform.position;

			point.y = controller.Me.BoxCollider.size.y + point.y;

			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("PlayerDisplay_100")+val,ColorConst.FIGHT_SHENGMING,point,4,HeadInfoItemType.TypeAddHp,2,36);
		}
	}
}
