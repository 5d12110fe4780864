/*
 * Supplies fixed per-region values and behavior from one shared instance: the stamina purchase and
 * guild creation amounts, the wing level, the roulette timing, team battle notices and random name
 * patterns. The share flow checks the player's level and the region and SDK flags, then passes a
 * title, a link string and a message to the SDK. It stores the share type so that a later callback
 * can claim the matching reward.
 */
using static com.game.Main;
using com.game.consts;
using com.game.start;
using com.game.Public.Confirm;
using UnityEngine;
using System;
using com.game.manager;
using com.game.utils;
using com.net.interfaces;
using com.game;
using com.game.module.test;
using com.game.module.InvestPlan;
using Com.Game.Module.Arena;
using Com.Game;
using com.game.vo;

namespace com.game.manager
{
    /// <summary>
    /// Plain data holders with public fields only; no logic here reads or writes them.
    /// </summary>
    public class SysSkillBaseVo_Mix
    {
        public int id;
        public int data_per;
        public int data_fixed;
    }

    public class SysMapVo_Mix
    {
        public int id;
        /// <summary>
        /// 推荐战力
        /// </summary>
        public int fight_capacity;
    }
}

public class DifferentManager
{
    /// <summary>
    /// Created eagerly when the type is first used; every caller shares this instance and therefore
    /// the single currType value.
    /// </summary>
    public static DifferentManager instance = new DifferentManager();

    /// <summary>
    /// Holds the type of the last share that reached the SDK, and FacebookShareCallBack reports it.
    /// If the callback runs before any share, it reports LEVEL_UP.
    /// </summary>
    FacebookShareType currType = FacebookShareType.LEVEL_UP;

    #region 购买体力
    /// <summary>
    /// Returned as a string and the same for every region, so callers must parse it to use it as a
    /// number.
    /// </summary>
    public string GetBuyTiLiVal()
    {
        string buy_tili = "120";
        return buy_tili;
    }
    #endregion
    #region 创建公会开销
    public string GetCreateGuildLingShi()
    {
        string create_cost = "100";
        return create_cost;
    }
    #endregion

    #region 分享
    /// <summary>
    /// Players below level 20 and the Fanti region return here before any SDK call, so currType
    /// keeps its previous value.
    /// </summary>
    public void FacebookShare(FacebookShareType type)
    {
        if (MeVo.instance.Level < 20)
        {
            return;
        }
        string title = string.Empty;
        string url = string.Empty;
        string str = string.Empty;
        if (GameConst.IsFantiVer())
        {
            return;
        }
        else if (GameConst.IsEnglishVer())
        {
            // The link string carries two parts joined by "|": the page link, then an image link
            // appended for the matching SDK type.
            url = "https://social.example/studio-page";
            if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD ||
                AppStart.SDKType == GameConst.SDK_CHANGYOU_ENG ||
                AppStart.SDKType == GameConst.SDK_TCL_ENG ||
                AppStart.SDKType == GameConst.SDK_APUS_ENG)
            {
                title = "Create Myth";
                url += "|http://cdn.example/uploads/allimg/150730/1_1354181671.png";
            }
            else if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2)
            {
                title = "Original Myth";
                url += "|http://cdn.example/uploads/allimg/150730/1_1354186642.png";
            }
            else if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH)
            {
                title = "Scuffle Myth";
                url += "|http://cdn.example/uploads/allimg/150730/1_1354189333.png";
            }
            else if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3)
            {
                title = "Sky Blade";
                url += "|http://cdn.example/uploads/allimg/150907/2_1517227791.png";
            }
            else
            {
                // English builds with any other SDK type share nothing.
                return;
            }
            if (type == FacebookShareType.LEVEL_UP)
            {
                str = "Level up again, wow! My combat power is outrageous, seems play low is impossible! Come and play with me right now.";
            }
            else
            {
                str = "Fantastic! Another talisman, Lady luck is with me, come and try our luck together!";
            }
        }
        else if (GameConst.IsYueVer())
        {
            url = "https://social.example/publisher-page";
            url += "|http://publisher-cdn.example/logo-icon.png";
            title = "Đế Tôn";
            if (type == FacebookShareType.LEVEL_UP)
            {
                str = "Cấp càng cao trải nghiệm càng phê!Cánh ảo hóa, Pet hoành tráng, Pháp Bảo vô số! mau tham gia cùng tôi để trải nghiệm!";
            }
            else
            {
                str = "Vận may không dừng, nhận quà không ngừng";
            }
        }
        else return;

        // currType is updated only after this call, so the early returns above never change which
        // reward the callback claims.
        MySDKManager.FacebookShare(title, url, str);
        currType = type;
    }

    public void FacebookShareCallBack()
    {
        // Sends the enum's underlying value narrowed to a byte.
        InvestPlanControl.Instance.GetFacebookReward((byte)currType);
    }
    #endregion
    /// <summary>
    ///获得翅膀经验所需PK等级
    /// </summary>
    /// <returns></returns>
    public int WingGetLevel()
    {
        return 5;
    }
    /// <summary>
    /// 四个语言都要控制幸运轮,消费排行榜是否要显示
    /// </summary>
    public bool LuckDrawCostRankActive()
    {
        return true;
    }

    public int GiftLuckyRouletteRandomTime()
    {
        // The int overload excludes the upper bound, so the result is 5 to 14.
        return UnityEngine.Random.Range(5, 15);
    }

    public string GetTeamCopyDoubleText()
    {
        // The text comes from the language table by key, so it follows the active language, not
        // the region checks.
        string dtString = LanguageManager.GetWord("DifferentManager_500");
        return dtString;
    }



    public string GetTeamCopyDoubleText2()
    {
        return LanguageManager.GetWord("DifferentManager_700");
    }

    /// <summary>
    /// Each inner array is one name pattern made of the letter codes as written. English builds get
    /// four patterns and all others get seven. A new array is built on every call, so callers may
    /// change it freely.
    /// </summary>
    public string[][] GetRandomRoleNameLayout()
    {
        string[][] layouts;
        
        if (GameConst.IsEnglishVer())
        {
            layouts = new string[][] { new[] { "s" }, new[] { "t", "s" }, new[] { "s", "t" }, new[] { "t", "s", "t" } };
        }
        else
        {
            layouts = new string[][] { new[] { "s", "s", "d" }, new[] { "s", "d" }, new[] { "d", "d" }, new[] { "d", "s", "s" }, new[] { "x", "s" }, new[] { "x", "d" }, new[] { "x", "s", "s" } };
        }
        return layouts;
    }
}
