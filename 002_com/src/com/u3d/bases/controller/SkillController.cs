/*
 * The skills of a role: LearnedSkillList holds the skill ids by slot (0-3 normal attacks, 4-7
 * skills, 8 the roll for a player; the configured list for monsters; a pet's normal skills, then its talent), with their cool
 * downs and mana costs. RequestUseSkill starts a ready skill: it sets the cool down, takes the
 * mana and plays the skill's action, which carries the role forward by its movement (the roll);
 * the action's events then call CheckDamage, which hurts the enemies the skill covers.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class SkillController : MonoBehaviour
    {
        /// <summary>
        /// Action state played for each slot: 0 to 3 attacks, 4 to 7 skills, 8 the roll; slots past
        /// 8 fall back to SKILL1 in UseSkillById.
        /// </summary>
        private static readonly int[] SlotStates = { ActionState.ATTACK1, ActionState.ATTACK2, ActionState.ATTACK3, ActionState.ATTACK4, ActionState.SKILL1, ActionState.SKILL2, ActionState.SKILL3, ActionState.SKILL4, ActionState.ROLL };

        public ActionControler MeController;
        /// <summary>
        /// Skill id per slot, 0 for an empty slot; the cool down, mana and warning arrays share
        /// these indices.
        /// </summary>
        public List<uint> LearnedSkillList = new List<uint>();
        /// <summary>
        /// One entry per slot, null for a skill without a full warning effect.
        /// </summary>
        public List<SkillWarnData> WarnSkillData = new List<SkillWarnData>();
        /// <summary>
        /// Seconds left per slot; 0 or less means ready.
        /// </summary>
        public float[] LeftCdTimes;
        public float[] LeftCdTimeRadio;
        public float[] TotalCdTimes;
        /// <summary>
        /// Multiplies the total when a cool down starts, so 0.5 halves it.
        /// </summary>
        public float[] TotalCdTimeRadio;
        public int[] SkillMpCost;
        /// <summary>
        /// Slot with the shortest configured cool down; on a tie the lower slot stays, since only a
        /// strictly smaller value replaces it.
        /// </summary>
        public int MinCDIndex;
        /// <summary>
        /// Angle in degrees about the up axis that the player's own roll turns to before it plays.
        /// </summary>
        public float moveAngle;
        public ActionDisplay LockEnemy;
        /// <summary>
        /// Damage of the last skill started; the hit checks and ShowEffect work on it.
        /// </summary>
        private Damage _curDamage;
        private Vector3 _moveSpeed;
        /// <summary>
        /// Seconds of forward carry left from the current action.
        /// </summary>
        private float _moveTime;

        public void Init()
        {
            // The list is rebuilt; a player's list is padded with 0 to nine slots so each slot
            // state has an index, while monster and pet lists keep their configured length.
            LearnedSkillList.Clear();
            BaseRoleVo vo = MeController.GetMeVo();
            if (vo is PlayerVo)
            {
                SysRoleBaseInfoVo info = ((PlayerVo)vo).SysRoleBaseInfo;
                if (info != null)
                    AddSkills(info.SkillList);
                while (LearnedSkillList.Count < SlotStates.Length)
                    LearnedSkillList.Add(0);
            }
            else if (vo is MonsterVo)
            {
                AddSkills(((MonsterVo)vo).MonsterVO.skill_ids);
            }
            else if (vo is TrumpVo)
            {
                foreach (com.game.vo.TrumpNormalSkillVo skill in ((TrumpVo)vo).normalSkillList)
                    LearnedSkillList.Add(skill.id);
                // The talent skill always takes the slot after the normal skills.
                LearnedSkillList.Add(((TrumpVo)vo).talentSkill);
            }
            // The cool down arrays are sized by the list, so they are rebuilt after it changes.
            InitTotalCdTime();
        }

        private void AddSkills(string list)
        {
            if (string.IsNullOrEmpty(list))
                return;
            // Ids are comma separated; e.g. "101,102" adds 101 and 102. uint.Parse throws on an
            // entry that is not a number.
            foreach (string id in StringUtils.GetValueListFromString(list, ','))
                LearnedSkillList.Add(uint.Parse(id));
        }

        /// <summary>
        /// Reads the cool down, mana cost and warning of each learned skill; cool downs running keep
        /// their time left.
        /// </summary>
        public void InitTotalCdTime()
        {
            int count = LearnedSkillList.Count;
            float[] left = new float[count];
            if (LeftCdTimes != null)
                System.Array.Copy(LeftCdTimes, left, System.Math.Min(count, LeftCdTimes.Length));
            LeftCdTimes = left;
            LeftCdTimeRadio = new float[count];
            TotalCdTimes = new float[count];
            TotalCdTimeRadio = new float[count];
            SkillMpCost = new int[count];
            WarnSkillData.Clear();
            MinCDIndex = 0;
            float minCd = float.MaxValue;
            for (int i = 0; i < count; i++)
            {
                LeftCdTimeRadio[i] = 1f;
                TotalCdTimeRadio[i] = 1f;
                // Empty slots get no config row and keep 0 cool down and cost.
                SysSkillBaseVo skillVo = LearnedSkillList[i] == 0 ? null : BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[i]);
                SkillWarnData warn = null;
                if (skillVo != null)
                {
                    // The config cool down is in milliseconds: 1500 becomes 1.5 seconds.
                    TotalCdTimes[i] = skillVo.cd / 1000f;
                    SkillMpCost[i] = skillVo.need_value;
                    if (TotalCdTimes[i] < minCd)
                    {
                        minCd = TotalCdTimes[i];
                        MinCDIndex = i;
                    }
                    SysSkillActionVo actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
                    // A warning needs four values: effect id, X and Z scale in hundredths and time
                    // in milliseconds; e.g. 150, 200, 800 give scale 1.5 by 2 and 0.8 seconds.
                    if (actionVo != null && actionVo.warn_eff != null && actionVo.warn_eff.Length >= 4)
                    {
                        warn = new SkillWarnData();
                        warn.effectId = actionVo.warn_eff[0].ToString();
                        warn.scaleX = actionVo.warn_eff[1] / 100f;
                        warn.scaleZ = actionVo.warn_eff[2] / 100f;
                        warn.warnTime = actionVo.warn_eff[3] / 1000f;
                    }
                }
                // Added for every slot, even as null, so the list keeps slot indices.
                WarnSkillData.Add(warn);
            }
        }

        private void Update()
        {
            if (LeftCdTimes == null)
                return;
            for (int i = 0; i < LeftCdTimes.Length; i++)
            {
                // Counts down by frame time and stops at 0.
                if (LeftCdTimes[i] > 0)
                    LeftCdTimes[i] = Mathf.Max(0, LeftCdTimes[i] - Time.deltaTime);
            }
            if (_moveTime > 0)
            {
                // The last step is cut to the time left, so the whole carry covers the configured
                // distance.
                float step = Mathf.Min(Time.deltaTime, _moveTime);
                _moveTime -= step;
                Vector3 next = MeController.transform.position + _moveSpeed * step;
                // A step whose end point the map blocks is skipped, but its time still runs out.
                if (AppMap.Instance.mapParser.isCanMove(next.x, next.z))
                    MeController.transform.position = next;
            }
        }

        public bool IsSkillCdReady(int index)
        {
            // False for slots out of range or before InitTotalCdTime has run.
            return LeftCdTimes != null && index >= 0 && index < LeftCdTimes.Length && LeftCdTimes[index] <= 0;
        }

        /// <summary>
        /// Uses the skill of a slot if it is learned, cooled down and paid for. Returns how long its
        /// action lasts, or 0 when it is not used.
        /// </summary>
        public float RequestUseSkill(int index)
        {
            if (index < 0 || index >= LearnedSkillList.Count || LearnedSkillList[index] == 0 || !IsSkillCdReady(index))
                return 0;
            BaseRoleVo vo = MeController.GetMeVo();
            // No skill while dead, barred from skills or while MeController.bStiff is set.
            if (vo == null || vo.CurHp == 0 || vo.isNoUseSkill() || MeController.bStiff)
                return 0;
            // Mana is checked only for the player's own role; other roles use skills without
            // paying.
            if (vo == MeVo.instance && SkillMpCost[index] > vo.CurMp)
                return 0;
            return UseSkillById(LearnedSkillList[index], index);
        }

        public float UseSkillById(uint skillId, int index)
        {
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (skillVo == null)
                return 0;
            BaseRoleVo vo = MeController.GetMeVo();
            // A negative or out-of-range index starts no cool down and takes no mana.
            if (index >= 0 && index < LeftCdTimes.Length)
            {
                // E.g. a total of 8 seconds with a ratio of 0.75 starts a 6 second cool down.
                LeftCdTimes[index] = TotalCdTimes[index] * TotalCdTimeRadio[index];
                if (vo == MeVo.instance)
                    vo.CurMp -= (uint)Mathf.Min(SkillMpCost[index], vo.CurMp);
            }
            if (vo == MeVo.instance && index == 8)
                MeController.transform.rotation = Quaternion.AngleAxis(moveAngle, Vector3.up);
            _curDamage = new Damage();
            _curDamage.transform = MeController.transform;
            _curDamage.skillVo = skillVo;
            _curDamage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
            _curDamage.ownerPoint = MeController.transform.position;
            _curDamage.LockEnemy = LockEnemy;
            _curDamage.enemyList = new List<ulong>();
            MeController.StopWalk(false);
            int state = index >= 0 && index < SlotStates.Length ? SlotStates[index] : ActionState.SKILL1;
            // One second when there is no action controller or no animation for the state.
            float length = 1f;
            if (MeController.ACTControler != null)
            {
                MeController.ACTControler.SetState(state);
                if (MeController.ACTControler.HasAnimation(state))
                    length = MeController.ACTControler.getAnimationLength(state);
            }
            int[] movement = _curDamage.actionVo == null ? null : _curDamage.actionVo.movement;
            _moveTime = movement != null && movement.Length > 0 ? length : 0;
            // movement[0] is a distance in thousandths of a unit spread over the action; e.g. 3000
            // over a 0.5 second animation gives 6 units per second forward, 3 units in all.
            _moveSpeed = _moveTime > 0 ? MeController.transform.forward * (movement[0] / 1000f / length) : Vector3.zero;
            return length;
        }

        public void RequestUseTrumpSkill(bool auto)
        {
            TrumpTalentSkillController talent = MeController.trumpSkillController;
            // The talent skill is used only when its controller allows it and its own cool down is
            // ready.
            if (talent != null && talent.CheckCanUseTalentSkill(auto) && talent.IsSkillCdReady())
                talent.UseTalentSkill();
        }

        public bool CanExeCheckDamage()
        {
            BaseRoleVo vo = MeController.GetMeVo();
            // Hits land only while a skill has been started and the caster is alive.
            return _curDamage != null && vo != null && vo.CurHp > 0;
        }

        /// <summary>
        /// One hit of the current skill: every enemy it covers is hurt once.
        /// </summary>
        public void CheckDamage(int attNum)
        {
            if (_curDamage == null)
                return;
            _curDamage.checkedTime++;
            // Each call checks all targets anew, so an action with three hit events can hurt the
            // same enemy three times.
            foreach (ActionDisplay enemy in GetEnemyDisplay(_curDamage.skillVo))
            {
                if (DamageCheck.Instance.IsSkillCovered(_curDamage, MeController.transform, enemy))
                    DamageCheck.Instance.DoDamage(_curDamage, MeController.GetMeByType<ActionDisplay>(), enemy);
            }
        }

        /// <summary>
        /// Hurts the enemy that damage.LockEnemy names if the skill reaches it; true when it did.
        /// </summary>
        public bool CheckDamage(Damage damage, int index, bool isBullet, bool hasShowAttackedSound)
        {
            ActionDisplay enemy = damage.LockEnemy;
            // A missing or dead target gives false without damage.
            if (enemy == null || enemy.GoBase == null || enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                return false;
            // For a bullet the area check is skipped and the locked enemy is hurt directly.
            if (!isBullet && !DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, enemy))
                return false;
            DamageCheck.Instance.DoDamage(damage, MeController.GetMeByType<ActionDisplay>(), enemy);
            return true;
        }

        public void ShowEffect()
        {
            if (_curDamage != null)
                ShowSkillEffect(_curDamage.actionVo, _curDamage.skillVo);
        }

        public void ShowSkillEffect(SysSkillActionVo actionVo, SysSkillBaseVo baseVo)
        {
            // Only the first use_eff entry plays, following the role's cloth object.
            if (actionVo == null || actionVo.use_eff == null || actionVo.use_eff.Length == 0 || MeController.Me.GoCloth == null)
                return;
            EffectMgr.Instance.CreateMainFollowEffect(actionVo.use_eff[0].ToString(), MeController.Me.GoCloth, Vector3.zero, true);
        }

        /// <summary>
        /// A buff skill is aimed at the caster's own side.
        /// </summary>
        public static bool IsBuffSkill(SysSkillBaseVo skillVo)
        {
            // target_type above 1 counts as a buff; 0 and 1 aim at enemies.
            return skillVo != null && skillVo.target_type > 1;
        }

        /// <summary>
        /// The living displays a skill may aim at: the other side, or the own side for a buff skill.
        /// With checkFind, hidden ones are left out.
        /// </summary>
        public IList<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillVo = null, bool checkFind = true)
        {
            List<ActionDisplay> list = new List<ActionDisplay>();
            ActionDisplay me = MeController.GetMeByType<ActionDisplay>();
            bool friend = IsBuffSkill(skillVo);
            foreach (ActionDisplay display in AppMap.Instance.AllActionDisplays())
            {
                // The caster and displays without a controller are skipped.
                if (display == me || display.Controller == null)
                    continue;
                BaseRoleVo vo = display.GetMeVoByType<BaseRoleVo>();
                if (vo == null || vo.CurHp == 0)
                    continue;
                if (checkFind && (display.NoBeFind || vo.isHide()))
                    continue;
                // IsEnemy must differ from friend: a normal skill keeps enemies, a buff keeps the
                // displays that are not enemies.
                if (DamageCheck.Instance.IsEnemy(me, display) != friend)
                    list.Add(display);
            }
            return list;
        }

        public ActionDisplay FindNearestEnemy(float range, SysSkillBaseVo skillVo = null)
        {
            ActionDisplay nearest = null;
            // Starting at range leaves out anything farther; <= lets a later display at equal
            // distance replace the earlier one.
            float min = range;
            foreach (ActionDisplay display in GetEnemyDisplay(skillVo))
            {
                // Distance is taken from this component's position to each display's base.
                float distance = Vector3.Distance(transform.position, display.GoBase.transform.position);
                if (distance <= min)
                {
                    min = distance;
                    nearest = display;
                }
            }
            return nearest;
        }
    }
}
