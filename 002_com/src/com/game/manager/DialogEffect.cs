/*
 * How a head text moves (HeadInfoItemManager.ShowHeadInfo's dir): POP floats up.
 */
namespace com.game.manager
{
    public class DialogEffect
    {
        public const int POP = 4;
    }
}
