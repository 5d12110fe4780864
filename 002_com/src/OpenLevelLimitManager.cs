/*
 * Gates features by player level using guide-limit records fetched by id; a missing record, or one
 * whose ID differs from the requested id, means no limit. The two checks report opposite senses
 * and can show a localized error naming the required level.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;

public class OpenLevelLimitManager : MonoBehaviour
{
    public OpenLevelLimitManager()
    {
    }

    /// <summary>
    /// True means locked: with record lvl 10, playerLevel 8 returns true and always shows the
    /// error, while 10 returns false.
    /// </summary>
    public static bool checkLeveByGuideLimitID(int id, int playerLevel)
    {
        bool returnValue = false;
        var vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) id);
        if (vo != null && vo.ID == id)
        {
            if (playerLevel < vo.lvl)
            {
                returnValue = true;
                string content = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit" , "" + vo.lvl);
                MessageManager.ShowError(content);
            }
        }
        return returnValue;
    }

    public static bool CheckOpenState( int id, bool isShowTips = false )
    {
        bool returnValue = false;
        var vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if ( vo != null && vo.ID == id )
        {
            if ( MeVo.instance.Level < vo.lvl )
            {
                returnValue = true;
                if ( isShowTips )
                {
                    string content = LanguageManager.GetWord( "OpenLevelLimitManager.levelLimit" , "" + vo.lvl );
                    MessageManager.ShowError( content );
                }
               
            }
        }
        // Inverted, so true means open; isShowTips only controls whether the message appears.
        return !returnValue;
    }

    public static int GetOpenLevel(int id)
    {
        var vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if ( vo != null && vo.ID == id )
        {
            return vo.lvl;
        }
        // Without a matching record the open level is 0.
        return 0;
    }
}
