/*
 * Decodes five climb-tower server replies and writes their results into the ClimbTowerMode
 * singleton: tower status, reward claim, reset, spirit soul and mop-up totals. It also drives what
 * happens after a floor battle. A result plays a win or loss effect. A win then offers the next
 * floor through a confirm dialog, and at level 43 or above, when the next map's level is met, a
 * five-second countdown enters it automatically. A loss, or a win on the top floor, leaves the
 * copy and reopens the tower view. GoNext and CheckAutoToNext share remainSecond, nextMapId and
 * toNextView.
 */
using System;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using Com.Game.Module.Copy;
using com.game.module.map;
using com.game.module.StateLevel;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerControl : BaseControl<ClimbTowerControl>
    {
        private float remainSecond = 0;
        private uint nextMapId;

        private ConfirmView toNextView;

        protected override void NetListener()
        {
            AppNet.main.addCMD("2068", Fun_8_20);
            AppNet.main.addCMD("2069", Fun_8_21);
            AppNet.main.addCMD("2070", Fun_8_22);
            AppNet.main.addCMD("2071", Fun_8_23);
            AppNet.main.addCMD("2075", Fun_8_27);
        }

        void Fun_8_20(com.net.interfaces.INetData data)
        {
            // The waiting view is closed first so the loading overlay is dismissed even if the
            // status update below fails.
            Singleton<WaitingView>.Instance.CloseView();

            DungeonTowerInfoMsg_8_20 msg = new DungeonTowerInfoMsg_8_20();
            msg.read(data.GetMemoryStream());

            Singleton<ClimbTowerMode>.Instance.UpdateTowerStatus(msg);
        }

        void Fun_8_21(com.net.interfaces.INetData data)
        {
            DungeonGetTowerRewardMsg_8_21 msg = new DungeonGetTowerRewardMsg_8_21();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // The two notices show the claimable amounts before they are zeroed, so this order
                // must be kept.
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_100") + Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse, MessageManager.ShowType.NORMAL);
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_200") + Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse = 0;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_8_22(com.net.interfaces.INetData data)
        {
            DungeonTowerResetMsg_8_22 msg = new DungeonTowerResetMsg_8_22();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClimbTowerMode>.Instance.LastMapId = msg.mapid;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = msg.resetTime;
                Singleton<ClimbTowerMode>.Instance.Price = msg.price;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_8_23(com.net.interfaces.INetData data)
        {
            DungeonSpiritSoulMsg_8_23 msg = new DungeonSpiritSoulMsg_8_23();
            msg.read(data.GetMemoryStream());

            Singleton<ClimbTowerMode>.Instance.CurSpiritSoul = msg.spiritSoul;
        }

        void Fun_8_27(com.net.interfaces.INetData data)
        {
            DungeonTowerMopupMsg_8_27 msg = new DungeonTowerMopupMsg_8_27();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;

                SysThroughVo SysThroughVo = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);

                // Walks the floor chain from LastMapId to MaxId, advancing LastMapId one floor per
                // pass and adding that floor's rewards. Example: with LastMapId 0, MapId 101,
                // links 101→102→103 and MaxId 103, the first pass starts at 101, and the passes
                // add 101, 102 and 103, stopping once LastMapId equals MaxId. Starting instead
                // from LastMapId 101, only 102 and 103 are added.
                while (Singleton<ClimbTowerMode>.Instance.LastMapId == 0 || (SysThroughVo != null && SysThroughVo.next > 0 && Singleton<ClimbTowerMode>.Instance.MaxId > Singleton<ClimbTowerMode>.Instance.LastMapId))
                {
                    if (Singleton<ClimbTowerMode>.Instance.LastMapId == 0)
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MapId;
                    }
                    else
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = (uint)SysThroughVo.next;
                    }

                    SysThroughVo = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);

                    if (SysThroughVo != null)
                    {
                        Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add += SysThroughVo.spirit_point;
                        Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add += SysThroughVo.soul_point;
                    }
                }

                // After the walk, the last cleared floor is set straight to MaxId whatever the
                // loop reached.
                Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MaxId;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = Singleton<ClimbTowerMode>.Instance.ResetTimes;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void ReciveChallengeResult(byte result)
        {
            // Only a result of 1 counts as a win; every other value takes the failure path.
            if (result == 1)
            {
                //播放胜利动画...
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, new Effect.EffectCallback(GoNext), true);
            }
            else
            {
                //播放失败动画
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeFailResultAnimCallBack, true);
            }
        }

        private void ChallengeFailResultAnimCallBack()
        {
            // A player still alive simply leaves the copy; one at zero HP goes through the
            // copy-fail revive-and-return path instead. The tower view is reopened in both cases.
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<ClimbTowerView>.Instance.OpenView();
        }


        private void CheckAutoToNext()
        {
            // Ticks once a second. Each tick reschedules the next only while the dialog is still
            // open, so closing it through either button ends the chain.
            remainSecond--;
            if (remainSecond > 0)
            {
                if (toNextView != null)
                {
                    toNextView.labTips.text = GetNextTip();
                    // With remainSecond starting at 5, the fifth tick reaches 0 about five seconds
                    // after GoNext and enters the next floor.
                    vp_Timer.In(1f, CheckAutoToNext);
                }
            }
            else
            {
                if (toNextView != null)
                {
                    toNextView.CloseView();
                }

                //否则继续下一层
                Singleton<MapMode>.Instance.changeScene(nextMapId, true, 5f, 1.5f);
            }
        }

        string GetNextTip()
        {
            SysMapVo tArrMapVo = BaseDataMgr.instance.GetMapVo(nextMapId);
            // The countdown text is used only under the same condition that starts the countdown
            // in GoNext; otherwise a plain prompt is shown.
            if (MeVo.instance.Level >= 43 && tArrMapVo != null && tArrMapVo.lvl <= MeVo.instance.Level)
            {
                return String.Format(LanguageManager.GetWord("ClimbTowerControl_300"), remainSecond);
            }
            return LanguageManager.GetWord("ClimbTowerControl_301");
        }

        public void GoNext()
        {
            // Clears any countdown left over from an earlier floor so it cannot change scene while
            // this floor's dialog is built.
            vp_Timer.CancelAll("CheckAutoToNext");
            uint mapId = Singleton<ClimbTowerMode>.Instance.MapId;
            SysThroughVo thv = BaseDataMgr.instance.GetTower(mapId);
            if (thv != null)
            {
                // The floor just won is recorded as the last cleared one before moving on.
                Singleton<ClimbTowerMode>.Instance.LastMapId = mapId;
                mapId = (uint)thv.next;
                // A next value of zero marks the top floor, which falls through to ChallengeEnd
                // below; so does a map with no tower record.
                if (mapId > 0)
                {
                    thv = BaseDataMgr.instance.GetTower(mapId);

                    remainSecond = 5;
                    nextMapId = (uint)thv.map_id;
                    SysMapVo tArrMapVo = BaseDataMgr.instance.GetMapVo(nextMapId);
                    // If the player's level is below the next map's requirement, only an OK alert
                    // is shown, and confirming it leaves the copy; no countdown starts.
                    if (tArrMapVo.lvl > MeVo.instance.Level)
                    {
                        ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("ClimbTowerControl_700"), tArrMapVo.lvl), "OK", () =>
                        {
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                        }, LanguageManager.GetWord("ClimbTowerControl_500"));
                        return;
                    }

                    toNextView = ConfirmMgr.Instance.ShowSelectOneAlert(GetNextTip(), "SELECT_ONE",
                        () =>
                        {
                            vp_Timer.CancelAll("CheckAutoToNext");
                            // The level is checked again when Confirm is pressed, because the
                            // dialog can stay open for a while; failing that check shows an error
                            // and leaves the copy.
                            if (tArrMapVo.lvl <= MeVo.instance.Level)
                            {
                                Singleton<MapMode>.Instance.changeScene((uint)thv.map_id, true, 5f, 1.5f);
                            }
                            else
                            {
                                MessageManager.ShowError(LanguageManager.GetWord("ClimbTowerControl_600"));
                                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                            }
                            // Clearing toNextView makes any countdown tick still pending stop
                            // rescheduling.
                            toNextView = null;
                        }, LanguageManager.GetWord("ClimbTowerControl_400"),
                        () =>
                        {
                            vp_Timer.CancelAll("CheckAutoToNext");
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                            toNextView = null;
                        }, LanguageManager.GetWord("ClimbTowerControl_500")
                    );

                    SysMapVo tempMapvo = BaseDataMgr.instance.GetMapVo(nextMapId);
                    if (MeVo.instance.Level >= 43 && tempMapvo != null && tempMapvo.lvl <= MeVo.instance.Level)
                    {
                        // The first tick is scheduled one second later; CheckAutoToNext keeps
                        // itself going from there.
                        vp_Timer.In(1f, CheckAutoToNext);
                    }

                    return;
                }
            }

            //胜利
            ChallengeEnd();
        }

        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            Singleton<ClimbTowerView>.Instance.OpenView();
        }

        /// <summary>
        /// Closes the four climb-tower views together, for example before entering a floor.
        /// </summary>
        public void CloseClimbTowerView()
        {
            Singleton<ClimbTowerRewardView>.Instance.CloseView();
            Singleton<ClimbTowerInfoView>.Instance.CloseView();
            Singleton<ClimbTowerMainView>.Instance.CloseView();
            Singleton<ClimbTowerView>.Instance.CloseView();
        }
    }
}
