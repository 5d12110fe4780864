namespace Com.Game.Module.Role
{
    /// <summary>
    /// 背包界面页签，值即 GoodsView.bagToggles 的下标(GoodsMode.BagCategory)。
    /// </summary>
    public enum GoodsType : uint
    {
        GoodTable = (uint)GoodsMode.BagCategory.Consumable
    }
}
