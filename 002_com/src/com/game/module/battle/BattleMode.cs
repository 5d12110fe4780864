namespace com.game.module.battle
{
    public class BattleMode : com.game.module.test.BaseMode<BattleMode>
    {
    }
}
