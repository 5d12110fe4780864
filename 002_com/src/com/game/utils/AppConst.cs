/*
 * Time spans in seconds.
 */
namespace com.game.utils
{
    public class AppConst
    {
        public const int DAY_SECS = 86400;
    }
}
