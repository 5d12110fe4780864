/*
 * Shows a player's record for one PVP session as a popup: a block of summary labels plus a
 * scrolling log of kill, assist and death entries, all read from a PvpLdRecordMsg_59_4.
 * OpenView(msg) must store the message before the base view opens, because HandleAfterOpenView
 * fills the summary labels and then calls UpdateItemList to lay out the log. Log rows and
 * separator lines are pooled. The template objects from the prefab seed two lists, GetItemObj and
 * GetSeqObj hand out the next entry and clone the template once the list runs out, and
 * HideRemainObj deactivates whatever was not used. Placement is driven by curY, a running offset
 * that starts at 0 and moves down by ContentHeight for each row and by SepHeight for each
 * separator.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.PVPLd
{
	public class PvpLdRecordView : BaseView<PvpLdRecordView>
	{
		/// <summary>
		/// Kill = 1, Assist = 2 and Dead = 3 match the numeric type values that UpdateItemList and
		/// SetItemData compare against.
		/// </summary>
		public enum LogType
		{
			Kill = 1,
			Assist,
			Dead
		}
		private UILabel labScore;
		private UILabel labKill;
		private UILabel labAssist;
		private UILabel labDead;
		private UILabel labTime;
		private UILabel labConKill;
		private UILabel labBuff;
		private Button btnClose;
		private List<GameObject> itemList;
		private List<GameObject> sepList;
		private UIGrid itemListGrid;
		private UIScrollView itemListScrollView;
		private GameObject logItemObj;
		private GameObject sepObj;
		private GameObject noneObj;
		/// <summary>
		/// Set only through OpenView(msg); HandleAfterOpenView dereferences it, so opening through
		/// the parameterless OpenView with no message stored would fail there.
		/// </summary>
		private PvpLdRecordMsg_59_4 recordMsg;
		/// <summary>
		/// Index of the next pooled separator and row to hand out; UpdateItemList resets both to 0
		/// on each rebuild.
		/// </summary>
		private int sepIndex;
		private int itemIndex;
		/// <summary>
		/// Y offset for the next object; it stays at or below 0 because each row and separator only
		/// subtracts from it.
		/// </summary>
		private float curY;
		public string titleColorStr = "[FFBA00]";
		private float ContentHeight = 20f;
		private float SepHeight = 10f;
		public override string url
		{
			get
			{
				return "UI/PVPLuanDou/PvpLdRecordView.assetbundle";
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}
		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		private void CloseOnClick(GameObject go)
		{
			this.CloseView();
		}
		public void OpenView(PvpLdRecordMsg_59_4 msg)
		{
			this.recordMsg = msg;
			this.OpenView();
		}
		protected override void Init()
		{
			this.btnClose = this.FindInChild<Button>("part/btn_close ");
			this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
			this.labScore = this.FindInChild<UILabel>("part/score");
			this.labKill = this.FindInChild<UILabel>("part/kill");
			this.labAssist = this.FindInChild<UILabel>("part/assist");
			this.labDead = this.FindInChild<UILabel>("part/dead");
			this.labTime = this.FindInChild<UILabel>("part/time");
			this.labConKill = this.FindInChild<UILabel>("part/conkill");
			this.labBuff = this.FindInChild<UILabel>("part/buff");
			this.logItemObj = base.FindChild("part/bg/scrollView/item");
			this.sepObj = base.FindChild("part/bg/scrollView/fenggexian");
			this.noneObj = base.FindChild("none");
			// Kept hidden until UpdateItemList knows whether the log is empty.
			this.noneObj.SetActive(false);
			this.itemListScrollView = this.FindInChild<UIScrollView>("part/bg/scrollView");
			this.InitItemList();
		}
		private void InitItemList()
		{
			// The prefab's own row and separator become entry 0 of each pool, so they are reused
			// as the first row and separator rather than kept aside as hidden templates.
			this.itemList = new List<GameObject>();
			this.itemList.Add(this.logItemObj);
			this.sepList = new List<GameObject>();
			this.sepList.Add(this.sepObj);
		}
		private GameObject GetSeqObj()
		{
			// The pool grows by one clone only when every existing separator has already been
			// handed out in this rebuild.
			if (this.sepIndex >= this.sepList.Count)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.sepObj) as GameObject;
				gameObject.transform.parent = this.sepObj.transform.parent.transform;
				// The clone starts at the template's local position; SetObjPosition later
				// overwrites only its y.
				gameObject.transform.localPosition = this.sepObj.transform.localPosition;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI"));
				this.sepList.Add(gameObject);
			}
			// Post-increment hands out the current slot and advances sepIndex, so HideRemainObj
			// later starts just past the last used separator.
			GameObject gameObject2 = this.sepList[this.sepIndex++];
			gameObject2.SetActive(true);
			return gameObject2;
		}
		private GameObject GetItemObj()
		{
			if (this.itemIndex >= this.itemList.Count)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.logItemObj) as GameObject;
				gameObject.transform.parent = this.logItemObj.transform.parent.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI"));
				this.itemList.Add(gameObject);
			}
			GameObject gameObject2 = this.itemList[this.itemIndex++];
			gameObject2.SetActive(true);
			return gameObject2;
		}
		/// <summary>
		/// Runs after a rebuild and continues from where the getters stopped, deactivating every
		/// pooled object that was not used. On an empty log that includes the two prefab templates.
		/// </summary>
		private void HideRemainObj()
		{
			while (this.sepIndex < this.sepList.Count)
			{
				this.sepList[this.sepIndex++].SetActive(false);
			}
			while (this.itemIndex < this.itemList.Count)
			{
				this.itemList[this.itemIndex++].SetActive(false);
			}
		}
		private void UpdateItemList()
		{
			List<PCustomDataType.PPvpLdLog> log = this.recordMsg.log;
			// With a null log the method returns before any reset, so rows and the "none" marker
			// keep their current state.
			if (log == null)
			{
				return;
			}
			this.curY = 0f;
			this.sepIndex = 0;
			this.itemIndex = 0;
			this.noneObj.SetActive(log.Count == 0);
			for (int i = 0; i < log.Count; i++)
			{
				// A kill entry (type 1) takes two rows: the kill line (index 0), then a title line
				// (index 1).
				this.SetItemData(this.GetItemObj(), log[i], 0);
				if (log[i].type == 1)
				{
					this.SetItemData(this.GetItemObj(), log[i], 1);
				}
			}
			this.HideRemainObj();
		}
		/// <summary>
		/// index selects which half of a kill entry to draw and matters only for type 1. Only the
		/// time, score and name labels are re-activated at the start, because a pooled row may have
		/// had some of them hidden by an earlier use.
		/// </summary>
		private void SetItemData(GameObject go, PCustomDataType.PPvpLdLog logData, int index)
		{
			go.SetActive(true);
			this.SetObjPosition(go, 0f);
			UILabel uILabel = NGUITools.FindInChild<UILabel>(go, "action");
			UILabel uILabel2 = NGUITools.FindInChild<UILabel>(go, "score");
			UILabel uILabel3 = NGUITools.FindInChild<UILabel>(go, "name");
			UILabel uILabel4 = NGUITools.FindInChild<UILabel>(go, "time");
			NGUITools.SetActive(uILabel4, true);
			NGUITools.SetActive(uILabel2, true);
			NGUITools.SetActive(uILabel3, true);
			uILabel4.text = TimeUtil.GetTimeMmss(logData.time);
			// flag decides whether a separator follows. The index-0 kill row clears it so the kill
			// row and its title row stay together. Example with a kill then a death: kill row at y
			// 0, title row at -20, separator at -35, death row at -50, separator at -65, and curY
			// ends at -80.
			bool flag = true;
			if (logData.type == 1 && index == 0)
			{
				flag = false;
				uILabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionKill");
				uILabel3.text = this.GetTitleRolename(logData.name, logData.titleId);
				uILabel2.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
			}
			else if (logData.type == 1)
			{
				NGUITools.SetActive(uILabel4, false);
				NGUITools.SetActive(uILabel2, false);
				uILabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionDone");
				SysTitleVo dataById = BaseDataMgr.instance.GetDataById<SysTitleVo>(logData.titleId1);
				uILabel3.text = ColorUtils.GetColorText(this.titleColorStr, dataById.name);
			}
			else if (logData.type == 2)
			{
				uILabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionAssist");
				uILabel3.text = this.GetTitleRolename(logData.name, logData.titleId);
				uILabel2.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
			}
			else if (logData.type == 3)
			{
				NGUITools.SetActive(uILabel3, false);
				NGUITools.SetActive(uILabel2, false);
				uILabel.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ActionDead"), this.GetTitleRolename(logData.name, logData.titleId));
			}
			// For a type outside 1 to 3, only the time is written, yet the row still takes
			// ContentHeight and gets a separator.
			this.curY -= this.ContentHeight;
			if (flag)
			{
				GameObject seqObj = this.GetSeqObj();
				// The separator is placed 5 above the new curY, which is 15 below the top of the
				// row just placed.
				this.SetObjPosition(seqObj, 5f);
				this.curY -= this.SepHeight;
			}
		}
		/// <summary>
		/// Changes only y and keeps the object's x and z, so rows stay in the template's column.
		/// </summary>
		private void SetObjPosition(GameObject obj, float delta = 0f)
		{
			Vector3 localPosition = obj.transform.localPosition;
			localPosition.y = this.curY + delta;
			obj.transform.localPosition = localPosition;
		}
		/// <summary>
		/// Returns the role name in a fixed colour, followed by "(title)" in titleColorStr when
		/// titleId resolves to a SysTitleVo; otherwise it returns only the coloured name.
		/// </summary>
		private string GetTitleRolename(string name, uint titleId)
		{
			string text = ColorUtils.GetColorText("[1094df]", name);
			SysTitleVo dataById = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
			if (dataById != null)
			{
				text = text + "(" + ColorUtils.GetColorText(this.titleColorStr, dataById.name) + ")";
			}
			return text;
		}
		protected override void HandleAfterOpenView()
		{
			// Each summary label formats a localised template with its value wrapped in
			// titleColorStr. The session time is shown as minutes and seconds through
			// TimeUtil.GetTimeMmss.
			this.labScore.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Score"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.score.ToString()));
			this.labKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Kill"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.kill.ToString()));
			this.labAssist.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Assist"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.assist.ToString()));
			this.labDead.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Dead"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.dead.ToString()));
			this.labTime.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Time"), ColorUtils.GetColorText(this.titleColorStr, TimeUtil.GetTimeMmss(this.recordMsg.time)));
			this.labConKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ConKill"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.seqKill.ToString()));
			this.labBuff.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Buff"), ColorUtils.GetColorText(this.titleColorStr, this.recordMsg.buffNum.ToString()));
			this.UpdateItemList();
		}
	}
}
