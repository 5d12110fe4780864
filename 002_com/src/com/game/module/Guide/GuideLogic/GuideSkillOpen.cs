/*
 * Tracks which battle skill slots are unlocked during the beginner guide and drives the
 * skill-guide hints. Each slot index stores a 0/1 flag in LocalVarManager under "Guide_SkillOpen"
 * plus the index. Scene and stage hooks keep these flags in step with progress: outside the first
 * guide map, slots 0, 1 and 5 are forced open, and slots 2–4 follow whether the player has stars
 * on the map tied to each slot. Other hooks queue a skill highlight on BattleView's skill view
 * when a map phase starts or a given monster spawns. CheckShowGuide acts on a pending guideSkillId
 * by walking the player to a fixed spot and then calling ShowGuideSkill; with no pending id, it
 * may start guide 109 after a five-second delay.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.module.battle;
using com.game.autoroad;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.Public.Message;
using com.game.Public.LocalVar;
using com.game.module.fight.vo;
using com.game.module.fight.arpg;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// Used through Singleton&lt;GuideSkillOpen&gt;.Instance, as CheckMonsterBorn does itself, so
    /// guideSkillId, the delay timer and the scratch Damage object are shared by every caller.
    /// </summary>
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
        /// <summary>
        /// Map whose star count decides slot 2; the next two constants do the same for slots 3 and
        /// 4. While the player is on one of these maps, CheckMapOpen leaves that slot's flag
        /// unchanged.
        /// </summary>
        public const uint skill2OpenMapId = 20012;
        public const uint skill3OpenMapId = 20022;
        public const uint skill4OpenMapId = 20033;

        /// <summary>
        /// -1 means no pending skill guide. 0 makes CheckShowGuide show the guide at once. Any
        /// other value first walks the player to GetGuidePos(id), which has positions for 4–7 only.
        /// ShowGuideSkill and Clear set it back to -1.
        /// </summary>
        public int guideSkillId = -1;//指引需要使用的技能

        /// <summary>
        /// 根据当前mapId，判断需要学习的技能
        /// </summary>
        /// <param name="mapId"></param>
        public void CheckEnterScene(uint mapId)
        {
            // Slot 3's highlight appears on entering its map only while slot 3 is still locked.
            // The CheckSkillData call that follows does not open it there, because CheckMapOpen
            // skips the map the player is on.
            if (mapId == skill3OpenMapId &&!IsSkillOpen(3))
            {
                Singleton<global::com.game.module.battle.BattleView>.Instance.skillView.ShowSkillGuide(3);
            }

            CheckSkillData();
        }

        /// <summary>
        /// Clears IsShowGuide on every scene change. On phase 1 of a first guide map, it writes 0
        /// to slots 0 through 5, so that run starts with every slot locked.
        /// </summary>
        public void ChangeSceneOk()
        {
            Singleton<GuideModel>.Instance.IsShowGuide = false;
            if (Singleton<GuideModel>.Instance.IsFirstGuideMap(AppMap.Instance.mapParser.MapId))
            {
                if (AppMap.Instance.mapParser.Phase == 1)
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        SetSkillOpen(i, 0);
                    }
                }
            }            
        }
        /// <summary>
        /// Outside the first guide map, slots 0, 1 and 5 are written as open only when not already
        /// 1. Slots 2–4 are then set from star counts, and this happens on any map.
        /// </summary>
        public void CheckSkillData()
        {
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                for (int i = 0; i <= 1; i++)
                {
                    if (!IsSkillOpen(i))
                    {
                        SetSkillOpen(i, 1);
                    }
                }
                if (!IsSkillOpen(5))
                {
                    SetSkillOpen(5, 1);
                }
            }

            CheckMapOpen(2, skill2OpenMapId);
            CheckMapOpen(3, skill3OpenMapId);
            CheckMapOpen(4, skill4OpenMapId);
        }
        /// <summary>
        /// Returns without change while the player is on mapId, or while CopyPointMode's copy info
        /// is not yet complete. Otherwise the slot is open exactly when the map has at least one
        /// star. For example, GetStarNum(20022) = 0 writes 0 to slot 3 if it was open. A write
        /// happens only when the stored state differs.
        /// </summary>
        private void CheckMapOpen(int index, uint mapId)
        {
            if (MeVo.instance.mapId == mapId || !Singleton<global::Com.Game.Module.Copy.CopyPointMode>.Instance.bCopyInfoComplete)
            {
                return;
            }
            bool bIsOpen = IsSkillOpen(index);
            if (Singleton<global::Com.Game.Module.Copy.CopyPointMode>.Instance.GetStarNum(mapId) > 0)
            {
                if (!bIsOpen)
                {
                    SetSkillOpen(index, 1);
                }
            }
            else
            {
                if (bIsOpen)
                {
                    SetSkillOpen(index, 0);
                }
            }            
        }

		/// <summary>
		/// On phase 2 of slot 2's map with slot 2 locked, it only sets toShowSkill to 2, unlike
		/// CheckEnterScene, which calls ShowSkillGuide directly.
		/// </summary>
		public void CheckStartStage()
		{
			if (AppMap.Instance.mapParser.MapId == skill2OpenMapId && AppMap.Instance.mapParser.Phase == 2 && !IsSkillOpen(2))
			{
				Singleton<global::com.game.module.battle.BattleView>.Instance.skillView.toShowSkill = 2;
			}
		}
		/// <summary>
		/// 怪物出生检查
		/// </summary>
		/// <param name="typeId">怪物typeId</param>
		public void CheckMonsterBorn(int typeId)
		{
			// Same phase-2 rule as CheckStartStage, applied to slot 4 on its own map.
			if (AppMap.Instance.mapParser.MapId == skill4OpenMapId && AppMap.Instance.mapParser.Phase == 2 && !IsSkillOpen(4))
			{
				Singleton<global::com.game.module.battle.BattleView>.Instance.skillView.toShowSkill = 4;
			}

            // On a first guide map, the spawn of typeId 900001 highlights slot 5 and sets
            // guideSkillId to 7. CheckShowGuide then walks the player to the position for id 7
            // before finishing the guide.
            if (Singleton<GuideModel>.Instance.IsFirstGuideMap(AppMap.Instance.mapParser.MapId) && typeId == 900001)
            {
                Singleton<global::com.game.module.battle.BattleView>.Instance.skillView.ShowSkillGuide(5);
                Singleton<GuideSkillOpen>.Instance.guideSkillId = 7;
            }
		}

        #region 实现新手指引时的战斗技能解锁

        /// <summary>
        /// Only a stored 1 counts as open. A 0 written by ChangeSceneOk or CheckMapOpen, or any
        /// other value, reads as locked.
        /// </summary>
        public bool IsSkillOpen(int index)
        {
            int value = LocalVarManager.GetInt("Guide_SkillOpen" + index);

            if (value == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the flag without checking the index. Callers in this class pass slots 0 to 5.
        /// </summary>
        public void SetSkillOpen(int index, int value = 1)
        {
            LocalVarManager.SetInt("Guide_SkillOpen" + index, value);
        }


        /// <summary>
        /// Resets only the guide target. The unlock flags and _showGuajiTime keep their values.
        /// </summary>
        public void Clear()
        {
            nearestEnemy = null;
            guideSkillId = -1;
        }

        private float nexttime = 0;
        ActionDisplay nearestEnemy;
        /// <summary>
        /// 0 means the delay for guide 109 has not been armed. Otherwise it holds the Time.time
        /// from which that guide may start.
        /// </summary>
        private float _showGuajiTime;

        /// <summary>
        /// Fixed world positions for guide ids 0 and 4–7. Any other id returns Vector3.zero.
        /// </summary>
        private Vector3 GetGuidePos(int skillId)
        {
            Vector3 pos = Vector3.zero;
            if (skillId == 0)
            {
                pos = new Vector3(10.26719f, 0f, 13.37846f);
            }
            else if (skillId == 4)
            {
                pos = new Vector3(15.24522f, 0, 12.13395f);
            }
            else if (skillId == 5)
            {
                pos = new Vector3(22.71227f, 0, 10.88944f);
            }
            else if (skillId == 6)
            {
                pos = new Vector3(27.69030f, 0, 10.88944f);
            }
            else if (skillId == 7)
            {
                pos = new Vector3(34.53510f, 0, 11.51170f);
            }
            return pos;
        }


        public void CheckShowGuide()
        {
            if (guideSkillId >= 0)
            {
                if (guideSkillId == 0)
                {
                    ShowGuideSkill();
                }
                else
                {
                    // Skipped while input is disabled and the player is running, which is the
                    // state of the auto-walk started below. This keeps repeated calls from
                    // restarting the walk mid-way.
                    if (!MapMode.DisableInput || (MapMode.DisableInput && AppMap.Instance.me.Controller.ACTControler.State != ActionType.Run))
                    {
                        Vector3 guidePos = GetGuidePos(guideSkillId);
                        float distance = Vector3.Distance(guidePos, AppMap.Instance.me.GoBase.transform.position);
                        // Closer than 0.5 units counts as arrived. For example, for id 4, standing
                        // at (15.0, 0, 12.0) is about 0.28 away, so the guide shows immediately.
                        if (distance < 0.5f)
                        {
                            ShowGuideSkill();
                        }
                        else
                        {
                            MoveEndCallback callBack = delegate(BaseControler controler)
                                {
                                    ShowGuideSkill();
                                    return;
                                };
                            // Forces idle, stores the target in GuidePos and starts AutoRoad with
                            // a callback that runs ShowGuideSkill on arrival. Input stays disabled
                            // until ShowGuideSkill re-enables it.
                            AppMap.Instance.me.Controller.ACTControler.SetImmediately("idel");
                            (AppMap.Instance.me.Controller as MeControler).GuidePos = guidePos;
                            AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, guidePos, callBack);
                            MapMode.DisableInput = true;
                        }
                    }
                }
            }
            else
            {
                // Runs only when no skill guide is pending. It needs level 5 or 6, guide 109 not
                // yet flagged, slot 3 open and no other guide on screen.
                if(MeVo.instance.Level >= 5 && MeVo.instance.Level <= 6 && !GuideManager.Instance.GetGuideFlag(109) && IsSkillOpen(3) && !Singleton<GuideModel>.Instance.IsShowGuide) 
                {
                    // The first qualifying call only arms the timer for five seconds later. A
                    // later call at or after that time flags guide 109 and starts it, and the flag
                    // keeps it from starting again. For example, armed at Time.time 12, it starts
                    // on the first call at 17 or later.
                    if(_showGuajiTime == 0)
                    {
                        _showGuajiTime = Time.time + 5;
                        return;
                    }
                    else if (_showGuajiTime <= Time.time)
                    {
                        GuideManager.Instance.SetGuideFlag(109, true);
                        GuideManager.Instance.CurrentGuideType = 109;
                        GuideBase logic = GuideManager.Instance.GetGuideLogic(109);
                        logic.BeginGuide();
                    }
                        
                }
            }
        }
        
        /// <summary>
        /// Starts guide 110 once, on phase 2 at level 9 (at least 9 and below 10) with current HP
        /// below maximum. The flag is set before BeginGuide, so this check fails on later calls.
        /// </summary>
        public void ShowTalentSkill()
        {
            if(AppMap.Instance.mapParser.Phase == 2 &&  MeVo.instance.Level >= 9 && MeVo.instance.Level < 10 && MeVo.instance.CurHp < MeVo.instance.Hp && !GuideManager.Instance.GetGuideFlag(110))
            {
                GuideManager.Instance.SetGuideFlag(110, true);
                GuideManager.Instance.CurrentGuideType = 110;
                GuideBase logic = GuideManager.Instance.GetGuideLogic(110);
                logic.BeginGuide();
            }
        }
        /// <summary>
        /// Ends a skill guide: stops the walk, clears the highlight by passing -1, re-enables
        /// input, clears GuidePos and refreshes monsters. Resetting guideSkillId makes
        /// CheckShowGuide fall through to its other branch.
        /// </summary>
        private void ShowGuideSkill()
        {
            (AppMap.Instance.me.Controller as MeControler).StopWalk(true);

            Singleton<global::com.game.module.battle.BattleView>.Instance.skillView.ShowSkillGuide(-1);
            MapMode.DisableInput = false;
            
            (AppMap.Instance.me.Controller as MeControler).GuidePos = Vector3.zero;
            Singleton<MapControl>.Instance.RefreshMonster();
            guideSkillId = -1;
        }

        /// <summary>
        /// The two state checks together let the walk start only from Idel or Skill. A running
        /// player returns early, and isCanMove must also allow movement.
        /// </summary>
        private void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            ActionControler meController = AppMap.Instance.me.Controller as ActionControler;

            int state = meController.ACTControler.State;
            if (state != ActionType.Idel && state != ActionType.Run && state != com.u3d.bases.display.character.ActionType.Skill)
                return;
            if (state == ActionType.Run)
                return;

            if (!meController.isCanMove())
                return;
            AutoRoad.intance.moveTo(meController, enemyDisplay.GoBase.transform.position, null);
        }

        /// <summary>
        /// Scans the enemies from SkillController, skipping any without a controller or with CurHp
        /// 0, and keeps the smallest squared distance. The starting bound of 1,000,000 means
        /// enemies 1000 or more units away are never picked. Returns null when none qualify.
        /// </summary>
        private ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay nearestEnemy = null;
            float distance = 1000 * 1000;
            IList<ActionDisplay> enemys = AppMap.Instance.me.Controller.SkillController.GetEnemyDisplay();
            int canAttackedNum = 0;
            foreach (ActionDisplay enemy in enemys)
            {
                if (enemy.Controller == null)
                    continue;
                if (enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0) // 怪物已经被击杀了
                    continue;
                canAttackedNum++;

                float dis = (enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position).sqrMagnitude;
                if (dis < distance)
                {
                    nearestEnemy = enemy;
                    distance = dis;
                }
            }
            return nearestEnemy;
        }

        /// <summary>
        /// Scratch Damage object that IsSkillCover refills on every call.
        /// </summary>
        com.u3d.bases.controller.Damage damage = new com.u3d.bases.controller.Damage();
        /// <summary>
        /// skillIndex indexes LearnedSkillList. Bullet skills hit when the squared distance is
        /// below mon_spacing scaled by 0.001 and squared; for example, mon_spacing 3000 gives a
        /// 3-unit range, so the squared distance must be under 9. Other skills defer to
        /// DamageCheck.IsSkillCovered.
        /// </summary>
        private bool IsSkillCover(ActionDisplay enemy, int skillIndex)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(AppMap.Instance.me.Controller.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
            damage.skillVo = skillVo;
            damage.actionVo = actionVo;
            damage.transform = (AppMap.Instance.me.Controller as ActionControler).transform;
            damage.checkedTime = 0;
            if (damage.actionVo.IsBullet)
            {
                if ((enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position).sqrMagnitude < damage.skillVo.mon_spacing * 0.001f * damage.skillVo.mon_spacing * 0.001f)
                {
                    return true;
                }
            }
            else
            {
                if (DamageCheck.Instance.IsSkillCovered(damage, (AppMap.Instance.me.Controller as ActionControler).transform, enemy, true))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }

}
