/*
 * Handles two server replies for gold buying, registered under commands "810" and "811" in
 * NetListener. The first parses purchase info (times, remaining times, diamond and gold values,
 * batch diamond) and passes it to GoldBoxMode. The second stores the crit list when code is 0, and
 * otherwise shows the error for that code through ErrorCodeManager.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using UnityEngine;
using com.game.Public.Message;

namespace Com.Game.Module.GoldBox
{
    public class GoldBoxControl : BaseControl<GoldBoxControl>
    {
        public GoldBoxControl()
        {

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("810", Fun_3_42);
            AppNet.main.addCMD("811", Fun_3_43);
        }


        void Fun_3_42(INetData data)
        {
            RoleGoldBuyInfoMsg_3_42 msg = new RoleGoldBuyInfoMsg_3_42();
            msg.read(data.GetMemoryStream());
            Singleton<GoldBoxMode>.Instance.SetGoldBuyInfo(msg.times, msg.remainTimes, msg.diam, msg.gold, msg.batchDiam);
        }

        void Fun_3_43(INetData data)
        {
            RoleGoldBuyMsg_3_43 msg = new RoleGoldBuyMsg_3_43();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<GoldBoxMode>.Instance.GoldCritList = msg.critList;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
