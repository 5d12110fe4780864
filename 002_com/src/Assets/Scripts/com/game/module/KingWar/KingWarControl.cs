/*
 * Connects the KingWar screens to the game server. NetListener registers one callback per incoming
 * command. Each callback parses its message from the packet stream and hands it to the KingWarMode
 * singleton, whose state the views read. The public requestN methods serialise an outgoing request
 * with the matching Module_65 writer. Some callbacks also act on the scene: the countdown and
 * battle-result handlers toggle the UI camera, map input and player AI, and the final-result and
 * winner handlers place a figure of the top role on the current map. FightEnd leaves the fight and
 * closes both fight views.
 */
using System.IO;
using UnityEngine;
using Proto;
using com.net;
using com.net.interfaces;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.vo;
using com.game;
using com.game.module.effect;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.game.module.map;
using PCustomDataType;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarControl : BaseControl<KingWarControl>
    {
        /// <summary>
        /// Controller of the countdown UI effect spawned by Fun_65_9. It is set by the effect's
        /// load callback and reset to null by its other callback or by Fun_65_10, so it is non-null
        /// only while there is an effect that can still be cleared.
        /// </summary>
        private EffectControler TimeEffect;

        public KingWarControl()
        {
        }

        /// <summary>
        /// Registers each incoming command id with its handler through AppNet.main. Every handler
        /// has the same shape: construct the message, read it from the packet's MemoryStream, then
        /// forward either some fields or the whole message to KingWarMode.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(16641.ToString(), new NetMsgCallback(Fun_65_1));
            AppNet.main.addCMD(16642.ToString(), new NetMsgCallback(Fun_65_2));
            AppNet.main.addCMD(16643.ToString(), new NetMsgCallback(Fun_65_3));
            AppNet.main.addCMD(16644.ToString(), new NetMsgCallback(Fun_65_4));
            AppNet.main.addCMD(16645.ToString(), new NetMsgCallback(Fun_65_5));
            AppNet.main.addCMD(16646.ToString(), new NetMsgCallback(Fun_65_6));
            AppNet.main.addCMD(16647.ToString(), new NetMsgCallback(Fun_65_7));
            AppNet.main.addCMD(16649.ToString(), new NetMsgCallback(Fun_65_9));
            AppNet.main.addCMD(16650.ToString(), new NetMsgCallback(Fun_65_10));
            AppNet.main.addCMD(16651.ToString(), new NetMsgCallback(Fun_65_11));
            AppNet.main.addCMD(16652.ToString(), new NetMsgCallback(Fun_65_12));
            AppNet.main.addCMD(16653.ToString(), new NetMsgCallback(Fun_65_13));
            AppNet.main.addCMD(16654.ToString(), new NetMsgCallback(Fun_65_14));
            AppNet.main.addCMD(16655.ToString(), new NetMsgCallback(Fun_65_15));
            AppNet.main.addCMD(16656.ToString(), new NetMsgCallback(Fun_65_16));
            AppNet.main.addCMD(16657.ToString(), new NetMsgCallback(Fun_65_17));
            AppNet.main.addCMD(16658.ToString(), new NetMsgCallback(Fun_65_18));
            AppNet.main.addCMD(16659.ToString(), new NetMsgCallback(Fun_65_19));
            AppNet.main.addCMD(16660.ToString(), new NetMsgCallback(Fun_65_20));
            AppNet.main.addCMD(16661.ToString(), new NetMsgCallback(Fun_65_21));
        }

        private void Fun_65_1(INetData data)
        {
            KingWarRaceStateMsg_65_1 msg = new KingWarRaceStateMsg_65_1();
            msg.read(data.GetMemoryStream());

            Singleton<KingWarMode>.Instance.UpdateState(msg.state);

        }
        /// <summary>
        /// Outgoing requests share one shape. A fresh MemoryStream is filled by the Module_65
        /// writer with the same index and sent with module 65 and that index. The reply arrives
        /// later through the handler registered in NetListener, not as a return value.
        /// </summary>
        public void request2()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_2(stream);
            AppNet.gameNet.send(stream, 65, 2);
        }

        private void Fun_65_2(INetData data)
        {
            KingWarQualifyInfoMsg_65_2 msg = new KingWarQualifyInfoMsg_65_2();
            msg.read(data.GetMemoryStream());

            Singleton<KingWarMode>.Instance.UpdatePrimaryInfo(msg);
        }
        /// <summary>
        /// page defaults to 1 and is written into the request as a single byte; request4 and
        /// request13 take their page the same way.
        /// </summary>
        public void request3(byte page=1)
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_3(stream, page);
            AppNet.gameNet.send(stream, 65, 3);
        }

        private void Fun_65_3(INetData data)
        {
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(data.GetMemoryStream());

            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }
        public void request4(byte page = 1)
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_4(stream, page);
            AppNet.gameNet.send(stream, 65, 4);
        }
        private void Fun_65_4(INetData data)
        {
            KingWarCrossQualifyRankMsg_65_4 msg = new KingWarCrossQualifyRankMsg_65_4();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }
        public void request5()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_5(stream);
            AppNet.gameNet.send(stream, 65, 5);
        }
        private void Fun_65_5(INetData data)
        {
            KingWarQualifyMatchMsg_65_5 msg = new KingWarQualifyMatchMsg_65_5();

            msg.read(data.GetMemoryStream());
            // A non-zero code is shown through ErrorCodeManager and the handler stops, so
            // KingWarMode only hears of a match when the server reports code 0. Fun_65_6 and
            // Fun_65_16 check the code the same way.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateMatch();
        }
        public void request6()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_6(stream);
            AppNet.gameNet.send(stream, 65, 6);
        }
        private void Fun_65_6(INetData data)
        {
            KingWarCancelMatchMsg_65_6 msg = new KingWarCancelMatchMsg_65_6();

            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateCancelMatch();
        }

        private void Fun_65_7(INetData data)
        {
            KingWarQualifyVsInfoMsg_65_7 msg = new KingWarQualifyVsInfoMsg_65_7();
            msg.read(data.GetMemoryStream());
            // Only the opponent's job and name are passed on from this message.
            Singleton<KingWarMode>.Instance.UpdateMathOk(msg.job,msg.name);
        }

        private void Fun_65_9(INetData data)
        {
            KingWarFightCountdownMsg_65_9 msg = new KingWarFightCountdownMsg_65_9();
            msg.read(data.GetMemoryStream());
            // A countdown of 0 ends the waiting phase. NeedWaiting is cleared, and the UI camera
            // and map input are turned back on; KingWarFightView turns these off when it opens
            // with NeedWaiting set. Any other value plays effect "30021" at the origin instead.
            if (msg.countdown == 0)
            {
                Singleton<KingWarMode>.Instance.NeedWaiting = false;
                Singleton<MapControl>.Instance.doUICamera(true);
                MapMode.DisableInput = false;
            }
            else
            {
                // The last delegate receives the created GameObject and keeps its EffectControler
                // in TimeEffect. The first delegate drops that reference, so Fun_65_10 only clears
                // an effect that is still held.
                EffectMgr.Instance.CreateUIEffect("30021", UnityEngine.Vector3.zero, delegate
                {
                    TimeEffect = null;
                }, false, delegate(GameObject obj)
                {
                    TimeEffect = obj.GetComponent<EffectControler>();
                });
            }
        }

        private void Fun_65_10(INetData data)
        {
            KingWarQualifyBattleResultMsg_65_10 msg = new KingWarQualifyBattleResultMsg_65_10();
            msg.read(data.GetMemoryStream());
            // A countdown effect still held when the result arrives is cleared and released before
            // the result view opens.
            if (TimeEffect != null)
            {
                TimeEffect.Clear();
                TimeEffect = null;
            }
            // Sets AutoMatchNext and restores camera and input just as a zero countdown does, so
            // the result view is usable even if no zero countdown arrived.
            Singleton<KingWarMode>.Instance.AutoMatchNext = true;
            Singleton<KingWarMode>.Instance.NeedWaiting = false;
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = false;

            // Turns off AI for every listed player that has a controller with an AI controller,
            // together with that player's pet AI. Null entries and players without AI are skipped,
            // and their pets are left as they were.
            foreach (var item in AppMap.Instance.playerList)
            {
                if (item == null || item.Controller == null || item.Controller.AiController == null)
                {
                    continue;
                }
                item.Controller.AiController.SetAi(false);
                item.SetPetAIEnabled(false);
            }

            // The whole result message is handed to KingWarResultView, which FightEnd closes
            // later.
            Singleton<KingWarResultView>.Instance.OpenView(msg);
        }
        private void Fun_65_11(INetData data)
        {
            KingWarPhaseChangeMsg_65_11 msg = new KingWarPhaseChangeMsg_65_11();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateKingWarUpInfo(msg);
        }

        public void request12()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_12(stream);
            AppNet.gameNet.send(stream, 65, 12);
        }
        private void Fun_65_12(INetData data)
        {
            KingWarFinalInfoMsg_65_12 msg = new KingWarFinalInfoMsg_65_12();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsInfo(msg);
        }
        public void request13(byte page=1)
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_13(stream,page);
            AppNet.gameNet.send(stream, 65, 13);
        }
        private void Fun_65_13(INetData data)
        {
            KingWarFinalRankMsg_65_13 msg = new KingWarFinalRankMsg_65_13();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsRankInfo(msg);
        }
        private void Fun_65_14(INetData data)
        {
            KingWarRealRecordMsg_65_14 msg = new KingWarRealRecordMsg_65_14();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }
        private void Fun_65_15(INetData data)
        {
            KingWarRecordUpdateMsg_65_15 msg = new KingWarRecordUpdateMsg_65_15();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }
        public void request16()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_16(stream);
            AppNet.gameNet.send(stream, 65, 16);
        }
        private void Fun_65_16(INetData data)
        {
            KingWarFinalMatchMsg_65_16 msg = new KingWarFinalMatchMsg_65_16();

            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        public void request17()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_17(stream);
            AppNet.gameNet.send(stream, 65, 17);
        }
        private void Fun_65_17(INetData data)
        {
            KingWarEncourageInfoMsg_65_17 msg = new KingWarEncourageInfoMsg_65_17();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }
        private void Fun_65_18(INetData data)
        {
            KingWarUpdateEncourageMsg_65_18 msg = new KingWarUpdateEncourageMsg_65_18();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }
        private void Fun_65_19(INetData data)
        {
            KingWarFinalResultMsg_65_19 msg = new KingWarFinalResultMsg_65_19();

            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalResult(msg);
            // After the final result is stored, the top role figure is placed. CreateTopRole first
            // requests the winner if none is cached.
            CreateTopRole();
        }

        public void request20()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_20(stream);
            AppNet.gameNet.send(stream, 65, 20);
        }
        private void Fun_65_20(INetData data)
        {
            KingWarFinalTopMsg_65_20 msg = new KingWarFinalTopMsg_65_20();

            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsTop3(msg);
        }


        public void request21()
        {
            MemoryStream stream = new MemoryStream();
            Module_65.write_65_21(stream);
            AppNet.gameNet.send(stream, 65, 21);
        }
        private void Fun_65_21(INetData data)
        {
            KingWarWinnerMsg_65_21 msg = new KingWarWinnerMsg_65_21();

            msg.read(data.GetMemoryStream());
            // Stores the winner and calls CreateTopRole again. If UpdateTopRole has set TopRole,
            // that call builds the figure instead of sending request21.
            Singleton<KingWarMode>.Instance.UpdateTopRole(msg.role.role);
            CreateTopRole();
        }


        /// <summary>
        /// Leaves the fight by one of two paths, chosen by the local player's current HP. Above 0,
        /// CopyMode is asked to quit the copy; otherwise CopyFailView's revive-and-return-to-city
        /// path runs. Both KingWar views are closed either way.
        /// </summary>
        public void FightEnd()
        {
            if (MeVo.instance.CurHp > 0)
            { 
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<KingWarFightView>.Instance.CloseView();
            Singleton<KingWarResultView>.Instance.CloseView();
        }
        /// <summary>
        /// Places a figure of the cached TopRole on the player's current map. With no cached role
        /// it sends request21 and returns, and Fun_65_21 later calls back here. A role whose id is
        /// 0 is not placed.
        /// </summary>
        public void CreateTopRole()
        {
            PKwFinalRole vo = Singleton<KingWarMode>.Instance.TopRole;
            if(vo==null)
            {
                request21();
                return;
            }
            if (vo.id == 0)
                return;
            // The figure is a new PlayerVo with Id 0, level, HP and max HP of 1, a fixed position
            // and title list, and CanRandomMove off. Only name, job, sex and the weapon, fashion
            // and wing ids and star levels come from the role; wing star is taken from
            // wingAwakeLevel.
            PlayerVo p = new PlayerVo();
            p.mapId = MeVo.instance.mapId;
            p.Id = 0;
            p.Name = vo.name;
            p.Level = 1;
            p.CurHp = 1;
            p.Hp = 1;
            p.job = vo.job;
            p.X = 17.423111f;
            p.Y = 44.18003f;
            p.sex = vo.sex;
            p.titleList=new System.Collections.Generic.List<uint>(){ 20501};
            p.WeaponId = vo.weaponId;
            p.fashionId = vo.fashionId;
            p.WingId = vo.wing;
            p.WeaponStar = vo.weaponStar;
            p.FashionStar = vo.fashionStar;
            p.WingStar = vo.wingAwakeLevel;
            p.fightCamp = 0;
            p.fightPoint = 1000;
            p.vip = 0;
            p.CanRandomMove = false;
            // PlayerMgr.addPlayer puts the figure built from these values on the map.
            PlayerMgr.instance.addPlayer(p);
        }
        
    }
}
