/*
 * Plays a pet's queued actions one at a time. Update takes the head of AttackList when the entry
 * is a death or the pet is in state 0 or 1, then moves, dies or casts skill slot 0. A queued death
 * is handled separately in states 10, 12 and 15. AddAttackList makes a death replace the queue and
 * block later entries.
 */
using com.game;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using System;
using System.Collections.Generic;

namespace com.u3d.bases.controller
{
	public class PetAttackController : AttackControllerBase
	{
		private void Update()
		{
			// A death is taken even in the middle of another action. Types other than run, death
			// and attack are removed without any effect.
			if (base.AttackList.Count > 0 && (base.AttackList[0].ActionType == "death" || base.MeController.ACTControler.State == 0 || base.MeController.ACTControler.State == 1))
			{
				this.CurVo = base.AttackList[0];
				base.AttackList.RemoveAt(0);
				switch (base.CurVo.ActionType)
				{
				case "run":
					base.MeController.MoveTo(base.CurVo.RunDestination.x, base.CurVo.RunDestination.y, null);
					break;
				case "death":
					base.MeController.DoDeath();
					Singleton<ArenaControl>.Instance.OnePetDeath(base.MeController.Me as PetDisplay);
					if (AppMap.Instance.mapParser.MapVo.type == 3 && AppMap.Instance.mapParser.MapVo.subtype == 7)
					{
						Singleton<AdventureControl>.Instance.OnePetDeath(base.MeController.Me as PetDisplay);
					}
					break;
				case "attack":
					if (Math.Abs(base.CurVo.TargetPoint.x) > 0f)
					{
						// Uses direction 2 when the target's x is at or past the pet's, otherwise
						// 4. A TargetPoint x of exactly 0 leaves the facing unchanged.
						int num2 = (base.CurVo.TargetPoint.x >= base.MeController.Me.GoBase.transform.position.x) ? 2 : 4;
						base.MeController.Me.ChangeDire(num2);
					}
					base.MeController.SkillController.RequestUseSkill(0);
					break;
				}
			}
			if (base.AttackList.Count > 0 && (base.MeController.ACTControler.State == 10 || base.MeController.ACTControler.State == 12))
			{
				this.CurVo = base.AttackList[0];
				if (this.CurVo.ActionType == "death")
				{
					base.AttackList.Clear();
					base.MeController.DoDeath();
				}
			}
			if (base.AttackList.Count > 0 && base.MeController.ACTControler.State == 15)
			{
				this.CurVo = base.AttackList[0];
				if (this.CurVo.ActionType == "death")
				{
					base.AttackList.Clear();
					// Death is deferred by 0.3 s through Invoke.
					base.Invoke("Death", 0.3f);
				}
			}
		}

		/// <summary>
		/// A dead pet accepts only death, and a queued death blocks all later entries. Death or
		/// isPush replaces the queue, and injured is ignored in state 2. Other entries are appended
		/// only in states 0 and 1 and are dropped otherwise.
		/// </summary>
		public override void AddAttackList(ActionVo vo, bool isPush = false)
		{
			TrumpVo trumpVo = base.MeController.Me.GetVo() as TrumpVo;
			if (trumpVo != null && trumpVo.CurHp <= 0u && vo.ActionType != "death")
			{
				return;
			}
			if (base.AttackList == null)
			{
				base.AttackList = new List<ActionVo>();
			}
			if (base.AttackList.Count > 0 && base.AttackList[0].ActionType == "death")
			{
				return;
			}
			if (vo.ActionType == "death")
			{
				base.AttackList.Clear();
				base.AttackList.Add(vo);
				return;
			}
			if (base.MeController.ACTControler.State == 2 && vo.ActionType == "injured")
			{
				return;
			}
			if (isPush)
			{
				this.CurVo = null;
				base.AttackList.Clear();
				base.AttackList.Add(vo);
				return;
			}
			if (base.MeController.ACTControler.State == 0 || base.MeController.ACTControler.State == 1)
			{
				base.AttackList.Add(vo);
			}
		}
	}
}
