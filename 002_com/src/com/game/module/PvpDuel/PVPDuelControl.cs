/*
 * Registers handlers for the PvP duel server replies. Each handler parses its message type and
 * passes the result to PVPDuelMode, or shows the error code instead when a reply carries a nonzero
 * code. Some handlers also drive the UI directly. The match result and cross rank replies close
 * the waiting view, and the cross rank reply then opens its view. The start-fight reply either
 * restores input or plays an effect tracked in PVPDuelMode.TimeEffect. FightEnd leaves the fight
 * by quitting the copy or by the revive-and-return path depending on HP, then closes the fight and
 * result views.
 */
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelControl : BaseControl<PVPDuelControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("9217", Fun_36_1);
            AppNet.main.addCMD("9218", Fun_36_2);
            AppNet.main.addCMD("9220", Fun_36_4);
            AppNet.main.addCMD("9221", Fun_36_5);
            AppNet.main.addCMD("9222", Fun_36_6);
            AppNet.main.addCMD("9223", Fun_36_7);
            AppNet.main.addCMD("9225", Fun_36_9);
            AppNet.main.addCMD("9227", Fun_36_11);
            AppNet.main.addCMD("9228", Fun_36_12);
            AppNet.main.addCMD("9229", Fun_36_13);
        }

        private void Fun_36_1(INetData data)
        {
            var msg = new PvpDuelPanelInfoMsg_36_1();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateMyPVPInfo(msg);
        }

        private void Fun_36_2(INetData data)
        {
            var msg = new PvpDuelActivityStateMsg_36_2();
            msg.read(data.GetMemoryStream());

            // A state of 1 marks the activity as open; any other value is passed as closed.
            Singleton<PVPDuelMode>.Instance.UpdateOpen(msg.state == 1);
        }

        private void Fun_36_4(INetData data)
        {
            var msg = new PvpDuelRankListMsg_36_4();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateRank(msg);
        }
        
        private void Fun_36_5(INetData data)
        {
            var msg = new PvpDuelClickMatchMsg_36_5();
            msg.read(data.GetMemoryStream());
            // Only code 0 updates the match state. Any other code only shows the error.
            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatch();
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
        
        private void Fun_36_6(INetData data)
        {
            var msg = new PvpDuelCancelMatchMsg_36_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatchCancel();
            }else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_36_7(INetData data)
        {
            // The waiting view is closed before the message is read, so it goes away whatever the
            // reply holds.
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new PvpDuelMatchResultMsg_36_7();
            msg.read(data.GetMemoryStream());
            Singleton<PVPDuelMode>.Instance.UpdateMathOk(msg.job, msg.name);
        }

        private void Fun_36_9(INetData data)
        {
            var msg = new PvpDuelBattleResultMsg_36_9();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateResult(msg);
        }

        private void Fun_36_11(INetData data)
        {
            var msg = new PvpDuelStartFightMsg_36_11();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // A time of 0 starts the fight at once: NeedWaiting is cleared, doUICamera gets
                // true and input is re-enabled. Any other time plays effect 30021 instead.
                if (msg.time == 0)
                {
                    Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
                    Singleton<MapControl>.Instance.doUICamera(true);
                    MapMode.DisableInput = false;
                }
                else
                {
                    // The last callback stores the created effect's EffectControler in the static
                    // PVPDuelMode.TimeEffect, and the other callback sets it back to null.
                    EffectMgr.Instance.CreateUIEffect("30021", UnityEngine.Vector3.zero, () => PVPDuelMode.TimeEffect = null, false, go => PVPDuelMode.TimeEffect = go.GetComponent<EffectControler>());
                }
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_36_12(INetData data)
        {
            var msg = new PvpDuelDragonCardMsg_36_12();
            msg.read(data.GetMemoryStream());

            Singleton<PVPDuelMode>.Instance.UpdateDragoncard(msg.dragonCard);
        }

        private void Fun_36_13(INetData data)
        {
            var msg = new PvpDuelCrossRankMsg_36_13();
            msg.read(data.GetMemoryStream());

            // The model is updated before OpenView, so the new ranking is in place when the view
            // opens.
            Singleton<PVPDuelMode>.Instance.UpdateRankCross(msg);
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<PVPDuelRankCrossView>.Instance.OpenView();
        }

        public void FightEnd()
        {
            // With HP above 0 the player quits the copy normally. At 0 or below, ReviveReturnCity
            // is used instead.
            if (com.game.vo.MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            // Both views are closed after either exit path.
            Singleton<PVPFightView>.Instance.CloseView();
            Singleton<PvPDuelResultView>.Instance.CloseView();
        }
    }
}
