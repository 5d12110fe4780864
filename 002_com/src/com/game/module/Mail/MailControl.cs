/*
 * Routes the server's mail replies to MailMode: the box list (12_1), deleted mails (12_3), a taken
 * attachment (12_4) and the unread counts (12_6). Every handler reads its message and shows the
 * error and stops when code is nonzero. Only on zero does it change MailMode, which then raises
 * its own DataUpdate.
 */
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
            // Keys are module*256 + command: 12*256 + 1 = 3073, and 3075, 3076 and 3078 for
            // commands 3, 4 and 6. These match MailMode's (12, n) requests.
            AppNet.main.addCMD("3073", Fun_12_1);
            AppNet.main.addCMD("3075", Fun_12_3);
            AppNet.main.addCMD("3076", Fun_12_4);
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
            Singleton<MailMode>.Instance.SetBoxList(msg.totalCount, msg.mailList);
        }

        private void Fun_12_3(INetData data)
        {
            MailDelMailMsg_12_3 msg = new MailDelMailMsg_12_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply's own id list and count decide what leaves the cached list, not the single
            // id that DeleteMail sent.
            Singleton<MailMode>.Instance.MailsDeleted(msg.mailIds, msg.totalCount);
        }

        private void Fun_12_4(INetData data)
        {
            MailTakeAttachMsg_12_4 msg = new MailTakeAttachMsg_12_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MailMode>.Instance.AttachTaken(msg.mailId);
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
