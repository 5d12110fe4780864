/*
 * Integer module numbers from 1 to 10 for protocol handling.
 */
namespace com.game.consts
{
    /// <summary>
    /// 模块常量
    /// </summary>
    public class ProtocolConst
    {
        public const int MODULE_ONE = 1;
        public const int MODULE_TWO = 2;
        public const int MODULE_THREE = 3;
        public const int MODULE_FOUR = 4;
        public const int MODULE_FIVE = 5;
        public const int MODULE_SIX = 6;
        public const int MODULE_SEVEN = 7;
        public const int MODULE_EIGHT = 8;
        public const int MODULE_NINE = 9;
        public const int MODULE_TEN = 10;

        /// <summary>
        /// MODULE_EIGHT_SIX and MODULE_EIGHT_SEVEN equal 6 and 7, the same values as MODULE_SIX and
        /// MODULE_SEVEN.
        /// </summary>
        public const int MODULE_EIGHT_SIX = 6;
        public const int MODULE_EIGHT_SEVEN = 7;
    }
}
