/*
 * Handles the client side of the ShenMoDian challenge. ReqInfo clears the cached info, sends
 * request 64/1 and shows the waiting view until Fun_64_1 stores the reply in ShenMoDianMode and
 * raises update 1001. Entering a ShenMoDian map resets the battle flag and places the opponent.
 * Fun_64_2 ends the fight by stopping every player's and pet's AI and playing a result effect;
 * when the effect finishes, a living player quits the copy, otherwise ReviveReturnCity runs.
 * ReqBuyNum and Fun_64_3 handle buying more attempts.
 */
using System;
using System.IO;

using Proto;
using com.game.module.test;
using com.net.interfaces;
using com.net;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.module.effect;

using UnityEngine;
using com.game.vo;
using Com.Game.Module.Arena;
using Com.Game.Module.Copy;
using com.game.module.map;

namespace com.game.module.ShenMoDian
{
    public class ShenMoDianControl : BaseControl<ShenMoDianControl >
    {
        public ShenMoDianControl()
        {

        }
        protected override void NetListener()
        {
            // Registers the three reply handlers by command key and subscribes to map updates.
            AppNet.main.addCMD("16385", Fun_64_1);
            AppNet.main.addCMD("16386", Fun_64_2);
            AppNet.main.addCMD("16387", Fun_64_3);
            Singleton<MapMode>.Instance.dataUpdated += MapUpdated;
        }

        /// <summary>On ShenMoDian's map its layer's defender, fighting for the other camp, stands before the player and fights once the countdown has run.</summary>
        private void MapUpdated(object sender, int code)
        {
            if (code != MapMode.UPDATE_ENTER_MAP || !AppMap.Instance.mapParser.IsShenMoDian)
            {
                return;
            }
            ShenMoDianMode mode = Singleton<ShenMoDianMode>.Instance;
            mode.IsBattleEnd = false;
            ArenaControl.PlaceBeforeMe(mode.vsPlayerAttr);
        }

        /// <summary>
        /// 请求神魔殿挑战信息
        /// </summary>
        /// <param name="layer">默认0</param>
        public void ReqInfo(int layer = 0)
        {
            // With infoMsg cleared, Fun_64_3 skips its update until new info arrives.
            Singleton<ShenMoDianMode>.Instance.infoMsg = null;
            MemoryStream stream = new MemoryStream();
            Module_64.write_64_1(stream, (byte)layer);
            AppNet.gameNet.send(stream, 64, 1);
            Singleton<WaitingView>.Instance.OpenView();
        }

        #region 1:神魔殿挑战信息
        void Fun_64_1(INetData data)
        {
            ChallengeGodInfoMsg_64_1 msg = new ChallengeGodInfoMsg_64_1();
            msg.read(data.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();

            // Caps the reported layer at 50; for example, a layer of 63 is stored as 50.
            msg.layer = (byte)Math.Min((int)msg.layer, 50);

            Singleton<ShenMoDianMode>.Instance.UpdateChallengeInfo(msg);

            Singleton<ShenMoDianMode>.Instance.DataUpdate(1001);
        }
        #endregion

        #region 2:神魔殿挑战结果
        void Fun_64_2(INetData data)
        {
            ChallengeGodResultMsg_64_2 msg = new ChallengeGodResultMsg_64_2();
            msg.read(data.GetMemoryStream());

            // Stops the AI of every player and their pets before the result effect plays.
            foreach (var one in AppMap.Instance.playerList)
            {
                one.Controller.AiController.SetAi(false);

                one.SetPetAIEnabled(false);
            }

            // Set before the result effect starts. MapUpdated resets it on the next ShenMoDian map
            // entry. ResultMsg is stored only after ReciveChallengeResult has started the effect.
            Singleton<ShenMoDianMode>.Instance.IsBattleEnd = true;

            ReciveChallengeResult(msg.result);

            Singleton<ShenMoDianMode>.Instance.ResultMsg = msg;
        }

        private void ReciveChallengeResult(byte result)
        {
            // Result 0 plays one effect and any other value plays the other; both finish in the
            // same callback.
            if (result == 0)
            {
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, ChallengeResultAnimCallBack);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeResultAnimCallBack);
            }
        }

        private void ChallengeResultAnimCallBack()
        {
            EndCallBack();
        }

        private void EndCallBack()
        {
            // A player with HP above 0 quits the copy normally, while HP of 0 or below takes the
            // revive-and-return path. Both paths close ArenaFightView.
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();

                Singleton<ArenaFightView>.Instance.CloseView();
            }
        }
        #endregion

        #region 发送神魔殿挑战结束
        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();

            Singleton<ArenaFightView>.Instance.CloseView();
        }
        #endregion

        #region 请求神魔殿挑战次数购买
        public void ReqBuyNum()
        {
            MemoryStream stream = new MemoryStream();
            Module_64.write_64_3(stream);
            AppNet.gameNet.send(stream, 64, 3);
        }

        void Fun_64_3(INetData data)
        {
            ChallengeGodBuyCountMsg_64_3 msg = new ChallengeGodBuyCountMsg_64_3();
            msg.read(data.GetMemoryStream());

            // A non-zero code shows the error and leaves the attempt counts unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);

                return;
            }

            // The new maximum is applied only when challenge info is already cached.
            if (Singleton<ShenMoDianMode>.Instance.infoMsg != null)
            {
                Singleton<ShenMoDianMode>.Instance.UpdateBuyNum(msg.countMax);
            }
        }
        #endregion
    }
}
