/*
 * Kinds of map (SysMapVo.type): the city and its open fields, and the copies.
 */
namespace com.game.module.map
{
    public enum MapType
    {
        COMMON = 1,
        COPY = 3
    }
}
