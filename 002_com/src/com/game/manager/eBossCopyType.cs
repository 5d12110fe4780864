/*
 * Subtypes (SysMapVo.subtype) of the elite boss maps.
 */
namespace com.game.manager
{
    public enum eBossCopyType
    {
        ENBCT_Divine = 1,
        ENBCT_Devil = 2
    }
}
