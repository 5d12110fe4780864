/*
 * Arguments of ActionMgr.CheckIsShowCityState: as a player (display type 100) on a city map a role
 * model stands in its city pose.
 */
namespace com.game.consts
{
    public enum ActionIndex
    {
        City_Animation_Stand = 100
    }
}
