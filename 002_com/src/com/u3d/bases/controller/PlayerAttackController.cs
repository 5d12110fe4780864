/*
 * Action queue of a player: a dead player takes only death, and a player that may not use
 * skills takes no attack.
 */
using com.game.module.fight.vo;
using com.game.vo;

namespace com.u3d.bases.controller
{
    public class PlayerAttackController : AttackControllerBase
    {
        public override void AddAttackList(ActionVo vo, bool isPush = false)
        {
            BaseRoleVo roleVo = MeController.GetMeVo();
            if (roleVo != null && roleVo.CurHp == 0 && vo.ActionType != "death")
                return;
            if (vo.ActionType == "attack" && roleVo != null && roleVo.isNoUseSkill())
                return;
            base.AddAttackList(vo, isPush);
        }

        /// <summary>
        /// Whether the player has attacks queued or is in an attack or skill action.
        /// </summary>
        public bool IsInBattle()
        {
            if (AttackList.Count > 0)
                return true;
            int state = MeController.ACTControler != null ? MeController.ACTControler.State : ActionState.IDLE;
            return (state >= ActionState.ATTACK1 && state <= ActionState.SKILL3) || state == ActionState.SKILL4;
        }
    }
}
