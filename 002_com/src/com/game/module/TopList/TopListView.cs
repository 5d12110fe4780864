/*
 * Shows rank pages by type. Opening for a type clears every stored page and sets the current type.
 * It then either opens the window or, if the window is already open, reopens the matching panel.
 * Pages arrive through UpdateRank from RankControl: page 1 replaces what is stored for its type,
 * and later pages are appended. AddMore asks the server for the next page of the current type.
 * ShowRank chooses the pet panel for PET_RANK, the guild panel for GUILD_RANK and the role panel
 * for every other type.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    /// <summary>
    /// The rank window: it keeps the pages of each rank type it has received, keyed by type - 1,
    /// and shows the current type in the role, guild or pet panel.
    /// </summary>
    public class TopListView : BaseView<TopListView>
    {
        private const ushort LEVEL_RANK = 1;
        private const ushort GUILD_RANK = 3;
        private const ushort PET_RANK = 0x15;
        private const ushort WEEK_RANK = 0x51;

        public GameObject noneObj;
        public bool isKaifuData;
        /// <summary>
        /// The key is the rank type minus 1: type 1 is stored at key 0 and type 0x15 at key 20.
        /// </summary>
        public Dictionary<int, RankInfoMsg_20_1> rankInfoDataList = new Dictionary<int, RankInfoMsg_20_1>();
        private ushort curType = LEVEL_RANK;

        public override string url
        {
            get { return "UI/TopList/TopListView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            Singleton<RoleRankView>.Instance.gameObject = FindChild("role");
            Singleton<GuildRankView>.Instance.gameObject = FindChild("guild");
            Singleton<PetRankView>.Instance.gameObject = FindChild("pet");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public override void OpenView()
        {
            // The default opening shows the level rank, not the open-server data.
            OpenView((byte)LEVEL_RANK, false);
        }

        public void OpenView(byte type, bool isKaifu)
        {
            Show(type, isKaifu);
        }

        public void OpenWeekRank()
        {
            Show(WEEK_RANK, false);
        }

        private void Show(ushort type, bool isKaifu)
        {
            // Clearing drops every stored type, not only this one, so each Show starts again from
            // page 1 for the type it asks for.
            rankInfoDataList.Clear();
            curType = type;
            isKaifuData = isKaifu;
            // An already open window only switches its panel here. Otherwise base.OpenView opens
            // it.
            if (IsOpened)
            {
                ShowRank(true);
            }
            else
            {
                base.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            ShowRank(true);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<RoleRankView>.Instance.CloseView();
            Singleton<GuildRankView>.Instance.CloseView();
            Singleton<PetRankView>.Instance.CloseView();
        }

        /// <summary>
        /// Asks for the next page of the current rank type.
        /// </summary>
        public void AddMore()
        {
            RankInfoMsg_20_1 msg;
            // msg stays null when nothing is stored for this type, and then page 1 is requested.
            // Page 2 of 3 asks for page 3, while page 3 of 3 returns without sending.
            rankInfoDataList.TryGetValue(curType - 1, out msg);
            if (msg != null && msg.page >= msg.pageSum)
            {
                return;
            }
            MemoryStream msdata = new MemoryStream();
            Module_20.write_20_1(msdata, curType, (byte)(msg == null ? 1 : msg.page + 1));
            AppNet.gameNet.send(msdata, 20, 1);
        }

        public void UpdateRank(RankInfoMsg_20_1 msg)
        {
            RankInfoMsg_20_1 old;
            // A later page is appended only when its type already has an entry. A page above 1
            // with no entry is stored as a new entry, the same as page 1. The stored message keeps
            // its own list and takes the new page number, page count and pos.
            if (msg.page > 1 && rankInfoDataList.TryGetValue(msg.type - 1, out old))
            {
                old.info.AddRange(msg.info);
                old.page = msg.page;
                old.pageSum = msg.pageSum;
                old.pos = msg.pos;
            }
            else
            {
                rankInfoDataList[msg.type - 1] = msg;
            }
            // Pages of other types are stored but not drawn. Passing false redraws the panel
            // without closing and reopening it.
            if (IsOpened && msg.type == curType)
            {
                ShowRank(false);
            }
        }

        private void ShowRank(bool open)
        {
            RankInfoMsg_20_1 msg;
            rankInfoDataList.TryGetValue(curType - 1, out msg);
            if (open)
            {
                // All three panels are closed first, so that only the panel for curType stays open
                // when the type changes.
                HandleBeforeCloseView();
            }
            if (curType == PET_RANK)
            {
                if (open)
                {
                    Singleton<PetRankView>.Instance.OpenView();
                }
                // msg can be null when no page of this type has arrived yet.
                Singleton<PetRankView>.Instance.SetRank(curType, msg);
            }
            else if (curType == GUILD_RANK)
            {
                if (open)
                {
                    Singleton<GuildRankView>.Instance.OpenView();
                }
                Singleton<GuildRankView>.Instance.SetRank(curType, msg);
            }
            else
            {
                // This branch serves the level rank, the week rank and any other type.
                if (open)
                {
                    Singleton<RoleRankView>.Instance.OpenView();
                }
                Singleton<RoleRankView>.Instance.SetRank(curType, msg);
            }
        }
    }
}
