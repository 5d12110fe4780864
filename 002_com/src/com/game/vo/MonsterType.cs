/*
 * Monster kinds (SysMonsterVo.type) that MonsterAiController runs apart: a type 6 monster runs its
 * path to a point and keeps that path when it stops.
 */
namespace com.game.vo
{
    public enum MonsterType
    {
        MON_TYPE_FLEE = 4,
        MON_TYPE_ASSASSIN = 5,
        MON_TYPE_RUN = 6,
        MON_TYPE_TOTEM = 7
    }
}
