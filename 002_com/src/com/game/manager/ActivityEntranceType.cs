/*
 * Activities of the experience screen entered from other modules, by their panel id.
 */
using Assets.Scripts.com.game.consts;

namespace com.game.manager
{
    public enum ActivityEntranceType
    {
        Boss = Activity_Id.ZHAO_HUAN_SHI
    }
}
