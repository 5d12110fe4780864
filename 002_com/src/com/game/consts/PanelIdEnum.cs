/*
 * Panel ids (UIGuideConst) of the equipment views.
 */
using Assets.Scripts.com.game.consts;

namespace com.game.consts
{
    public enum PanelIdEnum
    {
        Material = UIGuideConst.UI_GUIDE_EQUIP
    }
}
