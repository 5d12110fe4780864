/*
 * Runs a pet's talent skill and its passive special effects as a Unity component next to the pet's
 * ActionControler. Start reads the pet's TrumpVo, its master and the talent skill rows, then
 * creates the start and around effects. Update handles the body-change timeout and the revive
 * countdown, and once per second it runs the timed area and healing effects. The public hooks take
 * hit results, such as the attacker or the damage dealt or taken, and apply matching effects. Each
 * hook looks up an entry in _trumpVo.trumpSpecialEffects by an integer key and keeps its counters
 * and timestamps in that entry's value and effectTime fields. On maps where mapParser.NeedSyn is
 * set, many effects run only on the owner's client, which sends the resulting changes through
 * BuffControl or SkillMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using Com.Game.Module.Copy;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.GuildBattle;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Buff;
using Com.Game.Module.Trump;
using PCustomDataType;
using UnityEngine;

namespace com.u3d.bases.controller
{
	/// <summary>
	/// MeController must be assigned before Start runs, because Start reads the pet's data and
	/// display through it. The static helpers reach an instance through a pet display's
	/// Controller.trumpSkillController to roll rates.
	/// </summary>
	public class TrumpTalentSkillController : MonoBehaviour
	{
		public float LastAttackTime;
		public ActionControler MeController;
		/// <summary>
		/// The master's display and data, the pet's data and display, and the talent skill rows.
		/// Start fills all of them, and most methods read them, so those methods depend on Start
		/// having run.
		/// </summary>
		private PlayerDisplay _masterDisplay;
		private PlayerVo _masterVo;
		private TrumpVo _trumpVo;
		private PetDisplay _petDisplay;
		private SysSkillBaseVo _talentSkillVo;
		private SysSkillActionVo _talentSkillActionVo;

		private bool isAutoUse = false;

		private bool isFlying = false;
		/// <summary>
		/// True when the pet's master is the local player's MeVo. On synchronized maps it decides
		/// which client applies effects and sends their results.
		/// </summary>
		private bool _isMyPet = false;

		/// <summary>
		/// Start effects are created asynchronously in Start. LoadEffect collects them so OnDestroy
		/// can clear them along with the pet.
		/// </summary>
		private List<EffectControler> effects;

		/// <summary>
		/// The master's model and material paths are saved when a body change starts and written
		/// back when it ends.
		/// </summary>
		private string _orgClothUrl = string.Empty;
		private string _orgMapping = string.Empty;

		/// <summary>
		/// reliveTime is the full revive delay in seconds. reliveEndTime is the Time.time at which
		/// the pet revives, and 0 means no countdown is running.
		/// </summary>
		public float reliveTime = 1f;
		public float reliveEndTime = 0f;
		/// <summary>
		/// Time.time of the last once-per-second pass over the timed effects in Update.
		/// </summary>
		private float lastCheck = 0f;
		private int index = 0;

		private List<int> methods;

		// 反击
		private List<PHurt> damageList = new List<PHurt>();

		// 范围降攻
		private List<ActionDisplay> reduceAttackTargets = new List<ActionDisplay>();

		// 变身
		private bool _isChangeBody = false;
		/// <summary>
		/// Time.time at which the current body change ends. It is read only while _isChangeBody is
		/// set.
		/// </summary>
		private float bodyChangeEndtime = 0f;
		/// <summary>
		/// Set while the local player's changed model is loading. DoMyChangeBody ignores calls
		/// until ChangeBodyCallback clears it.
		/// </summary>
		public bool isChangeingBody = false;

		// 飞行
		private bool move = false;

		/// <summary>
		/// Destination of the fly-in run by Shoot, 1.6 units above the master.
		/// </summary>
		private Vector3 targetPos;

		private static vp_Timer.Callback delayCallback;

		/// <summary>
		/// Fly-in speed in units per second. UseTalentSkill2 sets it to speedMax, and Shoot lowers
		/// it each frame but never below speedMin.
		/// </summary>
		private float speed = 150;

		private float speedMin = 80f;

		private float speedMax = 400f;

		private float speedDelta = 35f;

		/// <summary>
		/// Start-to-target distance of the fly-in. Shoot divides the remaining distance by it to
		/// scale the pitch.
		/// </summary>
		private float distanceToTarget;

		// 完美分身
		private static uint minFollowId = 1;

		public void Start()
		{
			// The pet and master data are read first because the effect loop below and
			// AddAroundSkillEffect need MeController.Me and the special-effect table.
			// _talentSkillActionVo stays null when no talent skill row is found.
			_trumpVo = MeController.GetMeVoByType<TrumpVo>();
			_petDisplay = MeController.GetMeByType<PetDisplay>();
			_talentSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_trumpVo.talentSkill);
			if (_talentSkillVo != null)
			{
				_talentSkillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(_talentSkillVo.skill_group);
			}

			_masterVo = _trumpVo.MasterVo;
			_masterDisplay = _trumpVo.MasterDisplay;
			_isMyPet = _masterVo == MeVo.instance;
			effects = new List<EffectControler>();
			foreach (int type in _trumpVo.trumpSpecialEffects.Keys)
			{
				List<TrumpSpecialEffectVo> listVo = _trumpVo.trumpSpecialEffects[type];
				for (int i = 0; i < listVo.Count; i++)
				{
					if (listVo[i].startEffect > 0)
					{
						GameObject parentObj = MeController.Me.GoCloth;
						ActionDisplay display = MeController.Me as ActionDisplay;
						BoxCollider coll = display.BoxCollider;
						// Places the effect at the bottom of the collider in the cloth's scale,
						// raised by 0.1. For example, center.y 1, size.y 2 and scale 1.5 give (1 -
						// 1) * 1.5 + 0.1 = 0.1.
						float y = (coll.center.y - coll.size.y / 2) * display.GoCloth.transform.localScale.y;
						y += 0.1f;
						Vector3 offPos = new Vector3(0, y, 0);
						// Creation is asynchronous, so LoadEffect receives the object later.
						EffectMgr.Instance.CreateMainFollowEffect(listVo[i].startEffect.ToString(), parentObj, offPos, false, null, LoadEffect);
					}
				}
			}

			AddAroundSkillEffect();
		}

		private void LoadEffect(GameObject obj)
		{
			// Null results are dropped, so the list holds only effects that loaded.
			if (obj != null)
			{
				effects.Add(obj.GetComponent<EffectControler>());
			}
		}

		/// <summary>
		/// Shows the skill effect for every special-effect entry under any key whose skillId is
		/// above 0. It is called from Start and again from Relive.
		/// </summary>
		public void AddAroundSkillEffect()
		{
			foreach (int type in _trumpVo.trumpSpecialEffects.Keys)
			{
				List<TrumpSpecialEffectVo> listVo = _trumpVo.trumpSpecialEffects[type];
				for (int i = 0; i < listVo.Count; i++)
				{
					if (listVo[i].skillId > 0)
					{
						SysSkillBaseVo baseVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint) listVo[i].skillId);
						SysSkillActionVo actionVo = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", baseVo.skill_group);
						MeController.SkillController.ShowSkillEffect(actionVo, baseVo);
					}
				}
			}
		}

		/// <summary>
		/// A static counter shared by all instances that returns 1, 2, 3 and so on in call order.
		/// SplitFollow uses it to give each clone its own PlayerVo id.
		/// </summary>
		public static uint GetMinFollowId()
		{
			return minFollowId++;
		}

		/// <summary>
		/// Returns true for either argument.
		/// </summary>
		public bool CheckCanUseTalentSkill(bool bAuto)
		{
			return true;
		}

		/// <summary>
		/// Each frame runs three independent checks: the body-change timeout, the revive countdown
		/// while the pet has no HP, and otherwise a once-per-second pass over the timed effects.
		/// </summary>
		public void Update()
		{
			if (_isChangeBody && bodyChangeEndtime <= Time.time)
			{
				// The change is undone only when the master is gone or is in DEATH, IDLE or SHOW
				// state. In any other state, half AI is switched off and the check repeats on the
				// next frame.
				if (_masterDisplay == null || _masterDisplay.Controller == null || _masterDisplay.Controller.ACTControler.State == ActionState.DEATH || _masterDisplay.Controller.ACTControler.State == ActionState.IDLE ||
				    _masterDisplay.Controller.ACTControler.State == ActionState.SHOW)
				{
					DoMyChangeBody();
				}
				else
				{
					MeAiController meAi = _masterDisplay.Controller.AiController as MeAiController;
					if (meAi != null && meAi.isHalfAi)
					{
						meAi.SetHalfAi2(false, false);
					}
				}
			}

			if (_trumpVo.CurHp <= 0)
			{
				DoReliveLogic();
			}
			else
			{
				// lastCheck limits the area and heal checks to at most one run per second of game
				// time.
				if (Time.time - lastCheck >= 1)
				{
					lastCheck = Time.time;
					// On synchronized maps these effects are applied from the owner's client only.
					if (!AppMap.Instance.mapParser.NeedSyn || _isMyPet)
					{
						CheckScopeReduceAttack();
						CheckInternalAddHp();
						CheckInternalAddMasterHp();
						CheckInternalAddPetMasterHp();
					}
				}
			}
		}

		void DoReliveLogic()
		{
			// Revives once the countdown set by PetDead is over and the master is alive. While the
			// master has no HP nothing happens, so a pet whose timer has already run out revives
			// on the first frame after the master has HP again.
			if (reliveEndTime > 0 && reliveTime > 0 && _masterVo.CurHp > 0)
			{
				if (Time.time >= reliveEndTime)
				{
					Relive();
				}
				else
				{
					// For the local player's pet, the UI receives the remaining fraction and the
					// whole seconds rounded up. For example, reliveTime 5 with 3.2 s left gives
					// 0.64 and 4.
					float rt = reliveEndTime - Time.time;
					if (_masterVo.Id == MeVo.instance.Id)
					{
						Singleton<BattleView>.Instance.PetView.UpdatePetRelive((uint) _trumpVo.Id, rt / reliveTime, (int) Math.Ceiling(rt));
					}
				}
			}
		}

		public void Relive()
		{
			// Restores the pet to full HP in the idle action. CurHp is set and reliveEndTime is
			// cleared last, which stops Update from calling DoReliveLogic again.
			TrumpVo tVo = MeController.GetMeVoByType<TrumpVo>();
			if (_masterVo.Id == MeVo.instance.Id)
			{
				Singleton<TrumpControl>.Instance.SendHpChange(tVo.Id, tVo.Hp);
				Singleton<BattleView>.Instance.PetView.HidePetDead((uint) tVo.Id);
				PetDisplay petDisplay = MeController.Me as PetDisplay;
				if (petDisplay != null)
				{
					petDisplay.ShowReliveEffect();
				}
			}

			MeController.ACTControler.SetImmediately("idel");
			MeController.Me.ShowFootShadow(true);
			MeController.trumpSkillController.AddAroundSkillEffect();
			tVo.CurHp = tVo.Hp;
			reliveEndTime = 0;
		}

		public void PetDead()
		{
			// Starts the revive countdown from the current map's pet_revive, given in
			// milliseconds. For example, 5000 gives reliveEndTime = now + 5 and a displayed time
			// of 5. When pet_revive is 0 or less, reliveTime becomes 0, so DoReliveLogic does not
			// revive the pet, and the UI is shown with time 0.
			SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
			int time = 0;
			if (mapVo.pet_revive > 0)
			{
				reliveEndTime = Time.time + (mapVo.pet_revive / 1000f);
				reliveTime = mapVo.pet_revive / 1000f;
				time = (int) Math.Ceiling(reliveTime);
			}
			else
			{
				reliveTime = 0;
			}

			if (_masterVo.Id == MeVo.instance.Id && Singleton<BattleView>.Instance.PetView != null)
			{
				Singleton<BattleView>.Instance.PetView.ShowPetDead((uint) _trumpVo.Id, time);
			}
		}

		void CheckScopeReduceAttack()
		{
			// Entry 17 keeps buff intArg2 on every living, attackable enemy within intArg1
			// thousandths of a unit, with intArg3 as the second AddBuff argument. The buff is
			// removed when a tracked enemy leaves the range. For example, intArg1 3000 covers
			// enemies within 3 units.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(17))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[17][0];
				IList<ActionDisplay> enemies = MeController.SkillController.GetEnemyDisplay(null, false);
				foreach (ActionDisplay display in enemies)
				{
					BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
					if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
					{
						continue;
					}

					float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
					if (dis * 1000 > specVo.intArg1)
					{
						continue;
					}

					List<PBuff> buffs = enemyVo.MeBuff;
					bool hasBuff = false;
					for (int i = 0; i < buffs.Count; i++)
					{
						if (buffs[i].id == specVo.intArg2)
						{
							hasBuff = true;
							break;
						}
					}

					// Enemies that already carry this buff id are skipped and are not added to
					// reduceAttackTargets.
					if (hasBuff)
					{
						continue;
					}

					Singleton<BuffMode>.Instance.AddBuff((uint) specVo.intArg2, (uint) specVo.intArg3, display, false, MeController.Me);
					if (!reduceAttackTargets.Contains(display))
					{
						reduceAttackTargets.Add(display);
					}
				}

				// Walks backwards so that Remove does not shift entries that are still to be
				// visited. Enemies whose controller is gone are dropped without calling
				// RemoveBuff.
				for (int i = reduceAttackTargets.Count - 1; i >= 0; i--)
				{
					ActionDisplay display = reduceAttackTargets[i];
					if (display.Controller == null)
					{
						reduceAttackTargets.Remove(display);
						continue;
					}

					float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
					if (dis * 1000 > specVo.intArg1)
					{
						Singleton<BuffMode>.Instance.RemoveBuff((uint) specVo.intArg2, display, false);
						reduceAttackTargets.Remove(display);
					}
				}
			}
		}

		void CheckInternalAddHp()
		{
			// Entry 18 heals the pet every intArg1 ms while it is alive and below full HP, and
			// effectTime holds the time of the last heal. The amount is intArg3 as a flat value,
			// or, when intArg2 is 1, intArg3 ten-thousandths of max HP rounded up. For example, Hp
			// 5000 with intArg3 300 gives 150.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(18))
			{
				if (_trumpVo.CurHp <= 0 || _trumpVo.CurHp >= _trumpVo.Hp)
				{
					return;
				}

				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[18][0];
				if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
				{
					return;
				}

				specVo.effectTime = Time.time;
				int hp = specVo.intArg3;
				if (specVo.intArg2 == 1) // 按万分比
				{
					hp = (int) Math.Ceiling(_trumpVo.Hp * specVo.intArg3 / 10000f);
				}

				// The heal is reported through BuffControl with code 3 and the pet id, on the
				// owner's client only.
				if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
				{
					Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint) _trumpVo.Id, 1, (uint) hp);
				}

				// Clamps to max HP. For example, CurHp 4900 plus 150 on Hp 5000 ends at 5000, but
				// the popup still shows 150.
				if (_trumpVo.CurHp + hp < _trumpVo.Hp)
				{
					_trumpVo.CurHp += (uint) hp;
				}
				else
				{
					_trumpVo.CurHp = _trumpVo.Hp;
				}

				Vector3 pos = transform.position;
				pos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + pos.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_100") + hp, ColorConst.FIGHT_SHENGMING, pos, 4,
					HeadInfoItemType.TypePetTalentHp, 2f, 36);
			}
		}

		void CheckInternalAddMasterHp()
		{
			// Works like entry 18 but for entry 30: it heals the master based on the master's max
			// HP and reports the heal with code 2 and id 0.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(30))
			{
				if (_masterVo.CurHp <= 0 || _masterVo.CurHp >= _masterVo.Hp)
				{
					return;
				}

				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[30][0];
				if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
				{
					return;
				}

				specVo.effectTime = Time.time;
				int hp = specVo.intArg3;
				if (specVo.intArg2 == 1) // 按万分比
				{
					hp = (int) Math.Ceiling(_masterVo.Hp * specVo.intArg3 / 10000f);
				}

				if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
				{
					Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint) hp);
				}

				if (_masterVo.CurHp + hp < _masterVo.Hp)
				{
					_masterVo.CurHp += (uint) hp;
				}
				else
				{
					_masterVo.CurHp = _masterVo.Hp;
				}

				Vector3 pos = _masterDisplay.Controller.transform.position;
				pos.y = _masterDisplay.BoxCollider.size.y + pos.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_200") + hp, ColorConst.FIGHT_SHENGMING, pos, 4,
					HeadInfoItemType.TypePetTalentHp, 2f, 36);
			}
		}

		void CheckInternalAddPetMasterHp()
		{
			// Entry 31 heals the master and then the pet on one shared timer, each amount based on
			// that target's own max HP. The timer advances even when neither target needs healing,
			// whereas entries 18 and 30 wait until their target is hurt.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(31))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[31][0];
				if (Time.time - specVo.effectTime < specVo.intArg1 / 1000f)
				{
					return;
				}

				specVo.effectTime = Time.time;
				if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp)
				{
					int hp = specVo.intArg3;
					if (specVo.intArg2 == 1) // 按万分比
					{
						hp = (int) Math.Ceiling(_masterVo.Hp * specVo.intArg3 / 10000f);
					}

					if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
					{
						Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint) hp);
					}

					if (_masterVo.CurHp + hp < _masterVo.Hp)
					{
						_masterVo.CurHp += (uint) hp;
					}
					else
					{
						_masterVo.CurHp = _masterVo.Hp;
					}

					if (_masterDisplay != null && _masterDisplay.Controller != null)
					{
						Vector3 pos = _masterDisplay.Controller.transform.position;
						pos.y = _masterDisplay.BoxCollider.size.y + pos.y;
						HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_300") + hp, ColorConst.FIGHT_SHENGMING, pos, 4,
							HeadInfoItemType.TypePetTalentHp, 2f, 36);
					}
				}

				if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
				{
					int hp = specVo.intArg3;
					if (specVo.intArg2 == 1) // 按万分比
					{
						hp = (int) Math.Ceiling(_trumpVo.Hp * specVo.intArg3 / 10000f);
					}

					if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
					{
						Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint) _trumpVo.Id, 1, (uint) hp);
					}

					if (_trumpVo.CurHp + hp < _trumpVo.Hp)
					{
						_trumpVo.CurHp += (uint) hp;
					}
					else
					{
						_trumpVo.CurHp = _trumpVo.Hp;
					}

					Vector3 pos = transform.position;
					pos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + pos.y;
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_400") + hp, ColorConst.FIGHT_SHENGMING, pos, 4,
						HeadInfoItemType.TypePetTalentHp, 2f, 36);
				}
			}
		}

		void CheckInternalHurt()
		{
			// Entry 28 deals intArg3 flat damage to every living, attackable enemy within intArg2
			// thousandths of a unit. Here effectTime stores the next allowed time (now + intArg1
			// ms), not the last trigger time as in the heal checks.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(28))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[28][0];
				if (specVo.effectTime > Time.time)
				{
					return;
				}

				specVo.effectTime = Time.time + specVo.intArg1 / 1000f;
				IList<ActionDisplay> enemies = MeController.SkillController.GetEnemyDisplay(null, false);
				foreach (ActionDisplay display in enemies)
				{
					BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
					if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
					{
						continue;
					}

					float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
					if (dis * 1000 > specVo.intArg2)
					{
						continue;
					}


					// HP is floored at 0. A killed enemy gets a queued death action instead of a
					// HUD number.
					if (enemyVo.CurHp >= specVo.intArg3)
					{
						enemyVo.CurHp -= (uint) specVo.intArg3;
					}
					else
					{
						enemyVo.CurHp = 0;
					}

					if (enemyVo.CurHp == 0)
					{
						ActionVo attack = new ActionVo();
						attack.ActionType = "death";
						display.Controller.AttackController.AddAttackList(attack, true);
					}
					else
					{
						display.Controller.AiController.AddHudView(false, false, false, (int) specVo.intArg3, (int) enemyVo.CurHp, ColorConst.Blood);
						display.StartShowModelBeAttackedEffect();
					}
				}
			}
		}

		public bool IsSkillCdReady()
		{
			// Reads only the first cooldown slot of the pet's SkillController.
			return MeController.SkillController.LeftCdTimes[0] <= 0;
		}

		public void DoMyChangeBody()
		{
			// Toggles the master between its own model and the pet's model by rewriting ClothUrl
			// and Mapping and then applying the vo again with SetVo. The first call starts a
			// change that lasts spcArg[0] ms (8000 gives 8 s), and the next call reverts it. For
			// the local player, isChangeingBody blocks further calls until ChangeBodyCallback runs
			// after the load.
			if (isChangeingBody)
			{
				return;
			}

			if (_masterDisplay == null || _masterDisplay.GoBase == null)
			{
				return;
			}

			_isChangeBody = !_isChangeBody;
			if (_isChangeBody)
			{
				int[] useTimes = _talentSkillVo.spcArg;
				bodyChangeEndtime = Time.time + useTimes[0] / 1000f;
				
				_masterDisplay.ChangedBody = true;
				_masterDisplay.ChangeBodyPet = MeController.Me as PetDisplay;
				PlayerVo vo = _masterVo;
				// The original paths are saved before being overwritten so that the revert branch
				// can restore them.
				_orgClothUrl = vo.ClothUrl;
				_orgMapping = vo.Mapping;

				vo.ClothUrl = "Model/Monster/" + _trumpVo.SysTrump.model + "/Model/BIP.assetbundle";
				vo.Mapping = "Model/Monster/" + _trumpVo.SysTrump.model + "/FBX/Materials/" + _trumpVo.SysTrump.trump_res + ".assetbundle";
				if (vo == MeVo.instance)
				{
					isChangeingBody = true;
					vo.ModelLoadCallBack = ChangeBodyCallback;
				}
				else
				{
					vo.ModelLoadCallBack = null;
				}

				// The vo stores the ground position as X and Y, with Y taken from the transform's
				// z, so the reloaded model appears where the master stands. Walking is stopped
				// before SetVo.
				vo.X = _masterDisplay.Controller.transform.position.x;
				vo.Y = _masterDisplay.Controller.transform.position.z;
				(_masterDisplay.Controller as ActionControler).StopWalk(true);
				_masterDisplay.SetVo(vo);
			}
			else
			{
				// The revert branch clears the changed-body link and restores the saved paths. For
				// other players it keeps the load callback the change branch set, which is null.
				_masterDisplay.ChangedBody = false;
				_masterDisplay.ChangeBodyPet = null;
				PlayerVo vo = _masterVo;
				vo.ClothUrl = _orgClothUrl;
				vo.Mapping = _orgMapping;
				
				if (vo == MeVo.instance)
				{
					isChangeingBody = true;
					vo.ModelLoadCallBack = ChangeBodyCallback;
				}

				vo.X = _masterDisplay.Controller.transform.position.x;
				vo.Y = _masterDisplay.Controller.transform.position.z;
				(_masterDisplay.Controller as ActionControler).StopWalk(true);
				_masterDisplay.SetVo(vo);
			}
		}

		private void ChangeBodyCallback(BaseDisplay player)
		{
			// Runs after the local player's model loads. It passes the remaining change time to
			// the skill view, makes the player findable again, and restores half AI when the
			// half-auto system is on.
			Singleton<BattleView>.Instance.skillView.MeChangeBody(_masterDisplay.ChangedBody, bodyChangeEndtime - Time.time);
			isChangeingBody = false;
			(player as PlayerDisplay).NoBeFind = false;
			if (player is MeDisplay && Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				player.Controller.AiController.SetHalfAi(true);
			}

			// If the player died during the load, the die action is set on the next timer tick,
			// after checking HP again.
			if ((player as PlayerDisplay).GetMeVoByType<PlayerVo>().CurHp <= 0)
			{
				vp_Timer.In(0, () =>
				{
					if ((player as PlayerDisplay).GetMeVoByType<PlayerVo>().CurHp <= 0)
					{
						player.Controller.ACTControler.SetImmediately("die");
						player.Controller.Me.ShowFootShadow(false);
					}
				});
			}

			// While a win animation is waiting, a change still in effect is reverted first. That
			// revert loads again and calls back here, and on that second call ChangedBody is
			// false, so PlayWinAnim is scheduled.
			if (Singleton<AwardControl>.Instance.bWaitPlayWinAnim)
			{
				if (_masterDisplay.ChangedBody)
				{
					DoMyChangeBody();
				}
				else
				{
					vp_Timer.In(0, Singleton<AwardControl>.Instance.PlayWinAnim);
				}
			}
		}


		public void UseTalentSkill()
		{
			// Nothing happens when the master is missing or dead or the talent row is absent.
			// Cases 3, 4 and 6 and the buffs at the end run on the owner's client only on
			// synchronized maps. Case 34 always runs only for the local player's pet, while cases
			// 1 and 5 run on every client.
			if (_masterDisplay == null || _masterVo == null || _talentSkillVo == null ||
			    _masterVo.CurHp <= 0)
			{
				return;
			}

			switch (_talentSkillVo.spcID)
			{
				case 1: // 1.变身
					if (!Singleton<MapControl>.Instance.CanChangeBody)
					{
						return;
					}

					// For the local pet only, zooms the camera to 90 percent of the map zoom (zoom
					// 100 gives 0.9) and back after 0.2 s, with a shake, before the body change
					// that starts 0.5 s after the call.
					if (_isMyPet)
					{
						Singleton<MapControl>.Instance.MyCamera.ZoomCamera((Singleton<MapControl>.Instance.CurMapVo.zoom * 0.01f) * 0.9f, 0.2f);
						vp_Timer.In(0.2f, () =>
						{
							Singleton<MapControl>.Instance.MyCamera.ZoomCamera(Singleton<MapControl>.Instance.CurMapVo.zoom * 0.01f, 0.2f);
						}, null);

						CameraEffectManager.TweenShakeCamera(0.4f, 0.5f);
					}

					vp_Timer.In(0.5f, () => { DoMyChangeBody(); });
					break;
				case 3: // 3.仙精接力 对队友
					if (!AppMap.Instance.mapParser.NeedSyn || _isMyPet)
					{
						// The heal lands 1 s after the skill is used, so AddPlayerHp checks the
						// master again when it runs.
						vp_Timer.In(1, AddPlayerHp);
					}

					break;
				case 4: // 4.法魂传递 对队友
					if (!AppMap.Instance.mapParser.NeedSyn || _isMyPet)
					{
						vp_Timer.In(1, AddPlayerMp);
					}

					break;
				case 5: // 5.净化
					ClearDebuff();
					break;
				case 6: // 6.强化治疗
					if (!AppMap.Instance.mapParser.NeedSyn || _isMyPet)
					{
						AddSelfPlayerHp();
					}

					break;
				case 34: // 34.双冠水晶盾
					if (_isMyPet)
					{
						AddCrystalShield();
					}

					break;
				default:
					break;
			}
			
			//buff技能(回复受控方目标)
			if (!AppMap.Instance.mapParser.NeedSyn || _isMyPet)
			{
				// Applies the buffs to the pet with target codes 1 and 4 and to the master with
				// codes 3 and 4, passing the sync flag through.
				DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), AppMap.Instance.mapParser.NeedSyn, 1,
					MeController.Me);
				DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), AppMap.Instance.mapParser.NeedSyn, 4,
					MeController.Me);
				DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, AppMap.Instance.mapParser.NeedSyn, 3, MeController.Me);
				DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, AppMap.Instance.mapParser.NeedSyn, 4, MeController.Me);
			}
		}

		public void UseTalentSkill2()
		{
			// Shows the pet flying from the trump skill button to a point 1.6 units above the
			// master. The button's UI position becomes screen coordinates through the UI camera
			// and then world space through the main camera. With isAutoUse the pet snaps to the
			// target and FlyEnd runs after 0.2 s; otherwise Shoot animates the flight.
			isFlying = true;
			vp_Timer.CancelAll("TrumpTalentHide");
			Vector3 start_pos = Singleton<BattleView>.Instance.skillView.btnSkillTrump.view.transform.position;
			start_pos = Singleton<MapControl>.Instance.MyCamera.UiCamera.WorldToScreenPoint(start_pos);
			start_pos = Singleton<MapControl>.Instance.MyCamera.MainCamera.ScreenToWorldPoint(start_pos);
			Vector3 player_pos = _masterDisplay.GoBase.transform.position;
			Vector3 target_pos = new Vector3(player_pos.x, player_pos.y + 1.6f, player_pos.z);

			MeController.Me.GoBase.transform.position = start_pos;
			MeController.Me.GoBase.SetActive(true);
			if (isAutoUse)
			{
				MeController.Me.GoBase.transform.position = target_pos;

				vp_Timer.In(0.2f, FlyEnd);
			}
			else
			{
				distanceToTarget = Vector3.Distance(start_pos, target_pos);
				targetPos = target_pos;
				move = true;
				speed = speedMax;
				speedDelta = 3.5f;
				StartCoroutine(Shoot());
			}
		}

		public void FlyEnd()
		{
			// Clears the flying flag and cancels timers registered under the name
			// "TrumpTalentHide".
			isFlying = false;
			vp_Timer.CancelAll("TrumpTalentHide");
		}

		private IEnumerator Shoot()
		{
			// Each frame the pet faces the target, pitches slightly, and moves forward by
			// min(speed * deltaTime * 0.98, remaining distance). It then resets its local rotation
			// to identity. For example, speed 400 with deltaTime 0.02 moves 7.84 units, and the
			// next frame uses 365, falling by 35 each frame but never below 80.
			while (move)
			{
				MeController.Me.GoBase.transform.LookAt(targetPos);
				// angle is 45 degrees times the remaining fraction of the trip, but the clamp
				// holds the pitch at -1.5 degrees whenever more than one thirtieth of the trip
				// remains.
				float angle = Mathf.Min(1, Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos) / distanceToTarget) * 45;
				MeController.Me.GoBase.transform.rotation =
					MeController.Me.GoBase.transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -1.5f, 1.5f), 0, 0);

				float currentDist = Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos);
				float curY = MeController.Me.GoBase.transform.position.y;
				// Within 0.5 units the loop makes this last step and then stops, and FlyEnd runs
				// 0.2 s later.
				if (currentDist < 0.5f)
				{
					move = false;
					vp_Timer.In(0.2f, FlyEnd);
				}

				Vector3 newPos = Vector3.forward * Mathf.Min(speed * Time.deltaTime * 0.98f, currentDist);

				MeController.Me.GoBase.transform.Translate(newPos);

				MeController.Me.GoBase.transform.localRotation = Quaternion.identity;
				speed = speed - 35f;
				if (speed < speedMin)
				{
					speed = speedMin;
				}


				yield return null;
			}
		}

		private void ShowAddFightEnd(float time, float fromAlpha, float toAlpha)
		{
			// Replaces any TweenAlpha on the pet with a new one that fades once from fromAlpha to
			// toAlpha over the given time with BounceOut. The pet object is activated again when
			// the tween ends.
			TweenAlpha ta = MeController.Me.GoBase.GetComponent<TweenAlpha>();
			if (null != ta)
			{
				UnityEngine.Object.Destroy(ta);
			}

			ta = MeController.Me.GoBase.gameObject.AddComponent<TweenAlpha>();
			ta.from = fromAlpha;
			ta.to = toAlpha;
			ta.style = UITweener.Style.Once;
			ta.method = UITweener.Method.BounceOut;

			EventDelegate.Add(ta.OnEnd, () =>
			{
				MeController.Me.GoBase.SetActive(true);
			});
			ta.duration = time;
		}

		public void ClearBuff()
		{
			List<ActionDisplay> enemys = FindNearestEnemyInMapRange(4.0f);
			foreach ( ActionDisplay enemy in enemys)
			{
			}
		}

		public void ClearDebuff()
		{
			// Removes the master's debuffs through BuffMode with the BUFF_ALL_DEBUFF selector,
			// passing spcArg[0] as the third argument.
			int[] spcArg = _talentSkillVo.spcArg;
			Singleton<BuffMode>.Instance.RemoveAllBuff(_masterDisplay, Singleton<BuffMode>.Instance.BUFF_ALL_DEBUFF, spcArg[0]);
		}

		void SplitFollow()
		{
			// Spawns up to data_fixed clones of the master through PlayerMgr.addFollow. Each clone
			// gets a fresh id from GetMinFollowId and the master's stats scaled by data_per
			// ten-thousandths; for example, data_per 5000 on Hp 12000 gives 6000 HP. Fewer clones
			// appear when fewer neighbouring tiles are walkable.
			int percent = _talentSkillVo.data_per;
			int num = _talentSkillVo.data_fixed;
			int time = 0;
			List<Vector3> poses = GetFollowPoses(num);
			foreach (Vector3 pos in poses)
			{
				PlayerVo vo = new PlayerVo();
				vo.job = _masterVo.job;
				vo.Id = GetMinFollowId();
				vo.Name = _masterVo.Name;
				vo.sex = _masterVo.sex;
				vo.Level = _masterVo.Level;
				vo.WeaponId = _masterVo.WeaponId;
				// Multiplies before dividing, so results are truncated. For example, Att 999 at
				// 5000 gives 499.
				vo.FightPoint = (uint) (_masterVo.FightPoint * percent / 10000);
				vo.Hp = (uint) (_masterVo.Hp * percent / 10000);
				vo.CurHp = vo.Hp;
				vo.Mp = (uint) (_masterVo.Mp * percent / 10000);
				vo.CurMp = vo.Mp;
				vo.Att = (uint) (_masterVo.Att * percent / 10000);
				vo.Def = (uint) (_masterVo.Def * percent / 10000);
				vo.Hit = (uint) (_masterVo.Hit * percent / 10000);
				vo.Dodge = _masterVo.Dodge * percent / 10000;
				vo.Crit = (uint) (_masterVo.Crit * percent / 10000);
				vo.Flex = (uint) (_masterVo.Flex * percent / 10000);
				vo.HurtRe = (uint) (_masterVo.HurtRe * percent / 10000);
				vo.Speed = (uint) (_masterVo.Speed * percent / 10000);
				vo.mapId = AppMap.Instance.mapParser.MapId;
				vo.X = pos.x;
				vo.Y = pos.z;
				vo.followMasterId = _masterVo.Id;
				vo.followEndTime = Time.time + time;
				PlayerMgr.instance.addFollow(vo);
			}
		}

		List<Vector3> GetFollowPoses(int num)
		{
			// Returns up to num positions on the eight tiles around the master, in random order.
			// The master's x and z are scaled by 1.6070609 and truncated to tile indexes, and each
			// walkable neighbour's centre is scaled by 0.62225395 with y set to 0. For example, x
			// 10 gives tile 16, and the neighbour at tile 17 has centre x 17.5 * 0.62225395, about
			// 10.89.
			List<Vector3> poses = new List<Vector3>();
			List<Vector3> canPoses = new List<Vector3>();
			float x = _masterDisplay.GoBase.transform.position.x;
			float y = _masterDisplay.GoBase.transform.position.z;
			int tileX = (int) (x * 1.6070609f);
			int tileY = (int) (y * 1.6070609f);
			for (int ox = -1; ox <= 1; ox++)
			{
				for (int oy = -1; oy <= 1; oy++)
				{
					if ((ox != 0 || oy != 0) && AppMap.Instance.mapParser.isCanMoveByTile(tileX + ox, tileY + oy))
					{
						x = (tileX + ox + 0.5f) * 0.62225395f;
						y = (tileY + oy + 0.5f) * 0.62225395f;
						canPoses.Add(new Vector3(x, 0, y));
					}
				}
			}

			List<Vector3> ranPoses = new List<Vector3>();
			foreach (Vector3 pos in canPoses)
			{
				// Inserting each position at an index drawn by MathUtils.Random(Count + 1)
				// randomizes the order before the first num positions are taken.
				ranPoses.Insert(MathUtils.Random(ranPoses.Count + 1), pos);
			}

			foreach (Vector3 pos in ranPoses)
			{
				poses.Add(pos);
				if (poses.Count >= num)
				{
					return poses;
				}
			}

			return poses;
		}

		List<ActionDisplay> FindNearestEnemyInMapRange(float range)
		{
			// Returns every living candidate within the range, scaled by 0.62225395, of this
			// controller, without sorting by distance. Squared distances are compared, so range 4
			// becomes about 2.49 and is checked against 6.19.
			range = 0.62225395f * range;
			Vector3 pos = MeController.transform.position;

			List<ActionDisplay> targets = new List<ActionDisplay>();
			IList<ActionDisplay> enemys = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();
			// When this controller's vo id matches the local player's, the other players join the
			// monsters as candidates; otherwise the local player does.
			if (MeController.GetMeVo().Id == AppMap.Instance.me.GetVo().Id)
			{
				foreach (PlayerDisplay info in AppMap.Instance.playerList)
				{
					if (info != AppMap.Instance.me)
					{
						enemys.Add(info);
					}
				}
			}
			else
			{
				enemys.Add(AppMap.Instance.me);
			}


			foreach (ActionDisplay display in enemys)
			{
				if (display.GetMeVoByType<BaseRoleVo>().CurHp == 0)
				{
					continue;
				}

				float dist = (display.Controller.transform.position - pos).sqrMagnitude;
				if (dist <= range * range)
				{
					targets.Add(display);
				}
			}

			return targets;
		}

		void AddPlayerHp()
		{
			// Heals the master by Hp * data_per / 10000 + data_fixed, truncated. For example, Hp
			// 10000, data_per 1000 and data_fixed 200 give 1200. The new value is clamped to max
			// HP, but the popup and the reported amount use the unclamped 1200.
			if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
			{
				return;
			}

			int hp = (int) (_masterVo.Hp * _talentSkillVo.data_per / 10000f + _talentSkillVo.data_fixed);
			uint newHp = (uint) (_masterVo.CurHp + hp);
			_masterVo.CurHp = newHp < _masterVo.Hp ? newHp : _masterVo.Hp;
			ShowMasterAddHp(hp);
			// Plays the first target effect id of the action row on the master when the row lists
			// any.
			uint[] tar_effIds = _talentSkillActionVo.tar_eff;
			if (tar_effIds != null && tar_effIds.Length > 0)
			{
				Effect ef = new Effect()
				{
					URL = UrlUtils.GetSkillEffectUrl(tar_effIds[0].ToString()),
					BasePosition = _masterDisplay.GoBase.transform.position,
					Target = _masterDisplay.GoBase,
					NeedCache = true,
				};
				EffectMgr.Instance.CreateSkillEffect(ef);
			}
			

			if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
			{
				Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint) hp);
			}
		}

		void AddSelfPlayerHp()
		{
			// Uses the AddPlayerHp formula to heal the master and then the pet, each based on its
			// own max HP. Each part runs only when its target is alive and below full HP. Master
			// heals are reported with code 2, and pet heals with code 3 and the pet id.
			if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp && _masterDisplay != null && _masterDisplay.GoBase != null)
			{
				int hp = (int) (_masterVo.Hp * _talentSkillVo.data_per / 10000f + _talentSkillVo.data_fixed);
				uint newHp = (uint) (_masterVo.CurHp + hp);
				_masterVo.CurHp = newHp < _masterVo.Hp ? newHp : _masterVo.Hp;

				ShowMasterAddHp(hp);
				uint[] tar_effIds = _talentSkillActionVo.tar_eff;
				if (tar_effIds != null && tar_effIds.Length > 0)
				{
					Effect ef = new Effect()
					{
						URL = UrlUtils.GetSkillEffectUrl(tar_effIds[0].ToString()),
						BasePosition = _masterDisplay.GoBase.transform.position,
						Target = _masterDisplay.GoBase,
						NeedCache = true,
					};
					EffectMgr.Instance.CreateSkillEffect(ef);
				}
				if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
				{
					Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint) hp);
				}
				
			}

			if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
			{
				int hp = (int) (_trumpVo.Hp * _talentSkillVo.data_per / 10000f + _talentSkillVo.data_fixed);
				uint newHp = (uint) (_trumpVo.CurHp + hp);
				_trumpVo.CurHp = newHp < _trumpVo.Hp ? newHp : _trumpVo.Hp;
				
				ShowMasterAddHp(hp, false);
				PetDisplay display = MeController.GetMeByType<PetDisplay>();
				uint[] tar_effIds = _talentSkillActionVo.tar_eff;
				if (tar_effIds != null && tar_effIds.Length > 0)
				{
					Effect ef = new Effect()
					{
						URL = UrlUtils.GetSkillEffectUrl(tar_effIds[0].ToString()),
						BasePosition = display.GoBase.transform.position,
						Target = display.GoBase,
						NeedCache = true,
					};
					EffectMgr.Instance.CreateSkillEffect(ef);
				}
				if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
				{
					Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint) _trumpVo.Id, 1, (uint) hp);
				}
			}
		}

		void AddCrystalShield()
		{
			// Creates a shield at the master's position through CrystalShieldMgr. A null result
			// means no shield was added, and nothing is sent.
			CrystalShieldItem item = CrystalShieldMgr.instance.addShield(_masterVo.Id, (uint)_talentSkillVo.id, _masterDisplay.GoBase.transform.position);
			if (item == null) return;
			if (AppMap.Instance.mapParser.NeedSyn)
			{
				// On synchronized maps the position is sent as tile indexes, scaled by 1.6070609
				// as in GetFollowPoses and truncated to ushort.
				ushort x = (ushort) (_masterDisplay.GoBase.transform.position.x * 1.6070609f);
				ushort y = (ushort) (_masterDisplay.GoBase.transform.position.z * 1.6070609f);
				Singleton<SkillMode>.Instance.AddCrystalShield((uint) item.skillId, (uint) _trumpVo.Id, x, y, item.MaxHp);
			}
		}

		void AddPlayerMp()
		{
			// Restores the master's mana in the same way AddPlayerHp restores HP: Mp * data_per /
			// 10000 + data_fixed, clamped to Mp. The popup uses the master's transform position
			// without the collider height, and no sync message is sent.
			if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
			{
				return;
			}

			int mp = (int) (_masterVo.Mp * _talentSkillVo.data_per / 10000f + _talentSkillVo.data_fixed);
			uint newMp = (uint) (_masterVo.CurMp + mp);
			_masterVo.CurMp = newMp < _masterVo.Mp ? newMp : _masterVo.Mp;
			Vector3 pos = _masterDisplay.Controller.transform.position;
			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_700")+mp, ColorConst.FIGHT_FALI, pos, 4, HeadInfoItemType.TypePetTalentMp, 1.4f, 36);
			uint[] tar_effIds = _talentSkillActionVo.tar_eff;
			if (tar_effIds != null && tar_effIds.Length > 0)
			{
				Effect ef = new Effect()
				{
					URL = UrlUtils.GetSkillEffectUrl(tar_effIds[0].ToString()),
					BasePosition = _masterDisplay.GoBase.transform.position,
					Target = _masterDisplay.GoBase,
					NeedCache = true,
				};
				EffectMgr.Instance.CreateSkillEffect(ef);
			}
		}

		void ShowMasterAddHp(int addHp, bool isMaster = true)
		{
			// Shows a heal popup above the master, or above the pet when isMaster is false, raised
			// by the collider height.
			Vector3 pos;
			if (isMaster)
			{
				pos = _masterDisplay.GoBase.gameObject.transform.position;
				pos.y = _masterDisplay.BoxCollider.size.y + pos.y;
			}
			else
			{
				PetDisplay petDisplay = MeController.GetMeByType<PetDisplay>();
				pos = petDisplay.GoBase.gameObject.transform.position;
				pos.y = petDisplay.BoxCollider.size.y + pos.y;
			}
			
			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_800") + addHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
		}

		void ShowTargetEffect()
		{
			// Plays the first target effect of the talent action from the pet's position toward
			// the master's controller object.
			uint[] ids = _talentSkillActionVo.tar_eff;
			if (ids.Length > 0)
			{
				string url = ids[0].ToString();
				
				Vector3 pos = MeController.transform.position;
				GameObject playerTarget = _masterDisplay.Controller.gameObject;
				Effect ef = new Effect()
				{
					URL = UrlUtils.GetSkillEffectUrl(url),
					BasePosition = MeController.transform.position,
					Offset = new Vector3(0, 0, 0),
					Target = playerTarget,
					Zoom = 1,
					EulerAngles = new Vector3(0, 0, 0),
					NeedCache = true,
				};
				EffectMgr.Instance.CreateSkillEffect(ef);
			}
		}

		void MakePlayerUnBeatable()
		{
			// Only shows a popup 1 unit above the pet; no combat state changes here.
			int hp = _talentSkillVo.data_fixed;
			Vector3 pos = MeController.transform.position;
			pos.y += 1;
			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_900"), ColorConst.FIGHT_JINGBI, pos, 4, HeadInfoItemType.TypePetTalentUnbeatable, 3f, 42);
		}

		/// <summary>
		/// 宠物攻击目标后
		/// </summary>
		/// <param name="petDisplay">宠物显示对象</param>
		/// <param name="trumpVo">宠物信息</param>
		/// <param name="enemyDisplay">目标显示对象</param>
		/// <param name="enemyVo">目标信息</param>
		public void PetAttackOther(PetDisplay petDisplay, TrumpVo trumpVo, ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
		{
			// Rolls the entry-12 buffs whose target code is 2 onto the enemy, drains mana from
			// enemies of Type 100 through entry 14, and counts the attack in entry 20's value,
			// which CheckCrit consumes.
			AddSpecBuff(enemyDisplay, trumpVo, 2);

			if (enemyVo.Type == 100 && trumpVo.trumpSpecialEffects.ContainsKey(14))
			{
				ReduceEnemyMagic(trumpVo.trumpSpecialEffects[14][0], enemyDisplay, enemyVo);
			}

			if (trumpVo.trumpSpecialEffects.ContainsKey(20))
			{
				TrumpSpecialEffectVo spec = trumpVo.trumpSpecialEffects[20][0];
				spec.value++;
			}
		}

		/// <summary>
		/// 攻击受到伤害后
		/// </summary>
		/// <param name="attackDisplay">攻击者</param>
		/// <param name="cutHp">宠物受到的伤害值</param>
		public void PetBeAttack(ActionDisplay attackDisplay, uint cutHp)
		{
			if (attackDisplay == null || _trumpVo == null)
			{
				return;
			}

			// The entry-15 hit counter always advances, the shield effects run only on
			// unsynchronized maps, and reflection runs last. CheckScopeRehurt and
			// CheckReflectDamage both clear and reuse damageList.
			CheckScopeRehurt();

			if (!AppMap.Instance.mapParser.NeedSyn)
			{
				CheckHurtAddShieldMissBuff(cutHp, attackDisplay);
				CheckHurtAddShieldBuff(cutHp);
			}

			CheckReflectDamage(attackDisplay, cutHp);
		}

		/// <summary>
		/// 添加精灵后增加的buff
		/// </summary>
		/// <param name="display">目标</param>
		/// <param name="trumpVo">精灵数据</param>
		/// <param name="target">0为全部 1为主人 2为宠物</param>
		public void AddSpecBuff(ActionDisplay display, TrumpVo trumpVo, int target)
		{
			// Each entry-12 item whose intArg3 equals target is rolled separately with
			// CheckTrumpRate, so several buffs can land from one call.
			if (!trumpVo.trumpSpecialEffects.ContainsKey(12))
			{
				return;
			}

			List<TrumpSpecialEffectVo> listSpec = trumpVo.trumpSpecialEffects[12];
			for (int i = 0; i < listSpec.Count; i++)
			{
				if (listSpec[i].intArg3 != target)
				{
					continue;
				}

				if (CheckTrumpRate(listSpec[i].rate))
				{
					Singleton<BuffMode>.Instance.AddBuff((uint) listSpec[i].intArg1, (uint) listSpec[i].intArg2, display, false, MeController.Me);
					Vector3 pos = display.Controller.transform.position;
					pos.y = display.BoxCollider.size.y + pos.y;
					HeadInfoItemManager.Instance.ShowHeadInfo(listSpec[i].strArg, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
				}
			}
		}

		/// <summary>
		/// 吸血
		/// </summary>
		/// <param name="petDisplay">宠物</param>
		/// <param name="trumpVo">宠物数据</param>
		/// <param name="cutHp">对敌方造成的伤害值</param>
		public void BloodSucking(PetDisplay petDisplay, TrumpVo trumpVo, uint cutHp)
		{
			// On a passed roll, heals the pet by cutHp * intArg1 / 10000 rounded up; for example,
			// cutHp 1234 at 500 gives 62. The roll is made before the full-HP check.
			if (!trumpVo.trumpSpecialEffects.ContainsKey(13) || trumpVo.CurHp <= 0)
			{
				return;
			}

			TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[13][0];
			if (CheckTrumpRate(specVo.rate))
			{
				uint hp = (uint) Math.Ceiling(cutHp * specVo.intArg1 / 10000f);
				if (trumpVo.CurHp >= trumpVo.Hp)
				{
					return;
				}

				if (trumpVo.CurHp + hp >= trumpVo.Hp)
				{
					trumpVo.CurHp = trumpVo.Hp;
				}
				else
				{
					trumpVo.CurHp += hp;
				}

				Vector3 pos = petDisplay.Controller.transform.position;
				pos.y = petDisplay.BoxCollider.size.y + pos.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1000") + hp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
			}
		}

		/// <summary>
		/// 降低目标法力
		/// </summary>
		/// <param name="specVo">特效信息</param>
		/// <param name="enemyDisplay">目标</param>
		/// <param name="enemyVo">目标信息</param>
		public void ReduceEnemyMagic(TrumpSpecialEffectVo specVo, ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
		{
			if (!CheckTrumpRate(specVo.rate))
			{
				return;
			}

			// Drains at most intArg1 mana and never goes below 0. For example, CurMp 30 with
			// intArg1 50 drains 30, and an enemy with no mana shows nothing.
			int val = Math.Min(specVo.intArg1, (int) enemyVo.CurMp);
			if (val <= 0)
			{
				return;
			}

			enemyVo.CurMp -= (uint) val;

			Vector3 pos = enemyDisplay.Controller.transform.position;
			pos.y = enemyDisplay.BoxCollider.size.y + pos.y;
			HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1100") + val, Color.blue, pos, 4, HeadInfoItemType.TypePetTalentMp, 2f, 36);

			// 如果是玩家则同步到服务器
			if (enemyVo.Type == 100)
			{
				// Only PvP maps, guild war maps and king war rank maps send the change.
				if (AppMap.Instance.mapParser.IsPVPMap || Singleton<GuildBattleMode>.Instance.IsGuildWarMap() || AppMap.Instance.mapParser.IsKingWarRank)
				{
					Singleton<SkillMode>.Instance.SendChangeOtherMp(enemyVo.Id, (ushort) val);
				}
			}
		}

		void CheckScopeRehurt()
		{
			// Entry 15 counts hits taken in its value field. On the intArg1-th hit the counter
			// resets, and intArg2 damage is split evenly, rounded up, among living, attackable
			// enemies within intArg3 thousandths of a unit; for example, 1000 over 3 targets deals
			// 334 each. effects[0] plays on every trigger, and effects[1] plays only when a target
			// was found.
			if (_trumpVo == null || _trumpVo.trumpSpecialEffects == null)
			{
				return;
			}

			if (!_trumpVo.trumpSpecialEffects.ContainsKey(15))
			{
				return;
			}

			TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[15][0];
			specVo.value++;
			if (specVo.value >= specVo.intArg1)
			{
				specVo.value = 0;
				if ((specVo.effects != null) && specVo.effects[0] > 0)
				{
					Effect ef = new Effect()
					{
						URL = UrlUtils.GetMainEffectUrl(specVo.effects[0].ToString()),
						AutoDestroy = true,
						BasePosition = transform.position,
					};
					EffectMgr.Instance.CreateSkillEffect(ef);
				}

				IList<ActionDisplay> enemies = MeController.SkillController.GetEnemyDisplay(null, false);
				List<ActionDisplay> targets = new List<ActionDisplay>();
				foreach (ActionDisplay display in enemies)
				{
					BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
					if (display.Controller == null || enemyVo.CurHp == 0 || enemyVo.isNoBeAttack())
					{
						continue;
					}

					float dis = Vector3.Distance(transform.position, display.Controller.transform.position);
					if (dis * 1000 > specVo.intArg3)
					{
						continue;
					}

					targets.Add(display);
				}

				if (targets.Count == 0)
				{
					return;
				}

				if ((specVo.effects != null) && specVo.effects[1] > 0)
				{
					Effect ef = new Effect()
					{
						URL = UrlUtils.GetMainEffectUrl(specVo.effects[1].ToString()),
						Offset = new Vector3(0, 0.55f, 0),
						Target = _petDisplay.GoBase,
						Zoom = 1,
						EulerAngles = Vector3.zero,
						NeedCache = true,
					};
					EffectMgr.Instance.CreateSkillEffect(ef);
				}

				Vector3 pos = _petDisplay.Controller.transform.position;
				pos.y = _petDisplay.BoxCollider.size.y + pos.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1200"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
				// The visuals above run on every client. From here on, on synchronized maps only
				// the owner applies the damage and collects one PHurt per target to send as one
				// list.
				damageList.Clear();

				if (AppMap.Instance.mapParser.NeedSyn && !_isMyPet)
				{
					return;
				}

				int hurt = (int) Math.Ceiling(1f * specVo.intArg2 / targets.Count);
				foreach (ActionDisplay display in targets)
				{
					BaseRoleVo enemyVo = display.GetMeVoByType<BaseRoleVo>();
					if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
					{
						PHurt damage = DamageCheck.Instance.GetSkillPDamage(enemyVo, _petDisplay, (uint) hurt);
						damageList.Add(damage);
					}

					if (enemyVo.CurHp >= hurt)
					{
						enemyVo.CurHp -= (uint) hurt;
					}
					else
					{
						enemyVo.CurHp = 0;
					}

					if (enemyVo.CurHp == 0)
					{
						ActionVo attack = new ActionVo();
						attack.ActionType = "death";
						display.Controller.AttackController.AddAttackList(attack, true);
					}
					else
					{
						display.StartShowModelBeAttackedEffect();
						display.Controller.AiController.AddHudView(false, false, false, (int) hurt, (int) enemyVo.CurHp, Color.yellow);
					}
				}

				if (damageList.Count > 0)
				{
					Singleton<SkillMode>.Instance.SendHeroSkillDamageList(damageList);
				}
			}
		}

		/// <summary>
		/// 增加盾血
		/// </summary>
		/// <param name="cutHp">宠物受到的伤害值</param>
		void CheckHurtAddShieldBuff(uint cutHp)
		{
			// Entry 16: a passed roll applies buff intArg1/intArg2 to the pet and loads a pool of
			// intArg3 HP that lasts the buff's last_val ms. While the pool lasts, each hit gives
			// back min(pool, cutHp); a pool of 500 with hits of 200 and then 400 returns 200 and
			// 300 and empties. A roll that passes on a hit refills the pool before that hit spends
			// it.
			if (_trumpVo == null || _trumpVo.CurHp <= 0)
			{
				return;
			}

			if (_trumpVo.trumpSpecialEffects.ContainsKey(16))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[16][0];
				if (CheckTrumpRate(specVo.rate))
				{
					SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint) specVo.intArg1, (uint) specVo.intArg2);
					specVo.value = specVo.intArg3;
					specVo.effectTime = Time.time + buffVo.last_val / 1000f;
					Singleton<BuffMode>.Instance.AddBuff((uint) specVo.intArg1, (uint) specVo.intArg2, _petDisplay, false, MeController.Me);
					Vector3 pos = _petDisplay.Controller.transform.position;
					pos.y = _petDisplay.BoxCollider.size.y + pos.y;
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1300"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypeNormal, 2f, 36);
				}

				if (Time.time <= specVo.effectTime && specVo.value > 0 && cutHp > 0)
				{
					uint delHp = (uint) Math.Min(specVo.value, cutHp);
					specVo.value -= (int) delHp;
					if (_trumpVo.CurHp + delHp < _trumpVo.Hp)
					{
						_trumpVo.CurHp += delHp;
					}
					else
					{
						_trumpVo.CurHp = _trumpVo.Hp;
					}

					Vector3 pos = _petDisplay.Controller.transform.position;
					pos.y = _petDisplay.BoxCollider.size.y + pos.y;
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1400")+delHp, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentMp, 2f, 36);
				}
			}
		}

		void CheckHurtAddShieldMissBuff(uint cutHp, BaseDisplay attackDisplay)
		{
			// Entry 19: a passed roll applies buff intArg1/intArg2 to the pet, with the attacker
			// passed as the source, and arms intArg3 charges until the buff's last_val ms run out.
			// CheckHurtAddShieldMiss spends the charges.
			if (_trumpVo == null || _trumpVo.CurHp <= 0)
			{
				return;
			}

			if (_trumpVo.trumpSpecialEffects.ContainsKey(19))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[19][0];
				if (_petDisplay.Controller.trumpSkillController.CheckTrumpRate(specVo.rate))
				{
					SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint) specVo.intArg1, (uint) specVo.intArg2);
					specVo.value = specVo.intArg3;
					specVo.effectTime = Time.time + buffVo.last_val / 1000f;
					Singleton<BuffMode>.Instance.AddBuff((uint) specVo.intArg1, (uint) specVo.intArg2, _petDisplay, false, attackDisplay);
					Vector3 pos = _petDisplay.Controller.transform.position;
					pos.y = _petDisplay.BoxCollider.size.y + pos.y;
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1500"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentMp, 2f, 36);
				}
			}
		}

		public static bool CheckHurtAddShieldMiss(TrumpVo trumpVo)
		{
			// While entry 19 is armed and unexpired, returns true and spends one charge. When the
			// last charge is spent, the buff is removed from the pet found by id; for example, 3
			// charges give true three times and then false.
			if (trumpVo.trumpSpecialEffects.ContainsKey(19))
			{
				TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[19][0];
				if (specVo.effectTime >= Time.time && specVo.value > 0)
				{
					specVo.value--;
					ActionDisplay display = AppMap.Instance.GetPet(trumpVo.Id.ToString());
					if (specVo.value <= 0 && display != null)
					{
						Singleton<BuffMode>.Instance.RemoveBuff((uint) specVo.intArg1, display, false);
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 检测暴击(目标算)
		/// </summary>
		public static bool CheckCrit(TrumpVo trumpVo)
		{
			// Sets critType and critRatio on the vo for CheckShowCrit to read. Entry 20 is checked
			// first: once intArg1 attacks have been counted, it fires with ratio intArg2 / 1000
			// (1500 gives 1.5) and type 2, and the count restarts. Otherwise entry 21 rolls its
			// rate for ratio intArg1 / 1000 and type 1. If both fail, the type is 0 and the ratio
			// is 1.
			if (trumpVo.trumpSpecialEffects.ContainsKey(20))
			{
				TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[20][0];
				if (specVo.value >= specVo.intArg1)
				{
					trumpVo.critRatio = specVo.intArg2 / 1000.0f;
					specVo.value = 0;
					trumpVo.critType = 2;
					return true;
				}
			}

			if (trumpVo.trumpSpecialEffects.ContainsKey(21))
			{
				TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[21][0];
				// The roll uses the controller of the pet found on the map by the vo id.
				ActionDisplay display = AppMap.Instance.GetPet(trumpVo.Id.ToString());
				if (display.Controller.trumpSkillController.CheckTrumpRate(specVo.rate))
				{
					trumpVo.critRatio = specVo.intArg1 / 1000.0f;
					trumpVo.critType = 1;
					return true;
				}
			}

			trumpVo.critType = 0;
			trumpVo.critRatio = 1.0f;
			return false;
		}

		/// <summary>
		/// 对敌人产生伤害后(目标解散文字)
		/// </summary>
		public static bool CheckShowCrit(TrumpVo trumpVo, ActionDisplay enemyDisplay, uint cutHp)
		{
			// Shows the poison popup recorded by CheckAddDamage and clears it, then shows the crit
			// popup chosen by the critType that CheckCrit left. Returns true only when a crit
			// popup was shown.
			if (trumpVo.poisonHurt > 0)
			{
				Vector3 pos = enemyDisplay.Controller.transform.position;
				pos.y = enemyDisplay.BoxCollider.size.y + pos.y;
				HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1600")+trumpVo.poisonHurt, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
				trumpVo.poisonHurt = 0;
			}

			if (trumpVo.critType > 0)
			{
				Vector3 pos = enemyDisplay.Controller.transform.position;
				pos.y = enemyDisplay.BoxCollider.size.y + pos.y;
				if (trumpVo.critType == 1)
				{
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1700")+cutHp, ColorConst.FIGHT_BAOJI, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
				}
				else
				{
					HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1800")+cutHp, ColorConst.FIGHT_BAOJI, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// 检测反伤
		/// </summary>
		/// <param name="enemyDisplay">攻击者</param>
		/// <param name="cutHp">宠物受到的伤害值</param>
		public void CheckReflectDamage(ActionDisplay enemyDisplay, uint cutHp)
		{
			// Reflects the sum over all entry-23 items of cutHp * intArg1 / 10000, each rounded
			// up; for example, cutHp 2000 with items 1500 and 500 reflects 300 + 100 = 400.
			// Attackers with NoBeFind set are ignored.
			if (_trumpVo == null)
			{
				return;
			}

			if (enemyDisplay.NoBeFind)
			{
				return;
			}

			// The list may still hold entries that CheckScopeRehurt sent earlier in PetBeAttack,
			// so it is cleared to avoid sending them again.
			damageList.Clear();
			if (AppMap.Instance.mapParser.NeedSyn && !_isMyPet)
			{
				return;
			}

			if (_trumpVo.trumpSpecialEffects.ContainsKey(23))
			{
				BaseRoleVo enemyVo = enemyDisplay.GetMeVoByType<BaseRoleVo>();
				if (enemyVo.CurHp <= 0)
				{
					return;
				}

				uint reduceHp = 0;
				for (int i = 0; i < _trumpVo.trumpSpecialEffects[23].Count; i++)
				{
					TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[23][i];
					reduceHp += (uint) Math.Ceiling(specVo.intArg1 * cutHp / 10000f);
				}

				if (AppMap.Instance.mapParser.NeedSyn && _isMyPet)
				{
					PHurt damage = DamageCheck.Instance.GetSkillPDamage(enemyVo, _petDisplay, reduceHp);
					damageList.Add(damage);
				}

				enemyVo.CurHp = enemyVo.CurHp > reduceHp ? enemyVo.CurHp - reduceHp : 0;
				if (enemyVo.CurHp <= 0)
				{
					ActionVo attack = new ActionVo();
					attack.ActionType = "death";
					enemyDisplay.Controller.AttackController.AddAttackList(attack, true);
				}

				enemyDisplay.Controller.AiController.AddHudView(false, false, false, (int) reduceHp, (int) enemyVo.CurHp, Color.yellow);

				enemyDisplay.StartShowModelBeAttackedEffect();
			}

			if (damageList.Count > 0)
			{
				Singleton<SkillMode>.Instance.SendHeroSkillDamageList(damageList);
			}
		}

		/// <summary>
		/// 检测毒伤
		/// </summary>
		public static int CheckAddDamage(TrumpVo trumpVo, BaseRoleVo derVo, int damage)
		{
			// Entry 24 scales the damage by 1 + intArg1 / 10000, so 1000 at 2000 gives 1200. Then,
			// on a passed roll, entry 25 adds intArg1 ten-thousandths of the defender's max HP as
			// poison and records it in poisonHurt for CheckShowCrit. Defenders of Type 400 with
			// monsterId 910000 never take the poison. poisonHurt is reset first so that an earlier
			// value is not shown.
			int allDamage = damage;
			trumpVo.poisonHurt = 0;
			if (trumpVo.trumpSpecialEffects.ContainsKey(24))
			{
				TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[24][0];
				allDamage = (int) (damage * (1 + specVo.intArg1 / 10000f));
			}

			if (trumpVo.trumpSpecialEffects.ContainsKey(25))
			{
				if (derVo.Type != 400 || (((MonsterVo) derVo).monsterId != 910000))
				{
					TrumpSpecialEffectVo specVo = trumpVo.trumpSpecialEffects[25][0];
					PetDisplay display = AppMap.Instance.GetPet(trumpVo.Id.ToString());
					if (display.Controller.trumpSkillController.CheckTrumpRate(specVo.rate))
					{
						trumpVo.poisonHurt = (int) (derVo.Hp * specVo.intArg1 / 10000f);
						allDamage += trumpVo.poisonHurt;
					}
				}
			}

			return allDamage;
		}

		public int CheckDebuffResistant()
		{
			// Returns entry 26's intArg1, or 0 when the pet does not have that entry.
			if (_trumpVo.trumpSpecialEffects.ContainsKey(26))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[26][0];
				return specVo.intArg1;
			}

			return 0;
		}

		/// <summary>
		/// 检测受伤加攻击
		/// </summary>
		/// <param name="cutHp">宠物受到的伤害值</param>
		public void CheckAddAttackByHurt(uint cutHp)
		{
			if (_trumpVo == null)
			{
				return;
			}

			if (_trumpVo.trumpSpecialEffects.ContainsKey(27))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[27][0];
				// per is the integer number of whole intArg1 steps in cutHp, multiplied by
				// intArg2. For example, cutHp 2500, intArg1 1000 and intArg2 500 give 1000.
				// Subtracting the stored attackByHurt recovers the base attack; base 800 gets
				// ceil(800 * 1000 / 10000) = 80, so Att becomes 880. addHp holds the change from
				// the previous bonus, and the popup is shown only when that change is positive.
				int per = (int) (cutHp / specVo.intArg1) * specVo.intArg2;
				if (per != _trumpVo.attackByHurtPer)
				{
					_trumpVo.attackByHurtPer = per;

					int totalAtt = (int) _trumpVo.Att - _trumpVo.attackByHurt;
					int addAtt = (int) Math.Ceiling(totalAtt * per / 10000f);
					int addHp = addAtt - _trumpVo.attackByHurt;
					_trumpVo.attackByHurt = addAtt;
					_trumpVo.Att = (uint) (totalAtt + addAtt);

					if (addHp > 0)
					{
						Vector3 pos = transform.position;
						pos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + pos.y;
						HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1900"), ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypePetTalentHp, 2f, 36);
						HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_2000")+addHp, Color.cyan, pos, 2, HeadInfoItemType.TypePetTalentHp, 2f, 36);
					}
				}
			}
		}

		/// <summary>
		/// 检测第一个神通技的破盾值
		/// </summary>
		/// <param name="skillId"></param>
		public int CheckAddDestroyShield(int skillId)
		{
			if (_trumpVo.trumpSpecialEffects.ContainsKey(29)) // 破盾技能
			{
				// Returns entry 29's intArg1 only when skillId is the pet's first learned skill;
				// otherwise returns 0.
				if (MeController.SkillController.LearnedSkillList.Count > 0 && MeController.SkillController.LearnedSkillList[0] == skillId)
				{
					TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[29][0];
					return specVo.intArg1;
				}
			}

			return 0;
		}

		public bool CheckTrumpRate(int rate) // 检测宠物的幸运
		{
			// Succeeds when MathUtils.Random() is below the rate, with entry 22's rate added as a
			// bonus. For example, rate 2000 plus a bonus of 500 passes for draws below 2500. Every
			// rate roll in this class goes through here.
			int val = MathUtils.Random();
			if (_trumpVo.trumpSpecialEffects.ContainsKey(22))
			{
				TrumpSpecialEffectVo specVo = _trumpVo.trumpSpecialEffects[22][0];
				rate += specVo.rate;
			}

			return val < rate;
		}

		public void OnDestroy()
		{
			// Clears each loaded start effect, skipping any that are already destroyed, then
			// empties the list.
			if (effects != null)
			{
				for (int i = 0; i < effects.Count; i++)
				{
					if (effects[i] != null)
					{
						effects[i].Clear(true);
					}
				}

				effects.Clear();
			}
		}
	}
}
