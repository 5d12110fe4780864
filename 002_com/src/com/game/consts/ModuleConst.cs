namespace com.game.consts
{
    /// <summary>
    /// 模块id
    /// </summary>
    public class ModuleConst
    {
        /// <summary>
        /// 100武圣学院
        /// </summary>
        public const string M_100 = "100";
        /// <summary>
        /// 600 背包
        /// </summary>
        public const string M_600 = "600";
        /// <summary>
        /// B00 竞技场
        /// </summary>
        public const string M_B00 = "B00";
        /// <summary>
        /// 700 装备系统
        /// </summary>
        public const string M_700 = "700";
        /// <summary>
        /// H00 英雄系统
        /// </summary>
        public const string M_H00 = "H00";
        /// <summary>
        /// T00 委托系统
        /// </summary>
        public const string M_T00 = "T00";
        /// <summary>
        /// 守城
        /// </summary>
        public const string M_M00 = "M00";
    }
}
