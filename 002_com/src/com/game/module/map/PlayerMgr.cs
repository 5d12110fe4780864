namespace com.game.module.map
{
    public class PlayerMgr
    {
        public static PlayerMgr instance = new PlayerMgr();
    }
}
