/*
 * Handles the dungeon reward message. It reads the reward into AwardMode, marks the win animation
 * as pending and schedules PlayWinAnim with zero delay. PlayWinAnim plays the hero's win action,
 * or opens the award view at once when there is no hero controller. winActionPlayOver opens the
 * view after the action ends. AwardEnd closes the view and sends the request to leave the dungeon.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本结算(8_5)：记下奖励，主角播放胜利动作，动作结束后打开结算界面；结算关闭时退出副本。
    /// </summary>
    public class AwardControl : BaseControl<AwardControl>
    {
        public bool bWaitPlayWinAnim;

        protected override void NetListener()
        {
            AppNet.main.addCMD("2053", Fun_8_5);
        }

        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<AwardMode>.Instance.UpdateAwardData(msg);
            bWaitPlayWinAnim = true;
            vp_Timer.In(0, PlayWinAnim);
        }

        public void PlayWinAnim()
        {
            // The flag lets the call run once per reward message, and repeat calls return until
            // the next message sets it again.
            if (!bWaitPlayWinAnim)
            {
                return;
            }
            bWaitPlayWinAnim = false;
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                AppMap.Instance.me.Controller.ACTControler.SetImmediately(ActionState.NAME_Win);
            }
            else
            {
                winActionPlayOver();
            }
        }

        public void winActionPlayOver()
        {
            Singleton<CopyAwardView>.Instance.OpenView();
        }

        public void AwardEnd()
        {
            Singleton<CopyAwardView>.Instance.CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
