/*
 * MonoBehaviour that owns a character's peak skills. Init, skipped on city maps, uses the factory
 * to build one action per entry in the player's topSkills, keyed by spcID, and queues those with a
 * cooldown for per-frame Loop. Attack code forwards damage checks and finished attacks to every
 * action, while dodge (id 40) and debuff resistance (id 41) are answered directly from their
 * records. baseControler must be set before Init.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game;
using com.game.Public.Hud;
using com.u3d.bases.controller.TopSkill;
using com.game.utils;
using Com.Game.Module.Buff;
namespace com.u3d.bases.controller
{
	public class TopSkillController : MonoBehaviour
	{
		public BaseControler baseControler;
		public Dictionary<int,TopSkillBaseAction> actionDic=new Dictionary<int, TopSkillBaseAction>();
		public ActionDisplay Me;
		public List<TopSkillBaseAction> loopList = new List<TopSkillBaseAction>();
		public void Init()
		{
			if(MapControl.isCityMap)
				return;
			
			PlayerVo playerVO = baseControler.Me.GetMeVoByType<PlayerVo>();
			for (int i = 0; i < playerVO.topSkills.Count; i++) 
			{
				SysSkillBaseVo skillvo = BaseDataMgr.instance.GetSysSkillBaseVo(playerVO.topSkills[i]);
				// Skills with spcID 0 have no special behaviour and get no action.
				if(skillvo.spcID==0)
					continue;
				TopSkillBaseAction action = TopSkillFactory.instance.GetSkill(skillvo.spcID);
				action.controller = this;
				action.skillVO = skillvo;
				// A later skill with the same spcID replaces the earlier one in the dictionary,
				// but both stay in loopList.
				actionDic[skillvo.spcID] = action;
				// Actions with zero cd never get Loop calls, so their Update hook and cooldown
				// never run.
				if(skillvo.cd>0)
				loopList.Add(action);
			}
		}

		public void OnAttackDamageCheck(TopSkillDamageCheckVO checkVO)
		{
			// Each action may raise checkVO.damageVal in turn, so later actions see earlier
			// bonuses.
			foreach (TopSkillBaseAction action in actionDic.Values) 
			{
				action.OnAttackDamageCheck(checkVO);
			}
		}

		public void OnAttackOver(BaseDisplay attacker,BaseDisplay enemy,uint cutHp)
		{
			foreach (TopSkillBaseAction action in actionDic.Values) 
			{
				action.OnAttackOver(attacker,enemy,cutHp);
			}
		}
		//巅峰技能miss判断
		public bool CheckMiss(BaseRoleVo aer)//进来的是攻击方的数据
		{
			if(actionDic.ContainsKey(40))
			{
				TopSkillBaseAction action = actionDic[40];
				// spcArg[1] is the attacker level cap and spcArg[0] the dodge chance; with a cap
				// of 60, an attacker of level 61 always hits.
				int lv = action.skillVO.spcArg[1];

				if(lv!=0&&aer.Level>lv)//等级判断 0为不起判断
					return false;

				// Unlike most actions, dodge has no cooldown and can pass on every attack.
				if(action.CheckRate(action.skillVO.spcArg[0]))
				{
					Debug.Log("巅峰技能成功闪避掉"+aer.Name+"的攻击");
					return true;
				}
			}
			return false;
		}
		//debuff 抗性
		public bool CheckDeBuffMiss(SysBuffVo buffVo,BaseDisplay attDisplay)
		{
			if(actionDic.ContainsKey(41))
			{
				TopSkillBaseAction action = actionDic[41];
				// spcArg[0] is the resistance chance, rolled on every incoming buff with no
				// cooldown.
				if(action.CheckRate(action.skillVO.spcArg[0]))
				{
					Debug.Log("巅峰技能debuff抗性 抵抗掉来自:"+attDisplay.GetMeVoByType<BaseRoleVo>().Name+"的buff:"+buffVo.name);
					return true;
				}
			}
			return false;
		}
		public void OnBeAttack()
		{
		}

		void Update()
		{
			int i = loopList.Count;
			// Walks the list from last to first, calling Loop once per action each frame.
			while(--i > -1){loopList[i].Loop();}
		}
	}
}
