namespace com.game.Public.Hud
{
    public class HeadInfoItemPool
    {
        public static HeadInfoItemPool Instance = new HeadInfoItemPool();
    }
}
