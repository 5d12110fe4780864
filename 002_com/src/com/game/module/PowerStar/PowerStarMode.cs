/*
 * Holds the last power star info received from the server and the update codes that
 * PowerStarControl raises after each reply. It also counts the power items in the PowerMode bag.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Power;

namespace com.game.module.PowerStar
{
    //====================================
    //能量星阵
    //====================================
    public class PowerStarMode : BaseMode<PowerStarMode>
    {
        //更新
        public const int UPDATE_INFO = 1;
        public const int UPDATE_HIT = 2;
        public const int UPDATE_REFRESH = 3;
        public const int UPDATE_BUY = 4;

        /// <summary>
        /// Replaced whole by the info reply, then updated field by field by the hit, refresh and
        /// buy replies.
        /// </summary>
        public PowerStarInfoMsg_57_1 info;

        //获取背包物品数量
        public uint GetBagAllItemCount()
        {
            // Counts every entry, empty ones included, so the result equals the bag list length,
            // or 0 when PowerMode has no list.
            uint propAll = 0;
            List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
            if (bagList != null)
            {
                for (int i = 0; i < bagList.Count; i++)
                {
                    PCustomDataType.PPower info = bagList[i];
                    propAll++;
                }
            }
            return propAll;
        }
    }
}
