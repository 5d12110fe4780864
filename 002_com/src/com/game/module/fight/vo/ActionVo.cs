/*
 * One action a role is told to take: its type ("run", "attack", "injured", "death"), where a run
 * ends (x and world z) and the point an attack faces. ACT_IDLE and ACT_RUN are the ActionMgr states
 * in which a role may take a new action.
 */
using UnityEngine;

namespace com.game.module.fight.vo
{
    public class ActionVo
    {
        public const int ACT_IDLE = ActionState.IDLE;
        public const int ACT_RUN = ActionState.RUN;

        public string ActionType;
        public Vector2 RunDestination;
        public Vector3 TargetPoint;
    }
}
