namespace com.u3d.bases.map
{
    public class MapParser
    {
    }
}
