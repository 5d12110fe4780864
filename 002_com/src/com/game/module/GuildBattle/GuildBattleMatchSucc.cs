/*
 * Shows the result of guild-war matching as two columns of member portraits that slide in from
 * opposite edges, hold briefly and slide out before the view closes itself. ShowView stores the
 * match list and opens the view. Once the view is open, HandleAfterOpenView passes the list to
 * SetInfo, which clones a hidden template for each entry into group 1 or group 2, then schedules
 * the exit tween at 2.45 s and the close at 3 s. The view closes early on code 1003 from
 * GuildBattleMode while the battle is not started, or on code 40000 from MapMode.
 */
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildBattleMatchSucc : BaseView<GuildBattleMatchSucc>
	{
		/// <summary>
		/// Horizontal spacing, in local units, between neighbouring portraits once they are tweened
		/// into place.
		/// </summary>
		private const int ItemGap = 200;
		private GameObject groupItemTemp1;
		private GameObject groupItemTemp2;

		/// <summary>
		/// Holds the clones made by SetInfo; Clear empties both lists before the base clear.
		/// </summary>
		private List<GameObject> groupList1 = new List<GameObject>();
		private List<GameObject> groupList2 = new List<GameObject>();

		List<PGuildWarMatchResult> guildWarList;

		public GuildBattleMatchSucc()
		{
		}

		public override string url
		{
			get
			{
				return "UI/GuildBattle/GuildBattleMatchSucc.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
			}
		}

		protected override void Init()
		{
			// The templates stay inactive so only clones are visible; setItem activates each
			// clone.
			groupItemTemp1 = FindChild("group1/item");
			groupItemTemp1.SetActive(false);
			groupItemTemp2 = FindChild("group2/item");
			groupItemTemp2.SetActive(false);
		}

        protected override void HandleAfterOpenView()
        {
            SetInfo(guildWarList);
        }

		public override void RegisterUpdateHandler()
		{
			Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GuildBattleMode>.Instance.dataUpdated += battleUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GuildBattleMode>.Instance.dataUpdated -= battleUpdated;
		}

		void battleUpdated(object sender, int code)
		{
			if(code == 1003 && !GuildBattleMode.IsStart)
			{
				CloseView();
			}
		}

		public override void DataUpdated(object sender, int code)
		{
			switch (code)
			{
				case 40000:
					CloseView();
					break;
			}
		}

        public void ShowView(List<PGuildWarMatchResult> list)
        {
            // GuildWarTipsView reads this flag when it opens; while it is set, that view turns off
            // the UI camera and map input.
            Singleton<GuildBattleMode>.Instance.NeedWaiting = true;
            // Stored before OpenView because HandleAfterOpenView reads it.
            guildWarList = list;
            OpenView();
        }

		private void SetInfo(List<PGuildWarMatchResult> guildWar)
		{
			foreach (PGuildWarMatchResult vo in guildWar)
			{
				// Entries whose group is anything other than 2 go to the left group and start 1000
				// units to the left; group 2 starts 1000 units to the right.
				GameObject tmpObj = groupItemTemp1;
				List<GameObject> list = groupList1;
				Vector3 v3 = new Vector3(-1 * 1000, 0, 0);
				if (vo.group == 2)
				{
					tmpObj = groupItemTemp2;
					list = groupList2;
					v3 = new Vector3(1 * 1000, 0, 0);
				}
				// AddChild places the clone under the template's own parent, so it shares the
				// group's anchor.
				GameObject go = NGUITools.AddChild(tmpObj.transform.parent.gameObject, tmpObj);
				setItem(go, vo);
				go.transform.localPosition = v3;
				list.Add(go);
			}

			playTweenIn(groupList1);
			playTweenIn(groupList2, false);

			// Leaves 0.55 s for the 0.2 s out-tweens before the view closes at 3 s.
			vp_Timer.In(2.45f, OnOut);

			vp_Timer.In(3.0f, CloseView);
		}

		private void OnOut()
		{
			playTweenOut(groupList1);
			playTweenOut(groupList2, false);
		}

		public void playTweenIn(List<GameObject> itemList, bool leftIn = true)
		{
			int len = itemList.Count;
			int itemLen = itemList.Count;
			// Centres the row on zero: with 3 items basePos is 200*2/2 = 200, giving targets -200,
			// 0 and 200; a single item lands at 0.
			float basePos = ItemGap*(itemLen-1)/2f;
			// The pre-decrement walks indexes from Count-1 down to 0 and skips an empty list
			// entirely.
			while (-1 < --itemLen)
			{
				GameObject obj = itemList[itemLen];
				TweenPosition.Begin(obj, 0.3f, new Vector3(itemLen * ItemGap - basePos, 0), 0f, UITweener.Method.EaseInOut);
			}
		}

		/// <summary>
		/// Sends items to +1000 when leftIn is true and to -1000 otherwise, so group 1 leaves on
		/// the right and group 2 on the left, opposite to where each entered.
		/// </summary>
		public void playTweenOut(List<GameObject> itemList, bool leftIn = true)
		{
			int len = itemList.Count;
			int itemLen = itemList.Count;
			while (-1 < --itemLen)
			{
				GameObject obj = itemList[itemLen];
				Vector3 v3 = new Vector3(1 * 1000, 0, 0);
				if (!leftIn)
				{
					v3.x = -1 * 1000;
				}
				TweenPosition.Begin(obj, 0.2f, v3, 0f, UITweener.Method.EaseOut);
			}
		}

		void setItem(GameObject go, PGuildWarMatchResult vo)
		{
			go.SetActive(true);
			// The portrait sprite sits on the clone's root, and the name goes to the first UILabel
			// found under it.
			UISprite head = go.GetComponent<UISprite>();
			head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vo.job);
			UILabel name = go.GetComponentInChildren<UILabel>();
			name.text = vo.name;
		}

		public override void Clear()
		{
			groupList1.Clear();
			groupList2.Clear();
			base.Clear();
		}
	}
}
