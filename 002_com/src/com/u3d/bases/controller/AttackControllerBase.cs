/*
 * Queue of the actions ("run", "attack", "injured", "death") a role is told to take. Update takes
 * the head one while the role stands or runs; a death empties the queue and is taken at once.
 */
using System.Collections.Generic;
using com.game.module.fight.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class AttackControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        protected List<ActionVo> AttackList = new List<ActionVo>();
        protected ActionVo CurVo;

        /// <summary>
        /// A death or a pushed action replaces the whole queue with itself; once a death heads the
        /// queue, later actions are dropped, so nothing runs after death.
        /// </summary>
        public virtual void AddAttackList(ActionVo vo, bool isPush = false)
        {
            if (vo.ActionType == "death" || isPush)
            {
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }
            if (AttackList.Count > 0 && AttackList[0].ActionType == "death")
                return;
            AttackList.Add(vo);
        }

        private void Update()
        {
            // Nothing is taken until the action controller exists.
            if (AttackList.Count == 0 || MeController.ACTControler == null)
                return;
            int state = MeController.ACTControler.State;
            // Other actions wait until the role stands or runs, so a running attack or hit action
            // is not cut; death skips the wait.
            if (AttackList[0].ActionType != "death" && state != ActionState.IDLE && state != ActionState.RUN)
                return;
            CurVo = AttackList[0];
            // The action leaves the queue before it runs; types with no case here, such as
            // injured, are removed and do nothing.
            AttackList.RemoveAt(0);
            switch (CurVo.ActionType)
            {
                case "run":
                    // The destination's x and y are passed as the two move coordinates.
                    MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y);
                    break;
                case "death":
                    AttackList.Clear();
                    MeController.DoDeath();
                    break;
                case "attack":
                    // A zero TargetPoint means no target was given, so the role keeps its facing;
                    // then slot 0 is requested.
                    if (CurVo.TargetPoint != Vector3.zero)
                        MeController.Me.GoBase.transform.LookAt(CurVo.TargetPoint);
                    MeController.SkillController.RequestUseSkill(0);
                    break;
            }
        }

        protected void Death()
        {
            MeController.DoDeath();
        }
    }
}
