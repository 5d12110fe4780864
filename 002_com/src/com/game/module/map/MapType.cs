namespace com.game.module.map
{
    public enum MapType
    {
    }
}
