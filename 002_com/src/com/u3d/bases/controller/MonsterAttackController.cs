/*
 * Runs a monster's queued actions and slowly refills its shield. Each frame, Update adds shield
 * once a second, then takes the head of AttackList when the monster stands or runs, and moves,
 * attacks or dies. While the monster is stiff, only a queued death at the head is acted on. In the
 * death state a queued death calls Death after 0.3 seconds. AddAttackList fills the queue, and
 * RecoveryShieldDef refills the shield faster under SheldLock.
 */
using System.Collections;
using System.Collections.Generic;
using com.u3d.bases.display.controler;
using com.game.vo;
using UnityEngine;
using com.game.module.fight;
using com.game.module.fight.vo;
using com.game.manager;
using com.game.consts;
using com.game;
using com.net;
using com.u3d.bases.display;
using com.u3d.bases.debug;
using com.game.data;

namespace com.u3d.bases.controller
{
	public class MonsterAttackController : AttackControllerBase
	{
		/// <summary>
		/// Time before which Update skips the next once-per-second shield tick.
		/// </summary>
		private float shielTime;

		public void RecoveryShieldDef ()
		{
			StartCoroutine (_RecoveryShieldDef ());
		}

		/// <summary>
		/// Adds one twentieth of shield_def (at least 1) per frame, capped at the maximum, so max 100 goes 0, 5,
		/// 10 … 100 in 20 frames. SheldLock stays true until the shield is full.
		/// </summary>
		private IEnumerator _RecoveryShieldDef ()
		{
			MonsterVo vo = MeController.Me.GetVo () as MonsterVo;
			vo.SheldLock = true;
			while (vo.CurSheldDef<vo.MonsterVO.shield_def) {
				int curSheldDef = vo.CurSheldDef + Mathf.Max (1, vo.MonsterVO.shield_def / 20);
				if (curSheldDef > vo.MonsterVO.shield_def) {
					curSheldDef = vo.MonsterVO.shield_def;
				}
				vo.CurSheldDef = curSheldDef;
				yield return 0;		
			}		
			vo.SheldLock = false;
		}

		private void Update ()
		{
		
			MonsterVo vo = MeController.Me.GetVo () as MonsterVo;
			// Only a shield that is above zero gains 5 points a second, up to shield_def. An empty
			// shield is left to RecoveryShieldDef.
			if (Time.time > shielTime) {
				shielTime = Time.time + 1;
				if (vo.CurSheldDef > 0) {
					vo.CurSheldDef += 5;
					if (vo.CurSheldDef > vo.MonsterVO.shield_def) {
						vo.CurSheldDef = vo.MonsterVO.shield_def;
					}
				}
			}
			// The head action is taken only while standing or running. In other states it stays
			// queued.
			if (AttackList.Count > 0) {
				if (MeController.ACTControler.State == ActionControler.Action_state_stand || MeController.ACTControler.State == ActionControler.Action_state_run) {
					CurVo = AttackList [0];
					AttackList.RemoveAt (0);

					switch (CurVo.ActionType) {
					case "run":
						MeController.MoveTo (CurVo.RunDestination.x, CurVo.RunDestination.y);
						break;
					case "death":
						MeController.DoDeath ();
						break;
					case "attack"://攻击
		
					// Returning drops this dequeued attack and also skips the death checks below
					// for this frame.
					if (vo.isNoUseSkill() || MeController.bStiff) {
							return;
					}

						MeController.Me.GoBase.transform.LookAt (CurVo.TargetPoint);
						if (MeController.ACTControler.State != 3) {
							MeController.SkillController.RequestUseSkill (0);
						} else {
							MeController.SkillController.RequestUseSkill (1);
						}
						break;
					}
				}
			}
		
			// While stiff, non-death actions wait. A death at the head clears the queue and kills
			// at once.
			if (AttackList.Count > 0) {
				if (MeController.ACTControler.State == ActionControler.Action_state_stiff_start || MeController.ACTControler.State == ActionControler.Action_state_stiff_to_stand) {
					CurVo = AttackList [0];
					if (CurVo.ActionType == "death") {
						AttackList.Clear ();
						MeController.DoDeath ();
					}
				}
			}
		
			// Invoke delays Death by 0.3 seconds once the death state is reached.
			if (AttackList.Count > 0 && MeController.ACTControler.State == ActionControler.Action_state_death) {
				CurVo = AttackList [0];
				if (CurVo.ActionType == "death") {
					AttackList.Clear ();
					Invoke ("Death", 0.3f);						
				}
			}
		}
		//actionVo actiontype:run,attack,death
		public override void AddAttackList (ActionVo vo, bool isPush = false)
		{
			//死亡动作等待播放
		
			MonsterVo mvo = MeController.Me.GetVo () as MonsterVo;
			// With HP at zero or below, only a death action is accepted.
			if (mvo != null && mvo.CurHp <= 0 && vo.ActionType != "death")
				return;
			if (AttackList == null) {
				AttackList = new List<ActionVo> ();
			}
			// A death replaces everything queued, so it is always the next action taken.
			if (vo.ActionType == "death") {
				AttackList.Clear ();
				AttackList.Add (vo);
				return;
			}
			if (MeController.ACTControler.State == ActionControler.Action_state_be_attacked && vo.ActionType == "injured")
				return;
			// isPush drops the current action and the queue. Otherwise actions are kept only while
			// standing or running, and are discarded in any other state.
			if (isPush) {
				CurVo = null;
				AttackList.Clear ();
				AttackList.Add (vo);
			} else {
				if (MeController.ACTControler.State == ActionControler.Action_state_stand || MeController.ACTControler.State == ActionControler.Action_state_run) {
					AttackList.Add (vo);
				}
			}
		}
	}
}
