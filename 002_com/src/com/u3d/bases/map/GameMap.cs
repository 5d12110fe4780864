namespace com.u3d.bases.map
{
    public class GameMap : BaseMap
    {
        public MapParser mapParser;
    }
}
