/*
 * A display that is clicked like a player or a monster: the click goes straight to the map's hit
 * callback.
 */
namespace com.u3d.bases.display.character
{
    public class ModeDisplay : BaseDisplay
    {
    }
}
