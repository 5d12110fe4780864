/*
 * Sends VIP requests to the server and applies the replies. getVipInfo and getReward each write
 * one request, and the handlers registered in NetListener parse the replies into VIPModel, MeVo
 * and VIPView. The info handler compares the new experience with the stored value before
 * overwriting it, so a gain message needs an earlier reply to compare against. OpenVipConfirm
 * builds a prompt around the required level.
 */
using System;
using System.IO;
using Proto;
using com.game;
using com.game.vo;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.manager;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPControl : BaseControl<VIPControl>
    {
        public VIPControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("8193", Fun_32_1);
            AppNet.main.addCMD("8194", Fun_32_2);
        }

        /// <summary>
        /// 拉取vipInfo
        /// </summary>
        public void getVipInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_32.write_32_1(stream);
            AppNet.gameNet.send(stream, 0x20, 0x01);
        }

        /// <summary>
        /// 领取VIP奖励
        /// </summary>
        /// <param name="vipLevel"></param>
        public void getReward(byte vipLevel)
        {
            MemoryStream stream = new MemoryStream();
            Module_32.write_32_2(stream, vipLevel);
            AppNet.gameNet.send(stream, 0x20, 0x02);
        }

        private void Fun_32_1(INetData data)
        {
            VipInfoMsg_32_1 vipInfo = new VipInfoMsg_32_1();
            vipInfo.read(data.GetMemoryStream());
            // The claimed-reward list is replaced by the server's list, not merged with the old
            // one.
            Singleton<VIPModel>.Instance.awardState = vipInfo.lvl;
            // The exp > 0 check skips the message on the first reply, while the model still holds
            // 0. Example: with 150 stored and 200 received, the message is the word followed by
            // 50. Both values are unsigned, and the greater-than check keeps the subtraction from
            // wrapping.
            if (Singleton<VIPModel>.Instance.exp > 0 && vipInfo.exp > Singleton<VIPModel>.Instance.exp) {
                if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                {
                    MessageManager.Show(LanguageManager.GetWord("VIPControl_100") + (vipInfo.exp - Singleton<VIPModel>.Instance.exp).ToString(), MessageManager.ShowType.FAST);
                }

            }
            Singleton<VIPModel>.Instance.vipLevel = vipInfo.vip;
            Singleton<VIPModel>.Instance.exp = vipInfo.exp;
            // MeVo's vip is kept in step because VIPModel.ShowTips compares against it.
            MeVo.instance.vip = vipInfo.vip;
            Singleton<VIPModel>.Instance.UpdateVipInfo();
        }

        private void Fun_32_2(INetData data)
        {
            VipGetRewardMsg_32_2 vipReward = new VipGetRewardMsg_32_2();
            vipReward.read(data.GetMemoryStream());
            // A code of 0 records the level as claimed, once only, and refreshes that level in
            // VIPView; any other code is shown as an error.
            if (vipReward.code == 0)
            {
                if (!Singleton<VIPModel>.Instance.awardState.Contains(vipReward.vip))
                {
                    Singleton<VIPModel>.Instance.awardState.Add(vipReward.vip);
                }
                Singleton<VIPView>.Instance.updateAwardState(vipReward.vip);
            }
            else
            {
                ErrorCodeManager.ShowError(vipReward.code);
            }
        }

        /// <summary>
        /// The message is two words placed around needVip; confirming closes all views and opens
        /// the VIP view.
        /// </summary>
        public void OpenVipConfirm(int needVip)
        {
            string[] repalceList = new string[] {
                                    MeVo.instance.DiamNeedForVigour.ToString(),
                                    "120"};
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("VIPControl_200") + needVip + LanguageManager.GetWord("VIPControl_300"), "BUY_VIGOUR", vipConfirmCallBack, LanguageManager.GetWord("VIPControl_400"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void vipConfirmCallBack()
        {
            ViewManager.CloseAllView();
            Singleton<VIPView>.Instance.OpenView();
        }
    }
}
