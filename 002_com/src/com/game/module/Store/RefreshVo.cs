namespace com.game.module.Store
{
	/// <summary>
	/// 刷新接口数据
	/// </summary>
	public class RefreshVo
	{
		/// <summary>
		/// 货币类型( 1元宝 2铜钱 3绑定元宝)
		/// </summary>
		public byte moneyType;

		/// <summary>
		/// 货币数量
		/// </summary>
		public uint money;

		/// <summary>
		/// 可刷新次数
		/// </summary>
		public ushort num;
	}
}
