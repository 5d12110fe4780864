/*
 * RequestMedalInfo sends an empty 2_1 request. The reply, registered under 2*256 + 1 = 513,
 * replaces medalList.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using PCustomDataType;

namespace Com.Game.Module.Medal
{
    /// <summary>
    /// 勋章(协议 2_1)：进入场景后请求，回复为勋章列表。
    /// </summary>
    public class MedalControl : BaseControl<MedalControl>
    {
        public List<PMedal> medalList = new List<PMedal>();

        protected override void NetListener()
        {
            AppNet.main.addCMD("513", Fun_2_1);
        }

        public void RequestMedalInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 2, 1);
        }

        private void Fun_2_1(INetData data)
        {
            // The list is cleared first, so each reply replaces it rather than adding to it.
            medalList.Clear();
            PMedal.readLoop(data.GetMemoryStream(), medalList);
        }
    }
}
