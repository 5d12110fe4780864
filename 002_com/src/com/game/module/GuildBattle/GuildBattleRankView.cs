/*
 * Shows the guild-war rank board as eight pre-placed rows filled from server data. Init binds the
 * rows, loads the rank reward table and requests the rank list. When GuildBattleMode raises code
 * 1009, each entry goes into the row matching its position, and the "none" marker stays visible
 * only while the list is empty.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Rules;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	class GuildBattleRankView : BaseView<GuildBattleRankView>
	{
		public GuildBattleRankView()
		{
		}

		public override string url
		{
			get
			{
				return "UI/GuildBattle/GuildBattleRank.assetbundle";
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
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Number of rows, named "tb/0" to "tb/7" in the prefab, that Init binds and hides.
		/// </summary>
		private const byte MaxCount = 8;

		private GameObject none;

		private List<GuildWarRankItem> rankList = new List<GuildWarRankItem>();
		private List<SysGuildRankRewardVo> rankRewardVos;

		protected override void Init()
		{
			rankRewardVos = BaseDataMgr.instance.GetDataListByType<SysGuildRankRewardVo>();
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
			{
				CloseView();
			};

			for (int i = 0; i < MaxCount; i++)
			{
				GuildWarRankItem item = new GuildWarRankItem();
				item.buildView(FindChild("tb/" + i));
				item.Hide();
				rankList.Add(item);
			}

			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate
			{
				RulesView.instance.ShowWindow(75);
			};

			none = FindChild("none");
			none.SetActive(true);
			// Sent last, after the rows are hidden and the empty marker is shown; the answer is
			// handled in dataUpdated.
			Singleton<GuildBattleControl>.Instance.GetGuildWarRank();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildBattleMode>.Instance.dataUpdated += dataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildBattleMode>.Instance.dataUpdated -= dataUpdated;
		}

		void dataUpdated(object sender, int code)
		{
			if(code==1009)
			{
				none.SetActive(Singleton<GuildBattleMode>.Instance.guildWarRank.Count <= 0);

				foreach (var vo in Singleton<GuildBattleMode>.Instance.guildWarRank)
				{
					// Positions are 1-based: pos 1 fills row 0 and takes the first reward record,
					// so rows and rewards share the same index.
					var index = vo.pos - 1;
					rankList[index].SetInfo(vo, rankRewardVos[index]);
					rankList[index].Show();
				}
			}
		}
	}
}
