/*
 * Panel ids (UIGuideConst) of views that are opened under more than one id.
 */
using Assets.Scripts.com.game.consts;

namespace com.game.consts
{
    public class PanelConst
    {
        public const int CLOSET = UIGuideConst.UI_GUIDE_FASHION;
        public const int CLOSET_WEAPON = UIGuideConst.UI_GUIDE_LIGHTWEAPON;
        public const int NUM_Boss = UIGuideConst.UI_GUIDE_BOSSRANDOM;
    }
}
