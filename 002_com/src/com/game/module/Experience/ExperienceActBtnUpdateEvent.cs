/*
 * Carries a type and an on/off state as a single event object.
 */
namespace com.game.module.Experience
{
    public class ExperienceActBtnUpdateEvent
    {
        public int type;
        public bool state;

        public ExperienceActBtnUpdateEvent(int type,bool state)
        {
            this.type = type;
            this.state = state;
        }
    }
}
