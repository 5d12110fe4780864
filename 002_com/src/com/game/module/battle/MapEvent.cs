namespace com.game.module.battle
{
    public enum MapEvent
    {
    }
}
