/*
 * Routes the world-boss server messages to BossMode or a boss view, and sends the quit request.
 * NetListener binds six command strings to Fun_22_1 through Fun_22_6. Each of those reads its
 * message from the data's stream before passing it on. Rewards take one of two paths: the reward
 * screen opens at once, or the message is stored on BossMode for BossTipsView to show after the
 * end banner.
 */
using Com.Game.Module.Role;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using System.IO;
using com.game.manager;
using com.net;
using com.net.interfaces;
using com.game;
using com.game.vo;

namespace Com.Game.Module.Boss
{
    public class BossControl : BaseControl<BossControl>
    {

        public BossControl()
        { }

        /// <summary>
        /// These private handlers run only through the bindings made here, so a handler that is not
        /// registered never receives its message.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("5633", Fun_22_1);
            AppNet.main.addCMD("5634", Fun_22_2);
            AppNet.main.addCMD("5635", Fun_22_3);
            AppNet.main.addCMD("5636", Fun_22_4);
            AppNet.main.addCMD("5637", Fun_22_5);
            AppNet.main.addCMD("5638", Fun_22_6);
        }

        /// <summary>
        /// 退出boss场景
        /// </summary>
        public void QuitBossScene()
        {
            // A player at zero hp is revived through RoleMode instead, so only a living player
            // applies to quit the copy.
            if (MeVo.instance.CurHp == 0)
            {
                Singleton<RoleMode>.Instance.ReLife();
            }
            else
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
        }

        public void EnterBossScene()
        {
            // This is the same map id that BossTipsView.TryOpen checks before it shows the damage
            // board.
            Singleton<MapMode>.Instance.changeScene(40001);
        }
        /// <summary>
        /// 鼓舞
        /// </summary>
        public void GuWu(byte type)
        {
        }

        /*-------------------Net--------------------*/
        //通知玩家活动开始
        private void Fun_22_1(INetData data)
        {
            WorldBossActivityInfoMsg_22_1 msg = new WorldBossActivityInfoMsg_22_1();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.BossStart(msg);
        }

        //通知玩家伤害排行
        private void Fun_22_2(INetData data)
        {
            WorldBossBroadcastRankMsg_22_2 msg = new WorldBossBroadcastRankMsg_22_2();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.BroadcastRank(msg);
        }

        //通知最高伤害排行
        private void Fun_22_3(INetData data)
        {
            // The waiting view is closed before the message is read, so it goes away even if
            // reading or the rank update fails.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            WorldBossTopRankMsg_22_3 msg = new WorldBossTopRankMsg_22_3();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.HurtRank(msg);
        }
        //通知鼓舞
        private void Fun_22_4(INetData data)
        {
            WorldBossGuwuMsg_22_4 msg = new WorldBossGuwuMsg_22_4();
            msg.read(data.GetMemoryStream());

            // Only code 0 updates the boost state in BossMode; any other code is shown as an error
            // and leaves that state as it was.
            if (msg.code == 0)
            {
                Singleton<BossMode>.Instance.GuWuInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        //通知可以退出并给奖励
        private void Fun_22_5(INetData data)
        {
            WorldBossRewardMsg_22_5 msg = new WorldBossRewardMsg_22_5();
            msg.read(data.GetMemoryStream());
            // When the message is not stored here, BossTipsView.Update opens the reward screen
            // with it three seconds after Over shows the end banner.
            if (msg.isQuit)
            {
                Singleton<BossRewardView>.Instance.OpenView(msg);
            }
            else
            {
                Singleton<BossMode>.Instance.rewardMsg = msg;
            }
        }

        /// <summary>
        /// 请求退出
        /// </summary>
        public void RequestQuit()
        {
            MemoryStream stream = new MemoryStream();
            // The body is written by write_22_7 and sent under the matching pair 22, 7.
            Module_22.write_22_7(stream);
            AppNet.gameNet.send(stream, 22, 7);
        }

        //结算类型
        private void Fun_22_6(INetData data)
        {
            WorldBossEndTypeMsg_22_6 msg = new WorldBossEndTypeMsg_22_6();
            msg.read(data.GetMemoryStream());
            // Over also sets IsOver on BossMode, which makes later Revive calls do nothing.
            Singleton<BossTipsView>.Instance.Over(msg.type);
        }
    }
}
