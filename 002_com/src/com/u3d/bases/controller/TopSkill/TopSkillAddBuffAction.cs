/*
 * Adds a configured buff to a player enemy after an attack lands. It is gated by cooldown, an
 * optional level cap and a chance roll, and then shows the skill name as a floating label above
 * the target.
 */
using com.game.data;
using com.u3d.bases.display;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.u3d.bases.display.character;
using com.game.Public.Hud;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Buff;
using com.game.module.test;
namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillAddBuffAction : TopSkillBaseAction
	{
		public override void OnAttackOver(com.u3d.bases.display.BaseDisplay attacker, com.u3d.bases.display.BaseDisplay enemy, uint cutHp)
		{
			if(isCD)
				return;
			//条件判断
			PlayerVo ev = enemy.GetMeVoByType<PlayerVo>();
			if(ev==null)//不是玩家
				return;
			// A spcArg[0] of 0 turns the level cap off; with a cap of 50, enemies of level 51 or
			// higher are skipped.
			if(skillVO.spcArg[0]!=0&&ev.Level>skillVO.spcArg[0])//等级判断
				return;
			if(!CheckRate(skillVO.buff_condition))//概率判断
				return;
			// Cooldown starts only after every check has passed, so failed rolls can retry on the
			// next hit.
			StartCD();
			Debug.Log ("巅峰技能加buff："+skillVO.buff_id [0]+" lv:"+skillVO.buff_id [1]);
			// buff_id holds the buff id at index 0 and its level at index 1; the enemy must be an
			// ActionDisplay or this cast throws.
			Singleton<BuffMode>.Instance.AddBuff(
				(uint)skillVO.buff_id[0], 
				(uint)skillVO.buff_id[1],
				(com.u3d.bases.display.ActionDisplay)enemy, NeedSyn, attacker, 0u);
			
			//飘字
			Vector3 point = enemy.Controller.transform.position;
			// Lifts the label to the top of the target by adding its box collider height to the
			// ground position.
			point.y = (enemy as com.u3d.bases.display.ActionDisplay).BoxCollider.size.y + point.y;
			HeadInfoItemManager.Instance.ShowHeadInfo(skillVO.name,ColorConst.FIGHT_SHENGMING,point,4,HeadInfoItemType.TypePetTalentHp,2,36);
		}
	}
}
