/*
 * The action states (ActionMgr.State) that the guides test: standing, running, using a skill.
 */
namespace com.u3d.bases.display.character
{
    public class ActionType
    {
        public const int Idel = ActionState.IDLE;
        public const int Run = ActionState.RUN;
        public const int Skill = ActionState.SKILL1;
    }
}
