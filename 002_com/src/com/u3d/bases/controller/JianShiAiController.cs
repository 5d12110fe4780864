/*
 * AI of a player character. With the AI on, or half automatic while no move input is given, it
 * turns to the nearest enemy, uses the first ready skill that reaches it (or the normal attack)
 * and otherwise walks towards it.
 */
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class JianShiAiController : AiControllerBase
    {
        /// <summary>
        /// Radius in world units within which the nearest enemy is sought.
        /// </summary>
        private const float SEARCH_RANGE = 20f;
        protected PlayerVo _mePlayerVo;
        /// <summary>
        /// When false only slot 0 is tried, so the AI uses just that attack.
        /// </summary>
        protected bool _canUseSkill = true;

        private void Start()
        {
            _mePlayerVo = MeController.GetMeVoByType<PlayerVo>();
            BaseRoleVo = _mePlayerVo;
            // Init runs after BaseRoleVo is set, so overrides can read it.
            Init();
        }

        private void Update()
        {
            if (MeController == null || _mePlayerVo == null)
                return;
            // Full AI always fights; half AI fights only when CheckCanHalfAi allows. UpdateOther
            // runs every frame either way.
            if (IsAi || (isHalfAi && CheckCanHalfAi()))
            {
                Fight();
            }
            UpdateOther();
        }

        private void Fight()
        {
            // A dead role, or one that may not move or use skills, does nothing.
            if (_mePlayerVo.CurHp == 0 || _mePlayerVo.IsNoMove() || _mePlayerVo.isNoUseSkill() || MeController.ACTControler == null)
                return;
            int state = MeController.ACTControler.State;
            if (state != ActionState.IDLE && state != ActionState.RUN)
                return;
            // A charmed role attacks its charm target instead of the nearest enemy.
            ActionDisplay enemy = _mePlayerVo.IsCharm() ? GetCharmTarget() : MeController.SkillController.FindNearestEnemy(SEARCH_RANGE);
            if (enemy == null || enemy.GoBase == null)
                return;
            SkillController skill = MeController.SkillController;
            Damage damage = new Damage();
            damage.transform = MeController.transform;
            // Slots are tried from 7 down to 4, then 0, with 1 to 3 skipped; e.g. with slot 7
            // cooling and slot 6 ready and in reach, slot 6 is used.
            int last = _canUseSkill ? 7 : 0;
            for (int i = last; i >= 0; i--)
            {
                if (i > 0 && i < 4)
                    continue;
                // Slots past the list, empty ones (id 0) and cooling ones are passed over.
                if (i >= skill.LearnedSkillList.Count || skill.LearnedSkillList[i] == 0 || !skill.IsSkillCdReady(i))
                    continue;
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skill.LearnedSkillList[i]);
                if (damage.skillVo == null)
                    continue;
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, enemy))
                {
                    // Walking stops and the role turns to the enemy before the request, so the
                    // skill is aimed at it.
                    MeController.StopWalk(false);
                    DamageCheck.Instance.LookAt(MeController.transform, enemy);
                    skill.RequestUseSkill(i);
                    return;
                }
            }
            Vector3 pos = enemy.GoBase.transform.position;
            // With no skill in reach it walks toward the enemy's x and z; a walk in progress is
            // not restarted, so the goal is not moved each frame.
            if (!MeController.IsWalking)
                MeController.MoveTo(pos.x, pos.z, null, true);
        }
    }
}
