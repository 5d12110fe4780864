/*
 * Receives the dungeon server messages and drives opening of the dungeon UI. RunAndOpenCopy
 * records which copy or difficulty to show, and RunToCopyPoint then auto-paths the hero to the
 * city's dungeon transfer point. On arrival, or at once when there is no point or no hero,
 * RunEndOpenCopy opens CopyView with the recorded id and type. The handlers push server data into
 * CopyPointMode and CopyMode, show error codes, or list swept goods in the item alert. Requests
 * are written with proto_util and sent through AppNet.gameNet.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.net.interfaces;
using com.u3d.bases.display.controler;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本消息(模块 8)与打开副本界面：先跑到主城的副本传送点(SysTransPos type 1)，到达后打开。
    /// </summary>
    public class CopyControl : BaseControl<CopyControl>
    {
        /// <summary>
        /// This choice is kept across the run to the transfer point. CopyView uses runCopyId when
        /// it is nonzero, and runCopyType otherwise.
        /// </summary>
        private CopyType runCopyType;
        private uint runCopyId;

        public CopyControl()
        {
            AppNet.gameNet.send(new MemoryStream(), 8, 3);
            AppNet.gameNet.send(new MemoryStream(), 8, 28);
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("2050", Fun_8_2);
            AppNet.main.addCMD("2051", Fun_8_3);
            AppNet.main.addCMD("2052", Fun_8_4);
            AppNet.main.addCMD("2057", Fun_8_9);
            AppNet.main.addCMD("2063", Fun_8_15);
            AppNet.main.addCMD("2073", Fun_8_25);
            AppNet.main.addCMD("2074", Fun_8_26);
            AppNet.main.addCMD("2076", Fun_8_28);
        }

        public void RunAndOpenCopy(CopyType type)
        {
            // Difficulties above Hard fall back to Common. The id is cleared so that CopyView
            // opens by difficulty, so RunAndOpenCopy(CopyType.Elite) shows the elite list.
            runCopyType = type > CopyType.Hard ? CopyType.Common : type;
            runCopyId = 0;
            Singleton<CopyMode>.Instance.openCopyById = false;
            RunToCopyPoint();
        }

        public void RunAndOpenCopy(uint copyId, bool openById)
        {
            // This overload keeps whatever runCopyType an earlier call set, and that value only
            // matters if copyId is 0. The id also becomes the selected copy point, which the
            // detail view reads.
            runCopyId = copyId;
            Singleton<CopyMode>.Instance.openCopyById = openById;
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            RunToCopyPoint();
        }

        private void RunToCopyPoint()
        {
            MapTransferVo point = null;
            // Every transfer on the current map is checked, and the last one whose SysTransPos row
            // has type 1 wins.
            foreach (MapTransferVo transfer in AppMap.Instance.mapParser.mapDataVo.transfers)
            {
                SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transfer.id);
                if (vo != null && vo.type == 1)
                {
                    point = transfer;
                }
            }
            // With no such point or no hero there is nothing to walk to, so the view opens
            // straight away.
            if (point == null || AppMap.Instance.me == null)
            {
                RunEndOpenCopy(null);
                return;
            }
            // The flag is set before pathing starts and is cleared again in RunEndOpenCopy.
            Singleton<CopyMode>.Instance.IsRunOpenCopy = true;
            AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(point.x, 0, point.z));
        }

        /// <summary>
        /// 到达副本传送点(AppMap.HitCopyPoint)
        /// </summary>
        public void RunEndOpenCopy(BaseControler controler)
        {
            Singleton<CopyMode>.Instance.IsRunOpenCopy = false;
            Singleton<CopyView>.Instance.OpenView(runCopyId, runCopyType);
        }

        public bool IsCopyOpened(uint copyId)
        {
            return Singleton<CopyPointMode>.Instance.IsOpendCopy(copyId);
        }

        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            Singleton<CopyDetailView>.Instance.OpenView();
        }

        public void OpenCopyFailView(int reason, int reviveNum)
        {
            // The caller's int is cast straight to CopyFailReason. CopyFailView builds its label
            // key from it and uses it to decide whether revive is offered.
            Singleton<CopyFailView>.Instance.OpenView((CopyFailReason)reason, reviveNum);
        }

        /// <summary>
        /// 领取额外(双倍)奖励
        /// </summary>
        public void GetDoubleReward(uint mapId, int multiple)
        {
            MemoryStream ms = new MemoryStream();
            // The body holds the map id as a uint, followed by the multiple written as one
            // unsigned byte.
            proto_util.writeUInt(ms, mapId);
            proto_util.writeUByte(ms, (byte)multiple);
            AppNet.gameNet.send(ms, 8, 9);
        }

        private void Fun_8_2(INetData data)
        {
            DungeonMapInfoMsg_8_2 msg = new DungeonMapInfoMsg_8_2();
            msg.read(data.GetMemoryStream());
            // A single-copy update is wrapped in a one-item list so it merges through the same
            // keyed overwrite as the full group.
            Singleton<CopyPointMode>.Instance.SetMapInfos(new List<PDungeonMapInfo> { msg.info });
        }

        private void Fun_8_3(INetData data)
        {
            DungeonGroupInfoMsg_8_3 msg = new DungeonGroupInfoMsg_8_3();
            msg.read(data.GetMemoryStream());
            // The complete flag is set before SetMapInfos, so listeners fired by its update
            // already see it as true.
            Singleton<CopyPointMode>.Instance.bCopyInfoComplete = true;
            Singleton<CopyPointMode>.Instance.SetMapInfos(msg.group);
        }

        private void Fun_8_4(INetData data)
        {
            // Nothing is read from this response. It only opens any panel recorded through
            // CopyMode.SetAfterExitCopyOpenPanel.
            Singleton<CopyMode>.Instance.OpenAfterExitCopyPanel();
        }

        private void Fun_8_9(INetData data)
        {
            DungeonExtRewardFetchMsg_8_9 msg = new DungeonExtRewardFetchMsg_8_9();
            msg.read(data.GetMemoryStream());
            // Only a failing code has any effect here, and success changes no local state.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_8_15(INetData data)
        {
            DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
            msg.read(data.GetMemoryStream());
            // The waiting view closes before the code check, so it is dismissed on failure as
            // well.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Goods from every sweep round are added first, then the extra rewards. addComplete
            // comes last, after the title, to show the collected list.
            foreach (PDungeonReward reward in msg.reward)
            {
                foreach (PKeyValue goods in reward.goods)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goods.key, goods.val);
                }
            }
            foreach (PKeyValue goods in msg.extraReward)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goods.key, goods.val);
            }
            Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("CopyControl_100"));
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        private void Fun_8_25(INetData data)
        {
            DungeonResetDungeonCountMsg_8_25 msg = new DungeonResetDungeonCountMsg_8_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_8_26(INetData data)
        {
            DungeonGetAllstarsRewardMsg_8_26 msg = new DungeonGetAllstarsRewardMsg_8_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            CopyMode mode = Singleton<CopyMode>.Instance;
            mode.RewardGroupid = msg.groupid;
            // On success a one-phase record is built for the group and merged by AddAllstar.
            // AddAllstar raises no update itself, so CopyMode listeners are told through
            // UPDATE_ALLSTARS_REWARD.
            PAllstarInfo info = new PAllstarInfo();
            info.groupid = msg.groupid;
            info.info.Add(msg.type);
            Singleton<CopyPointMode>.Instance.AddAllstar(info);
            mode.DataUpdate(mode.UPDATE_ALLSTARS_REWARD);
        }

        private void Fun_8_28(INetData data)
        {
            DungeonAllstarsInfoMsg_8_28 msg = new DungeonAllstarsInfoMsg_8_28();
            msg.read(data.GetMemoryStream());
            // Records from the full list overwrite earlier ones per group id.
            Singleton<CopyPointMode>.Instance.SetAllstars(msg.info);
        }
    }
}
