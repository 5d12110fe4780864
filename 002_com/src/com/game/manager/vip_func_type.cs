/*
 * VIP rights (SysVipDroitVo.type) of the copies' sweeping.
 */
namespace com.game.manager
{
    public enum vip_func_type
    {
        COPY_FAST_COMBAT = 5,
        COPY_FAST_COMBAT_10 = 6
    }
}
