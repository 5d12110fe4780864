/*
 * Connects network replies to ExchangeMode: it registers handlers for the exchange list, the
 * exchange result and role point messages, and requests the exchange list as soon as listeners are
 * set. Each handler reads its message from the packet stream and passes the data on. The exchange
 * result also closes the waiting view opened by ActExchangeItem, then shows an error for a
 * non-zero code or a success message plus the reward update.
 */
using com.game;
using com.game.manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;

namespace Com.Game.Module.Exchange
{
    public class ExchangeControl : BaseControl<ExchangeControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("4097", Fun_16_1);
            AppNet.main.addCMD("4098", Fun_16_2);
            AppNet.main.addCMD("819", RecevivePointInfo);
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        private void Fun_16_1(INetData data)
        {
            var msg = new Proto.ExchangeInfoMsg_16_1();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetActExchanges(msg.list);
        }

        private void Fun_16_2(INetData data)
        {
            var msg = new Proto.ExchangeDoMsg_16_2();
            msg.read(data.GetMemoryStream());
            // Closed before the code is checked, so the waiting view ends on failure as well as
            // success.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"));
                Singleton<ExchangeMode>.Instance.UpdateDoActExchange(msg.id, msg.num);
            }
        }
        private void RecevivePointInfo(INetData data)
        {
            var msg = new Proto.RolePointMsg_3_51();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetPoint(msg);
        }
    }
}
