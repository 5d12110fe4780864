/*
 * Map display that adds only a copy group id, which defaults to 0.
 */
namespace com.u3d.bases.display.effect
{
    public class CopyPointDisplay : BaseDisplay
    {
        public int copyGroupId = 0;

        public CopyPointDisplay()
        {
        }
    }
}
