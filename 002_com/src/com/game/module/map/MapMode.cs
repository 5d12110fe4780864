namespace com.game.module.map
{
    public class MapMode : com.game.module.test.BaseMode<MapMode>
    {
    }
}
