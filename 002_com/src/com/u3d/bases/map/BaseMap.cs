/*
 * A map's player display and what happens when the player reaches a display clicked on the map.
 */
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.u3d.bases.map
{
    public class BaseMap
    {
        public MeDisplay me;

        public virtual void hitCallback(BaseDisplay display)
        {
        }

        public virtual bool monseClickEnable()
        {
            return false;
        }
    }
}
