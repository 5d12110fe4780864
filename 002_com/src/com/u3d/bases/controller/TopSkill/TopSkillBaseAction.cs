using System;
using com.game.data;
using com.game.AI;
using com.u3d.bases.display;
using com.game.vo;
using com.u3d.bases.controller.action;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.Public.Hud;
using com.game.consts;
using com.u3d.bases.display.state;
using com.game.manager;
using com.game.utils;
using com.u3d.bases.display.ctrl;
using com.game.module.AI;
using com.game.module.AI.pathFinding;
using com.u3d.bases.display.move;
using com.u3d.bases.controller.anim;
using com.game.module.effect;
using com.u3d.bases.ai.map;
using com.game.module.battle;
using com.game.module.battle.players;
using com.game.module.role;
using com.game.module.newbie;
using com.game.vo.p2;
using com.game.robot;
using com.game.Public.Confirm;
using com.game.vo.p2.impl;
using com.game.module.exterior;
using com.game.module.mounts.data;
using com.game.module.core;
using com.game.module.BlackMarket;
using com.game.module.AI.call.mediator;
using com.game.module.guide;
using com.game;
using Com.Game.Module.Camp.Bobcat.Vo;
using com.game.module.AI.Action;
using com.game.module.AI.livingAction;
using com.u3d.bases.debug;
using Com.Game.Module.Mount;
using com.u3d.bases.terrain;
using com.game.module.screenEffect;
using Com.Game;
using Com.Game.Module.View;
using Com.Game.Events;
using com.game.module.graphicSetting;
using com.game.module.Arena;
using com.game.Public.Hud.HeadInfo;
using com.game.module.AI.impl;
using com.game.module.battle.data;
using com.game.Public;
using com.game.module;
using com.u3d.bases.display.vo;
using com.game.module.effect.utils;
using UnityEngineInternal;
using com.game.module.core.intercept;
using com.game.module.exam;
using Com.Game.Module.Skill;
using Com.Game.Module.SysSet;
using com.game.Public.Cmd;
using Com.Game.Config;
using com.u3d.bases.controller;
using UnityEngine;
using com.game.Public.com.game.Public.UI.IconSimple;
using Com.Game.Module.PlayerDisplay;
using Com.Game.Module.Pet;
using Com.Game.Module.MessageBox;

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
			return rt>1?1:rt;
		}
		public void StartCD()
		{
			isCD = true;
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
				return AppMap.Instance.mapParser.NeedSyn;
			}
		}

		public bool CheckRate(int rate)
		{
			return rate>MathUtils.Random();
		}
	}
}
