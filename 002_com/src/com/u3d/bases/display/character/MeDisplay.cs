namespace com.u3d.bases.display.character
{
    public class MeDisplay : PlayerDisplay
    {
    }
}
