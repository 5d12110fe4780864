/*
 * Panel ids (UIGuideConst) of the city's entrances.
 */
using Assets.Scripts.com.game.consts;

namespace com.game.manager
{
    public enum PANELID
    {
        CITY_ADVENTURE = UIGuideConst.UI_GUIDE_ADVENTURE
    }
}
