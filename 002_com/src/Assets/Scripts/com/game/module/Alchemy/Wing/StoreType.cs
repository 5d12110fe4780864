/*
 * The mall pages whose limited goods MallMode.GetLimitGoods looks up.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    public enum StoreType : byte
    {
        _STORE_SHOP = 1
    }
}
