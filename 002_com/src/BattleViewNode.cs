/*
 * Extends IView with a TryOpen method that takes a BattleView and returns bool.
 */
using com.game.module.battle;
using com.game.module.test;

public interface BattleViewNode : IView
{
    bool TryOpen(BattleView battle);
}
