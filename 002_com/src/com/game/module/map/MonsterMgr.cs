namespace com.game.module.map
{
    public class MonsterMgr
    {
    }
}
