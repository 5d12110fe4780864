/*
 * Defines six integer constants, numbered 1 to 6, in one class.
 */
namespace com.game.module.Trump
{
    public class TrumpTitleConstant
    {
        public const int JING = 1, MU = 2, SHUI = 3, HUO = 4, TU = 5, XUANXI = 6;
    }
}
