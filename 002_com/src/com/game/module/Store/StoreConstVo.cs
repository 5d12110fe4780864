using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using PCustomDataType;

namespace com.game.module.Store
{
	public class StoreConstVo
	{
	}
	
	/// <summary>
	/// 已选择物品数据
	/// </summary>
	public class SelectedGoods
	{
		/// <summary>
		/// 装备编号id
		/// </summary>
		public uint id;     //装备表erquip.sheet('id')对应

		/// <summary>
		/// 申购数量
		/// </summary>
		public uint num;

		/// <summary>
		/// 物品类型
		/// </summary>
		public ushort type;     //'erquip.sheet('subid')

		/// <summary>
		/// 物品子类型
		/// </summary>
		public ushort subType;      //'erquip.sheet('type')
	}
	
    /// <summary>
    /// 限时物品
    /// </summary>
    public class LimitGoods
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public uint id;

        /// <summary>
        /// 购买数量
        /// </summary>
        public uint sum;

        /// <summary>
        /// 格子位置索引
        /// </summary>
        public byte pos;

        /// <summary>
        /// 价格
        /// </summary>
        public uint price;
		
		/// <summary>
		/// 购买次数
		/// </summary>
		public uint count;

    }

    /// <summary>
    /// 元宝购买物品
    /// </summary>
    public class GoldGoods
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public uint id;

        /// <summary>
        /// 剩余数量
        /// </summary>
        public uint remain;

    }

    /// <summary>
    /// VIP商城物品排序回调
    /// </summary>
    public class ICMallVo : IComparer<SysVipMallVo>
    {
        public int Compare(SysVipMallVo x, SysVipMallVo y)
        {
            return x.queue.CompareTo(y.queue);
        }
    }
}
