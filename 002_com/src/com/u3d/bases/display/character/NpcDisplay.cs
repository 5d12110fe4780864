namespace com.u3d.bases.display.character
{
    public class NpcDisplay : BaseDisplay
    {
    }
}
