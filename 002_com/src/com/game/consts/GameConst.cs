/*
 * The channels (SDK types) that the game treats apart, and the checks by region that compare
 * AppStart.SDKType with them: a channel code's first digits tell its region (001 English,
 * 0006 and 2906 traditional Chinese, 002 Thai, 003 and 293 Vietnamese, 0100 the TSZN packages).
 */
using Assets.Plugins.SDKManager;
using com.game.start;

namespace com.game.consts
{
    /// <summary>
    /// Every check reads AppStart.SDKType afresh when it is called. Region checks match a code by
    /// its prefix, while brand checks compare whole codes.
    /// </summary>
    public class GameConst
    {
        /// <summary>
        /// These are readonly rather than const because their values come from SDKChannelConstants
        /// when GameConst's static fields are initialised.
        /// </summary>
        public static readonly string SDK_OFFICIAL_ENGLISH_AD = SDKChannelConstants.SDK_OFFICIAL_ENGLISH_AD;
        public static readonly string SDK_OFFICIAL_ENGLISH = SDKChannelConstants.SDK_OFFICIAL_ENGLISH;
        public const string SDK_OFFICIAL_ENGLISH2 = "001004";
        public const string SDK_OFFICIAL_ENGLISH3 = "001005";
        public const string SDK_OFFICIAL_ENGLISH4 = "001006";
        public const string SDK_OFFICIAL_ENGLISH5 = "001007";
        public const string SDK_TCL_ENG = "001008";
        public const string SDK_APUS_ENG = "001009";
        public const string SDK_CHANGYOU_ENG = "001010";
        public const string SDK_HS_ENG = "001011";
        public const string SDK_HSOBB_ENG = "001012";
        public const string SDK_BAIDU_ENG = "001013";
        public const string SDK_DORSANO_TW = "000604";
        public const string SDK_DORSANO_TW2 = "000605";
        public const string SDK_DORSANO_TW3 = "000606";
        public const string SDK_DORSANO_TW4 = "000607";
        public const string SDK_DORSANO_TW5 = "000608";
        public const string SDK_TAI_GARBEREN = "002002";
        public const string SDK_TAI_GARBEREN_TOTAL = "002003";
        public const string SDK_TAI_GARBEREN_SPLIT = "002004";
        public const string SDK_TSZN_VIVO = "010001";
        public const string SDK_TSZN_UC = "010002";
        public const string SDK_91WAN = "000122";

        public static bool IsEnglishVer()
        {
            // The "001" prefix already covers every ENG and ENGLISH2–5 code above, such as
            // "001008". The two named channels count as English whatever their code.
            return SdkStarts("001") || AppStart.SDKType == SDKChannelConstants.SDK_NOSDK_ENGLISH || AppStart.SDKType == SDKChannelConstants.SDK_IOS_ENGLISH;
        }

        public static bool IsEngMob()
        {
            return AppStart.SDKType == SDKChannelConstants.SDK_ENGLISH_MOB;
        }

        /// <summary>The English packages of the second official brand.</summary>
        public static bool IsVelteza()
        {
            string sdk = AppStart.SDKType;
            // Only exact matches count, so "001008" is English for IsEnglishVer but returns false
            // here.
            return sdk == SDK_OFFICIAL_ENGLISH2 || sdk == SDK_OFFICIAL_ENGLISH3 || sdk == SDK_OFFICIAL_ENGLISH4 || sdk == SDK_OFFICIAL_ENGLISH5;
        }

        public static bool IsFantiVer()
        {
            // The "0006" prefix takes in all five Dorsano codes, "000604" to "000608", so whenever
            // IsIdPlayTw is true this is true as well.
            return SdkStarts("0006") || SdkStarts("2906") || AppStart.SDKType == SDKChannelConstants.SDK_OFFICIAL_IOS_TW || AppStart.SDKType == SDKChannelConstants.SDK_NOSDK_FANTI;
        }

        /// <summary>The traditional Chinese packages of the Dorsano publisher.</summary>
        public static bool IsIdPlayTw()
        {
            string sdk = AppStart.SDKType;
            return sdk == SDK_DORSANO_TW || sdk == SDK_DORSANO_TW2 || sdk == SDK_DORSANO_TW3 || sdk == SDK_DORSANO_TW4 || sdk == SDK_DORSANO_TW5;
        }

        /// <summary>The traditional Chinese packages of the official brand (Google, Gash, QooApp, iOS).</summary>
        public static bool IsBrateZoTw()
        {
            string sdk = AppStart.SDKType;
            return sdk == SDKChannelConstants.SDK_GOOGLE_TW || sdk == SDKChannelConstants.SDK_GASH_TW || sdk == SDKChannelConstants.SDK_QOOAPP_TW || sdk == SDKChannelConstants.SDK_FANTASY_IOS_TW;
        }

        public static bool IsThai()
        {
            // This covers the three Garberen codes, "002002" to "002004", and any other code that
            // starts with "002".
            return SdkStarts("002");
        }

        public static bool IsYueVer()
        {
            return SdkStarts("003") || SdkStarts("293");
        }

        public static bool IsYingYongBao()
        {
            // A channel counts if its code starts with "0200" or if it is exactly the YINGYONGBAO
            // channel.
            return SdkStarts("0200") || AppStart.SDKType == SDKChannelConstants.SDK_YINGYONGBAO;
        }

        public static bool IsAppstoreCn()
        {
            return AppStart.SDKType == SDKChannelConstants.SDK_IOS_APPSTORE || AppStart.SDKType == SDKChannelConstants.SDK_IOS_APPSTORE_NEW;
        }

        /// <summary>The server's object kind for a display type: 1 monster, 2 player, 3 pet.</summary>
        public static int GetObjType(int displayType)
        {
            // 402 is tested first because it would also pass the >= 400 test. So 401 gives 1, 402
            // gives 3, 399 gives 2, and any negative value gives 2.
            if (displayType == 402)
            {
                return 3;
            }
            return displayType >= 400 ? 1 : 2;
        }

        private static bool SdkStarts(string prefix)
        {
            // The null test makes every prefix check return false, rather than throw, while
            // SDKType is null.
            return AppStart.SDKType != null && AppStart.SDKType.StartsWith(prefix);
        }
    }
}
