namespace com.game.module.map
{
    public class MapControl : com.game.module.test.BaseControl<MapControl>
    {
    }
}
