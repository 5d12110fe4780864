/*
 * Declares BattleControl as an empty singleton controller on BaseControl, with no behavior of its
 * own.
 */
using com.game.module.test;
using Proto;
using com.game;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Manager;
namespace com.game.module.battle
{
    public class BattleControl : BaseControl<BattleControl>
    {
        public BattleControl()
        {
        }
    }
}
