/*
 * The player's own role: one instance for the session, filled from the server's role messages.
 * DataUpdate codes reach both DataUpdatedHandler and the views' DataUpdated(sender, code).
 */
using com.game.consts;

namespace com.game.vo
{
    public class MeVo : PlayerVo
    {
        /// <summary>
        /// Update codes that DataUpdated listeners receive as the code argument, next to the codes
        /// the base role raises.
        /// </summary>
        public const int DataHpMpUpdate = 2;
        public const int DataMyPetSummon = 3;
        public const int DataMyPetHpUpdate = 4;
        public const int DataVIPLevelUpdate = 5;

        /// <summary>
        /// Created when the class loads; SkillController compares a role with this instance so that
        /// only the player's own role pays mana.
        /// </summary>
        public static MeVo instance = new MeVo();

        public event MeDataUpateHandler DataUpdated;

        public string accountName;
        public uint serverId;
        public uint qqZoneId;
        public uint regTime;
        public uint gold;
        public uint diamond;
        public uint arenaCoin;
        public uint expedition;
        public uint livenessCoin;
        public uint exp;
        public uint expFull;
        public uint vigour;
        public uint vigourFull;
        public uint DiamNeedForVigour;
        public uint MpBottle;
        public uint TopLevel;
        public uint guildId;
        public string guildName;
        public bool loveOnline;

        public MeVo()
        {
            // Relays every code raised on the base DataUpdatedHandler as DataUpdated with this
            // instance as sender; the null check skips it while no view listens.
            DataUpdatedHandler += delegate(int code)
            {
                if (DataUpdated != null)
                {
                    DataUpdated(this, code);
                }
            };
        }

        /// <summary>The gold in ten-thousands, which the money labels show from one million up.</summary>
        public string DiamStr
        {
            // Integer division drops the rest: gold 1,234,567 gives 123 followed by the unit sign,
            // and the 4,567 are not shown.
            get { return gold / 10000 + "万"; }
        }

        public uint GetMoneyByType(StoreShopConst.MoneyType type)
        {
            switch (type)
            {
                case StoreShopConst.MoneyType.Diamond:
                    return diamond;
                case StoreShopConst.MoneyType.Gold:
                    return gold;
                case StoreShopConst.MoneyType.ARENA:
                    return arenaCoin;
                case StoreShopConst.MoneyType.EXPEDITION:
                    return expedition;
                case StoreShopConst.MoneyType.Liveness:
                    return livenessCoin;
            }
            // Money types not listed give 0 rather than an error.
            return 0;
        }

        public void SetTitleActive(bool value)
        {
            // Titles show only on the map's display of the player; before that display exists the
            // call does nothing.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.SetTitleVisible(value);
            }
        }
    }
}
