/*
 * Map types (SysMapVo.type) that the state level screen treats apart.
 */
namespace com.game.manager
{
    public enum eMapType
    {
        ENMT_JingYingBoss = 5
    }
}
