using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("3073", Fun_12_1);
            AppNet.main.addCMD("3078", Fun_12_6);
        }

        private void Fun_12_1(INetData data)
        {
            MailGetBoxListMsg_12_1 msg = new MailGetBoxListMsg_12_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MailMode mode = Singleton<MailMode>.Instance;
            mode.BoxList.TotalCount = msg.totalCount;
            mode.BoxList.MailList = msg.mailList;
            mode.DataUpdate(mode.UPDATE_BOX_LIST);
        }

        private void Fun_12_6(INetData data)
        {
            MailNewMailInformMsg_12_6 msg = new MailNewMailInformMsg_12_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MailMode>.Instance.SetMailCount(msg.normalCount, msg.guildCount);
        }
    }
}
