/*
 * Holds a single uint title id, MARRY_TITLE, as a compile-time constant.
 */
namespace com.game.consts
{
    public class TitleConst
    {
        public const uint MARRY_TITLE = 30005;
    }
}
