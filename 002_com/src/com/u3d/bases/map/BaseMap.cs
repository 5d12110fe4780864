namespace com.u3d.bases.map
{
    public class BaseMap
    {
        public com.u3d.bases.display.character.MeDisplay me;
    }
}
