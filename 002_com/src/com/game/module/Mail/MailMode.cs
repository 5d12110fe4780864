using System.IO;
using com.game;
using com.game.module.test;

namespace com.game.module.Mail
{
    public class MailMode : BaseMode<MailMode>
    {
        public readonly int UPDATE_MAIL_COUNT = 1;
        public readonly int UPDATE_BOX_LIST = 2;

        public byte NormalCount;
        public byte GuildCount;
        public bool ShowMainViewSmallIconTips;
        public MailBoxListVo BoxList = new MailBoxListVo();

        public override bool ShowTips
        {
            get { return NormalCount + GuildCount > 0; }
        }

        public void StartTips()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 6);
        }

        public void GetBoxList()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 1);
        }

        public void SetMailCount(byte normalCount, byte guildCount)
        {
            if (normalCount + guildCount > NormalCount + GuildCount)
            {
                ShowMainViewSmallIconTips = true;
            }
            NormalCount = normalCount;
            GuildCount = guildCount;
            DataUpdate(UPDATE_MAIL_COUNT);
        }
    }
}
