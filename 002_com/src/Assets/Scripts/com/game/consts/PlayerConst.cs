/*
 * Supplies localized player texts: class names by job, a default sex per job, and display names
 * for attributes. All text comes from LanguageManager.GetWord with fixed keys. Attribute names are
 * fetched once, while the type initialises, and kept in a static dictionary; class names are
 * fetched again on every call. Job values run from JOB_NONE to JOB_MAX, with the three playable
 * jobs between them.
 */
using System.Collections.Generic;
using com.game.manager;
namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// 玩家常量
    /// </summary>
    public class PlayerConst
    {


        /// <summary>
        /// Keyed by PropertyConst. Each entry's text is captured once during type initialisation
        /// and is never refreshed by this class, so a later call returns the word fetched at that
        /// time.
        /// </summary>
        static  Dictionary<PropertyConst, string> properties = new Dictionary<PropertyConst, string>()
        {
            {PropertyConst.hp,LanguageManager.GetWord("PlayerConst_400") },
            {PropertyConst.mp,LanguageManager.GetWord("PlayerConst_500") },
            {PropertyConst.att,LanguageManager.GetWord("PlayerConst_600") },
            {PropertyConst.def,LanguageManager.GetWord("PlayerConst_700") },
            {PropertyConst.hit,LanguageManager.GetWord("PlayerConst_800") },
            {PropertyConst.dodge,LanguageManager.GetWord("PlayerConst_900") },
            {PropertyConst.crit,LanguageManager.GetWord("PlayerConst_1000") },
            {PropertyConst.flex,LanguageManager.GetWord("PlayerConst_1100") },
            {PropertyConst.hurt_re,LanguageManager.GetWord("PlayerConst_1200") },
            {PropertyConst.def_re,LanguageManager.GetWord("PlayerConst_1300") },
            {PropertyConst.hurt,LanguageManager.GetWord("PlayerConst_1400") },
            {PropertyConst.att_fire,LanguageManager.GetWord("PlayerConst_1500") },
            {PropertyConst.att_gold,LanguageManager.GetWord("PlayerConst_1600") },
            {PropertyConst.att_wood,LanguageManager.GetWord("PlayerConst_1700") },
            {PropertyConst.att_water,LanguageManager.GetWord("PlayerConst_1800") },
            {PropertyConst.att_earth,LanguageManager.GetWord("PlayerConst_1900") },
            {PropertyConst.def_fire,LanguageManager.GetWord("PlayerConst_2000") },
            {PropertyConst.def_gold,LanguageManager.GetWord("PlayerConst_2100") },
            {PropertyConst.def_wood,LanguageManager.GetWord("PlayerConst_2200") },
            {PropertyConst.def_water,LanguageManager.GetWord("PlayerConst_2300") },
            {PropertyConst.def_earth,LanguageManager.GetWord("PlayerConst_2400") },
            {PropertyConst.speed,LanguageManager.GetWord("PlayerConst_2500") },
            {PropertyConst.att_speed,LanguageManager.GetWord("PlayerConst_2600") },
            {PropertyConst.hp_cur,LanguageManager.GetWord("PlayerConst_2700") },
            {PropertyConst.mp_cur,LanguageManager.GetWord("PlayerConst_2800") },
            {PropertyConst.dizzy,LanguageManager.GetWord("PlayerConst_2900") },
            {PropertyConst.silence,LanguageManager.GetWord("PlayerConst_3000") },
            {PropertyConst.sleep,LanguageManager.GetWord("PlayerConst_3100") },
            {PropertyConst.petrifact,LanguageManager.GetWord("PlayerConst_3200") },
            {PropertyConst.hurt_reflect,LanguageManager.GetWord("PlayerConst_3300") },
            {PropertyConst.hidden,LanguageManager.GetWord("PlayerConst_3400") },
            {PropertyConst.god,LanguageManager.GetWord("PlayerConst_3500") },
            {PropertyConst.bondage,LanguageManager.GetWord("PlayerConst_3600") },
            {PropertyConst.pasv_shield,LanguageManager.GetWord("PlayerConst_3700") },
            {PropertyConst.auto_shield,LanguageManager.GetWord("PlayerConst_3800") },
            {PropertyConst.charm,LanguageManager.GetWord("PlayerConst_3900") },
            {PropertyConst.noCri,LanguageManager.GetWord("PlayerConst_4000") }
        };
        /// <summary>
        /// 职业
        /// </summary>
        public enum PlayerJobConst
        {
            /// <summary>
            /// JOB_NONE is 0 and the next values follow implicitly as 1, 2 and 3, which makes
            /// JOB_MAX 4. A job inserted before JOB_MAX moves JOB_MAX up with it, so the range
            /// check in getJobNameById still covers it.
            /// </summary>
            JOB_NONE = 0,//未知
            JOB_JIANZUN,//剑尊
            JOB_YAOHU,//妖狐
            JOB_MOYING,//魔影
            JOB_MAX,//最大值
        }

        public static string getJobNameById(PlayerJobConst job)
        {
            // Returns an empty string for 0 and for anything at or above JOB_MAX, including ints
            // cast past the enum's range. A negative cast passes this check but falls to the
            // switch default, which also returns empty.
            if (job >= PlayerJobConst.JOB_MAX || job == PlayerJobConst.JOB_NONE)
            {
                return string.Empty;
            }

            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                    return LanguageManager.GetWord("PlayerConst_100");
                case PlayerJobConst.JOB_YAOHU:
                    return LanguageManager.GetWord("PlayerConst_200");
                case PlayerJobConst.JOB_MOYING:
                    return LanguageManager.GetWord("PlayerConst_300");
                default:
                     return string.Empty;
            }
        }

        /// <summary>
        /// Returns 2 only for JOB_YAOHU. Every other value gives 1, including JOB_NONE, JOB_MAX and
        /// out-of-range casts, so 1 is the fallback.
        /// </summary>
        public static int getSexByJob(PlayerJobConst job)
        {
            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                case PlayerJobConst.JOB_MOYING:
                    return 1;
                case PlayerJobConst.JOB_YAOHU:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Indexes the static table directly, so an attribute missing from it throws
        /// KeyNotFoundException instead of returning an empty string.
        /// </summary>
        public static string getPropertyNameById(PropertyConst propertyId)
        {
            return properties[propertyId];
        }
    }
}
