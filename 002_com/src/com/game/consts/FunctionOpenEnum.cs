/*
 * The opening-level ids (SysGuideLimitVo) of the alchemy furnace's tabs, and the VIP right of the
 * ten-level strengthening.
 */
using Assets.Scripts.com.game.consts;

namespace com.game.consts
{
    public class FunctionOpenEnum
    {
        public const int equipPolish = UIGuideConst.UI_GUIDE_POLISH;
        public const int equipBless = UIGuideConst.UI_GUIDE_FUWEN;
        public const int equipMark = 88;
        public const int equipRefining = 89;
        public const int alchemyStrengExtra = VIPDroitConst.Strengthen_ten;
    }
}
