/*
 * Shows a scrolling list of rank-track entries for one summon boss, read from SummonBossMode for
 * the sequence id passed to OpenView. On open it requests track data and draws whatever is already
 * cached. It redraws each time the mode raises UPDATE_BOSS_RANK while the handler is registered.
 * Rows are pooled from a template child of the grid; the pool grows as needed and unused rows are
 * hidden.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using Com.Game.Module.SummonBoss;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
	public class SummonBossRankView : BaseView<SummonBossRankView>
	{
		private UIGrid gridRank;
		private GameObject rankItem;
		private List<GameObject> rankObjs;
		private GameObject noneObj;
		private Button btnClose;
		/// <summary>
		/// Set by OpenView(uint) before the view opens; HandleAfterOpenView and UpdateRank both
		/// read it.
		/// </summary>
		private uint seqId;

        public override string url
        {
			get { return "UI/SummonBoss/SummonBossRankView.assetbundle"; }
        }

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopUILabyer; }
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
			btnClose = this.FindInChild<Button>("btn_close");
			btnClose.onClick = delegate(GameObject go)
			{
				CloseView();
			};
			gridRank = NGUITools.FindInChild<UIGrid>(gameObject, "ScrolView/grid");
			rankItem = NGUITools.FindChild(gameObject, "ScrolView/grid/item");
			// The template starts hidden and also serves as the first pooled row.
			rankItem.SetActive(false);
			rankObjs = new List<GameObject>();
			rankObjs.Add(rankItem);
			UIScrollView scrollView = this.FindInChild<UIScrollView>("ScrolView");
			// Every grid reposition resets the scroll view.
			gridRank.onReposition += scrollView.ResetPosition;
			noneObj = FindChild("none");
			noneObj.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			// The request goes out first and the current cache is drawn right away; new data
			// arrives later through UpdateRankHandler.
			SummonBossMode.Instance.RequestBossTrack(seqId);
			UpdateRank();
		}
        
		protected override void HandleBeforeCloseView()
		{
		}

        //注册事件
        public override void RegisterUpdateHandler()
        {
        	SummonBossMode.Instance.dataUpdated += UpdateRankHandler;
		}
        
        //注销事件
        public override void CancelUpdateHandler()
        {
        	SummonBossMode.Instance.dataUpdated -= UpdateRankHandler;
		}
        
        //数据更新
        private void UpdateRankHandler(object sender, int code)
        {
            if (code == SummonBossMode.Instance.UPDATE_BOSS_RANK)
            {
				UpdateRank();
            }
        }
        
        //更新排名
        private void UpdateRank()
        {
	        List<PSummonBossTrack> rankList = (List<PSummonBossTrack>)SummonBossMode.Instance.GetBossTrack(seqId);
	        // With nothing cached, the rows and the none marker keep whatever state they had
	        // before.
	        if (rankList == null)
	        {
	        	return;
	        }
	        int curSize = rankObjs.Count;
	        int total = rankList.Count;
	        noneObj.SetActive(total == 0);

	        // Clones enough rows to cover total, and the pool never shrinks. With 1 pooled row and
	        // 4 entries it clones 3; a later 2-entry update keeps all 4 rows and hides the last 2.
	        for (int i = 0; i < total - curSize; i++)
	        {
		        GameObject clone = Object.Instantiate(rankItem) as GameObject;
		        clone.gameObject.name = rankItem.gameObject.name;
		        clone.transform.parent = rankItem.transform.parent;
		        clone.transform.localPosition = Vector3.zero;
		        clone.transform.localRotation = Quaternion.identity;
		        clone.transform.localScale = new Vector3(1, 1, 1);
		        NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));
		        rankObjs.Add(clone);
	        }
	        var summonBossVO = BaseDataMgr.instance.GetDataById<SysSummonBossVo>(seqId);
	        for (int i = 0; i < rankObjs.Count; i++)
	        {
		        if (i < total)
		        {
			        rankObjs[i].SetActive(true);
			        rankObjs[i].name = (i + 1).ToString();
			        NGUITools.FindInChild<UILabel>(rankObjs[i], "rank").text = (i + 1) + ".";
			        // The wording depends on the boss config type (1 or any other value), followed
			        // by the start time as HH:MM.
			        NGUITools.FindInChild<UILabel>(rankObjs[i], "start").text = (summonBossVO.type == 1? LanguageManager.GetWord("SummonBossRankView_100"): LanguageManager.GetWord("SummonBossRankView_200")) + LanguageManager.GetWord("SummonBossRankView_300") + SummonBossMode.PaddingZero(rankList[i].bHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(rankList[i].bMin.ToString(), 2);
			        var endLabel = NGUITools.FindInChild<UILabel>(rankObjs[i], "end");
			        // A summonType of 1 shows the end time in white; any other value shows a fixed
			        // word in a custom color.
			        if (rankList[i].summonType == 1)
			        {
				        endLabel.color = Color.white;
				        endLabel.text = (summonBossVO.type == 1? LanguageManager.GetWord("SummonBossRankView_400"): LanguageManager.GetWord("SummonBossRankView_500")) + LanguageManager.GetWord("SummonBossRankView_600") + SummonBossMode.PaddingZero(rankList[i].eHour.ToString(), 2) + ":" + SummonBossMode.PaddingZero(rankList[i].eMin.ToString(), 2);
			        }
			        else
			        {
				        endLabel.color = new Color(236 / 255.0f, 135 / 255.0f, 14 / 255.0f);
				        endLabel.text = LanguageManager.GetWord("SummonBossRankView_700");
			        }
		        }
		        else
		        {
			        rankObjs[i].SetActive(false);
		        }
	        }
	        // Repositioning also triggers the scroll reset wired up in Init.
	        gridRank.Reposition();
        }

        public void OpenView(uint seqId)
        {
	        // seqId must be stored before the base OpenView runs, because HandleAfterOpenView uses
	        // it.
	        this.seqId = seqId;
	        OpenView();
        }
	}
}
