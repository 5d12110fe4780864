/*
 * The activities of the experience screen, numbered as their views' panel ids (UIGuideConst).
 */
namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Ten members take their values from UIGuideConst, so each stays equal to that panel id even
    /// if UIGuideConst changes.
    /// </summary>
    public enum Activity_Id
    {
        T_PALACE = UIGuideConst.UI_GUIDE_CLIMB_TOWER,
        AE_AREA = UIGuideConst.UI_GUIDE_ADVENTURE,
        SECRT_AREA = UIGuideConst.UI_GUIDE_EXPLORATION,
        WORLD_BOSS = UIGuideConst.UI_GUIDE_WORLDBOSS,
        G_GUILD = UIGuideConst.UI_GUIDE_GUARD_SHENGZONG,
        CHANG_JIN_BANG = UIGuideConst.UI_GUIDE_QUIZ,
        GONG_XUN = UIGuideConst.UI_GUIDE_WUXINGSHILIAN,
        PVP1V1 = UIGuideConst.UI_GUIDE_PVPDUEL,
        TEAME_COPY = UIGuideConst.UI_GUIDE_TEAMCOPY,
        ZHAO_HUAN_SHI = UIGuideConst.UI_GUIDE_BOSSRANDOM,
        /// <summary>
        /// The last four values are written out here as literals, so a change in UIGuideConst does
        /// not move them.
        /// </summary>
        PVP_LUAN_DOU = 99,
        ZI_FU = 108,
        KING_WAR = 122,
        STAR_MAZE = 158
    }
}
