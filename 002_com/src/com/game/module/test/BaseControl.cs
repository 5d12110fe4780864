/*
 * The base of every control (a module's link to the game server), one instance per control type.
 * Creating the instance registers the control's message handlers through NetListener.
 */
namespace com.game.module.test
{
    public class BaseControl<T> : Singleton<T> where T : new()
    {
        public BaseControl()
        {
            NetListener();
        }

        /// <summary>Registers the control's handlers with AppNet.main.addCMD.</summary>
        protected virtual void NetListener()
        {
        }
    }
}
