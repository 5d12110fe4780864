/*
 * A popup that shows who first cleared a team dungeon map, or the first-kill rewards if nobody
 * has. OpenView stores the 49-11 message and sorts its killers by fight power, highest first,
 * before the base view opens. Init sets up three killer slots and three reward slots and wires the
 * mask and close button to CloseView. HandleAfterOpenView then shows either the "has" panel,
 * filled with the killers and the kill time, or the "none" panel, filled from the map's
 * first_reward config.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Proto;
using UnityEngine;
using Com.Game.Module.Role;

using Com.Game.Module.Manager;

using com.game.module.test;
using com.game.utils;
using com.game.data;
namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyFirstKillView : BaseView<TeamCopyFirstKillView>
    {
        private UILabel labTime;
        private UILabel labTitle;
        List<GameObject> kills;
        /// <summary>
        /// Set only by OpenView(msg) before base.OpenView, and read by HandleAfterOpenView. So the
        /// view must be opened through that overload.
        /// </summary>
        TeamDungeonFirstKillerMsg_49_11 message;
        private GameObject has;
        private GameObject none;
        private List<ItemContainer> rewards;


        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyFirstKillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            kills = new List<GameObject>();
            // The head sprites get the CommonIcon atlas once, so the job-based sprite names set
            // later resolve against it.
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("has/item" + i);
                UISprite sprite = NGUITools.FindInChild<UISprite>(go, "juese/head");
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                kills.Add(go);
            }

            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            labTime = FindInChild<UILabel>("has/killtime");
            labTitle = FindInChild<UILabel>("title");
            FindInChild<UIWidgetContainer>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            has = FindChild("has");
            none = FindChild("none");
            rewards = new List<ItemContainer>();
            for (int i = 1; i <= 3; i++)
            {
                var item = NGUITools.FindChild(gameObject, "none/item" + i);
                var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item);
                itemContainer.initContainer();
                itemContainer.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                rewards.Add(itemContainer);
            }
        }

        protected override void HandleAfterOpenView()
        {
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(message.mapId);
            labTitle.text = vo.name;
			// A null or empty killer list switches to the "none" panel with the rewards.
			if (message.killerList != null && message.killerList.Count > 0) {
				has.SetActive (true);
				none.SetActive (false);
				labTime.text = LanguageManager.GetWord ("TeamCopyFirstKillView_100") + TimeUtil.GetTimeYyyymmdd2 (message.unixtime);
				// Only the first three killers are shown, which are the strongest after the sort.
				// Slots past the killer count are hidden.
				for (int i = 0; i < kills.Count; i++) {
					if (message.killerList.Count > i) {
						kills [i].SetActive (true);
						NGUITools.FindInChild<UISprite> (kills [i], "juese/head").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName (message.killerList [i].job);
						NGUITools.FindInChild<UILabel> (kills [i], "juese/level").text = message.killerList [i].lvl.ToString ();
						NGUITools.FindInChild<UILabel> (kills [i], "name").text = message.killerList [i].name;
						NGUITools.FindInChild<UILabel> (kills [i], "fight").text = LanguageManager.GetWord ("TeamCopyFirstKillView_200") + message.killerList [i].fight;
					} else {
						kills [i].SetActive (false);
					}
				}
			} else {
				has.SetActive (false);
				none.SetActive (true);
                SysTeamDungeonVo teamDungeonMapVo =BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(message.mapId);
                // 奖励道具
                int[] rewardList = StringUtils.GetArrayStringToInt(teamDungeonMapVo.first_reward);
                for (int i = 0; i < rewards.Count; i++)
                {
                    if ((rewardList.Length / 2) > i)
                    {
                        rewards[i].SetActive(true);
                        Singleton<ItemManager>.Instance.InitItem(rewards[i], (uint)rewardList[i * 2], ItemType.BaseGoods);
                        rewards[i].setGoods((uint)rewardList[i * 2], 0);
                        rewards[i].setItemCount((uint)rewardList[i * 2 + 1], true, false);
                    }
                    else
                    {
                        rewards[i].SetActive(false);
                    }
                }
			}
        }


        public void OpenView(TeamDungeonFirstKillerMsg_49_11 msg)
        {
            message = msg;
            // Sorts the message's own list in place.
            message.killerList.Sort(SortKillList);
            base.OpenView();
        }

        /// <summary>
        /// A comparison that orders killers by fight, descending. Equal fight returns 0.
        /// </summary>
        public int SortKillList(PCustomDataType.PFirstKiller x,PCustomDataType.PFirstKiller y)
        {
            if (x.fight > y.fight)
                return -1;
            else if (x.fight < y.fight)
                return 1;
            return 0;
        }

    }
}
