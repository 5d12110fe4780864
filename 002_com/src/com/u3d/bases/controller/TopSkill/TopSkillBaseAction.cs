/*
 * Base for peak-skill behaviours. It holds the skill record and a cooldown timer that Loop
 * advances before calling the per-frame Update hook, and it offers empty virtual hooks for damage
 * checks, finished attacks, being attacked and effects. Subclasses call StartCD when they fire.
 * Once the elapsed time reaches the skill's cd, isCD clears and CDHandler runs.
 */
using System;
using com.game.data;
using com.u3d.bases.display;
using com.game.vo;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.Public.Hud;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.module.effect;
using com.game.module.battle;
using com.game.Public.Confirm;
using com.game;
using com.u3d.bases.debug;
using Com.Game;
using com.game.Public;
using com.game.module;
using com.u3d.bases.display.vo;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillBaseAction
	{
		public TopSkillController controller;

		private SysSkillBaseVo _skillVO;
		protected float cdTickTime;
		protected float cdTime;
		public bool isCD {get; protected set;}
		public SysSkillBaseVo skillVO 
		{
			get {return _skillVO;}
			// Setting the record also copies its cd, so GetCDRate has a divisor before the first
			// StartCD.
			set{_skillVO = value;cdTime=_skillVO.cd;}
		}
		public void Loop()
		{
			UpdateCD();
			Update();
		}
		public virtual void Update()
		{
			
		}
		private void UpdateCD()
		{
			if(isCD)
			{
				cdTickTime+=Time.deltaTime;
				// Ticking stops once the cooldown ends without resetting cdTickTime, so GetCDRate
				// then stays at 1.
				if(cdTickTime>=cdTime)
				{
					isCD = false;
					CDHandler();
				}
			}
		}

		public float GetCDRate()
		{
			float rt = cdTickTime/cdTime;
			// For example, 3 seconds into a 5 second cooldown gives 0.6; overruns are clamped to
			// 1.
			return rt>1?1:rt;
		}
		public void StartCD()
		{
			isCD = true;
			// cd is re-read at each start, so edits to the record apply to the next cooldown.
			cdTime = _skillVO.cd;
			cdTickTime = 0;
		}
		public  virtual void CDHandler()
		{
		}

		public  virtual void OnAttackDamageCheck(TopSkillDamageCheckVO checkVO)
		{

		}
		public virtual void OnAttackOver(BaseDisplay attacker,BaseDisplay enemy,uint cutHp)
		{

		}
		public virtual void OnBeAttack(BaseDisplay attacker,BaseDisplay enemy)
		{
		}

		public virtual void ShowEffect(object parm)
		{

		}

		public bool NeedSyn
		{
			get
			{
				// Read from the current map on every access rather than cached.
				return AppMap.Instance.mapParser.NeedSyn;
			}
		}

		public bool CheckRate(int rate)
		{
			// Passes when rate is greater than the value drawn by MathUtils.Random, so a larger
			// rate passes more often.
			return rate>MathUtils.Random();
		}
	}
}
