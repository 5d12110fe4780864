/*
 * Holds the sign-in and activation-code state and sends their requests on module 29. SetSignInfo
 * stores each sign-info message and raises UPDATE_SIGN. If ApplyGetSignAward was called since the
 * last one, it first raises UPDATE_GETSIGNREAWARD once, so the next sign info after a reward
 * request is taken as that request's result.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.LoginAward
{
    public class LoginAwardMode : BaseMode<LoginAwardMode>
    {
        public readonly int UPDATE_SIGN = 1;
        public readonly int UPDATE_GETSIGNREAWARD = 2;
        public readonly int UPDATE_CODE_SUCCESS = 3;

        /// <summary>
        /// The two status values that make ShowTips true.
        /// </summary>
        private const byte STATUS_CATCH_UP = 1;
        private const byte STATUS_SIGNABLE = 2;

        public GiftSignInfoMsg_29_3 signInfo;
        public List<PKeyValue> MediaGiftGoodsList = new List<PKeyValue>();
        /// <summary>
        /// Set by ApplyGetSignAward and cleared by the next SetSignInfo.
        /// </summary>
        private bool awardAsked;

        /// <summary>
        /// Days signed in the current month; signInfo.times is the sign row of the next day.
        /// </summary>
        public byte SignDay
        {
            // Example: times 5 gives 4 days; times 31 gives (31 - 1) % 30 = 0, which starts the
            // count over.
            get { return signInfo == null ? (byte)0 : (byte)((signInfo.times - 1) % 30); }
        }

        public override bool ShowTips
        {
            get { return signInfo != null && (signInfo.status == STATUS_CATCH_UP || signInfo.status == STATUS_SIGNABLE); }
        }

        public void ApplySignInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 29, 3);
        }

        public void ApplyGetSignAward()
        {
            awardAsked = true;
            AppNet.gameNet.send(new MemoryStream(), 29, 4);
        }

        public void ApplyActivationCode(byte type, string code)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUByte(msdata, type);
            proto_util.writeString(msdata, code);
            AppNet.gameNet.send(msdata, 29, 18);
        }

        public void SetSignInfo(GiftSignInfoMsg_29_3 msg)
        {
            if (awardAsked)
            {
                awardAsked = false;
                DataUpdate(UPDATE_GETSIGNREAWARD);
            }
            signInfo = msg;
            DataUpdate(UPDATE_SIGN);
        }

        public void SetMediaGift(List<PKeyValue> goods)
        {
            // The list is stored as passed in, replacing the earlier one rather than adding to it.
            MediaGiftGoodsList = goods;
            DataUpdate(UPDATE_CODE_SUCCESS);
        }
    }
}
