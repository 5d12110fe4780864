/*
 * An NpcDisplay variant whose only change is drawing on the Player sorting layer.
 */
namespace com.u3d.bases.display.character
{
    public class ServerNpcDisplay : NpcDisplay
    {
        public ServerNpcDisplay()
            : base()
        {
        }
        protected override string SortingLayer
        {
            get { return "Player"; }
        }
    }
}
