/*
 * Drives one formation slot in the UI. A locked slot shows its unlock level and description; an
 * open slot shows a main companion, up to four item containers and their combined combat power.
 * While the slot is unselected, a click only requests selection. Once it is selected, clicking an
 * item removes it and reports its id, and clicking the main companion is passed to
 * OnLingBaoDownHandler. Every change to the slot's LingBaoGroupItemVO redraws the containers and
 * recomputes the power, which then raises OnFightPointChange.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupItem : SimpleView
	{
		private UISprite lockImg;

		private UILabel lab_jiesuo;

		private UILabel lab_desc;

		private TrumpContainer lingbao;

		/// <summary>
		/// Hidden template that is cloned into the grid for each item container.
		/// </summary>
		private GameObject trumpTemp;

		public Action<LingBaoGroupItem> OnSelectHandler;

		public Action<uint> OnTrumpDownHandler;

		public Action<LingBaoGroupItem> OnLingBaoDownHandler;

		public Action OnFightPointChange;

		/// <summary>
		/// Held by reference from setInfo, so TrumpUp, TrumpDown, LingBaoDown and ResetLingBao edit
		/// the caller's object in place.
		/// </summary>
		public LingBaoGroupItemVO vo;

		private GameObject fightPoint;

		private UILabel lab_fightPoint;

		private List<TrumpContainer> fabaoList = new List<TrumpContainer>();

		private UIGrid grid;

		/// <summary>
		/// Never changed in this class, yet it decides whether a click selects the slot or removes
		/// from it.
		/// </summary>
		public bool selected;

		protected override void Init()
		{
			base.FindInChild<UIWidgetContainer>("bg").onClick = new UIWidgetContainer.VoidDelegate(this.OnBgClick);

			this.lockImg = base.FindInChild<UISprite>("lock");
			this.lab_jiesuo = base.FindInChild<UILabel>("desc/lab_jiesuo");
			this.lab_desc = base.FindInChild<UILabel>("desc/lab_desc");

			this.fightPoint = base.FindChild("fightPoint");
			this.lab_fightPoint = base.FindInChild<UILabel>("fightPoint/lab_fightPoint");

			this.grid = base.FindInChild<UIGrid>("grid");
			this.trumpTemp = base.FindChild("grid/trump");
			this.trumpTemp.SetActive(false);

			this.lingbao = NGUITools.AddMissingComponent<TrumpContainer>(base.FindChild("lingBao")).initContainer(0.5f);
			this.lingbao.onClick = new UIWidgetContainer.VoidDelegate(OnLingBaoClick);
		}

		public void setInfo(LingBaoGroupItemVO vo)
		{
			this.vo = vo;
			LingBaoGroupConfigVO config = vo.config;
			// A locked slot hides the grid and fight point and skips all companion lookups.
			if (!config.isOpen)
			{
				NGUITools.SetActive(this.lockImg, true);
				NGUITools.SetActive(this.lab_jiesuo, true);
				NGUITools.SetActive(this.lab_desc, true);

				this.grid.SetActive(false);

				if (this.lingbao.lab_dragDesc != null)
				{
					NGUITools.SetActive(this.lingbao.lab_dragDesc, false);
				}

				this.lab_jiesuo.text = string.Format(LanguageManager.GetWord("LingBaoGroupItem_100"), config.openLv);
				this.lab_desc.text = config.desc;
				this.fightPoint.SetActive(false);
			}
			else
			{
				NGUITools.SetActive(this.lockImg, false);
				NGUITools.SetActive(this.lab_jiesuo, false);
				NGUITools.SetActive(this.lab_desc, false);

				this.grid.SetActive(true);

				TrumpVo v = Singleton<TrumpMode>.Instance.GetTrumpById((uint)vo.lingbaoID);
				this.lingbao.setTrumpVO(v);

				if (v != null)//显示灵兽生命百分比
				{
					uint hpRate = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
					// The stored rate is divided by 10000, so 7500 shows as 0.75.
					this.lingbao.setHpRate(hpRate / 10000f);
				}

				this.resetTrumpList();
			}
		}

		private void resetTrumpList()
		{
			// The four containers are built once on first use and reused on later refreshes.
			if (this.fabaoList.Count == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					GameObject go = NGUITools.AddChild(this.grid.gameObject, this.trumpTemp);
					go.transform.localScale = this.trumpTemp.transform.localScale;
					go.SetActive(true);
					TrumpContainer con = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
					fabaoList.Add(con);
					con.onClick = OnTrumpClick;

				}
			}
			for (int j = 0; j < this.fabaoList.Count; j++)
			{
				TrumpContainer trumpContainer = this.fabaoList[j];
				// Slot j shows the j-th id, so with two ids, slots 2 and 3 are emptied. Items are
				// always looked up under the NORMAL type, whatever this slot's groupType is.
				if (this.vo.trumpIDList != null && this.vo.trumpIDList.Count > j)
				{
					TrumpVo v = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(this.vo.trumpIDList[j], TRUMP_GROUP_TYPE.NORMAL);
					trumpContainer.setTrumpVO(v);
				}
				else
				{
					trumpContainer.setTrumpVO(null);
				}
			}
			this.UpdateFightPoint();
		}

		private void OnBgClick(GameObject go)
		{
			this.OnSelect();
		}

		private void OnSelect()
		{
			// A locked slot never raises selection, even when a handler is set.
			if (this.OnSelectHandler != null && vo.config.isOpen)
			{
				this.OnSelectHandler(this);
			}
		}

		private void OnTrumpClick(GameObject go)
		{
			// A click on an unselected slot only selects it.
			if (!this.selected)
			{
				this.OnSelect();
				return;
			}
			TrumpContainer component = go.GetComponent<TrumpContainer>();
			if (component.trumpVo != null)
			{
				// The id is read before TrumpDown so it can be passed on. OnTrumpDownHandler is
				// called without a null check, so it must be assigned.
				uint trumpID = component.trumpVo.pTrump.id;
				this.TrumpDown(component.trumpVo);
				this.OnTrumpDownHandler(trumpID);
			}
		}

		private void OnLingBaoClick(GameObject go)
		{
			if (!this.selected)
			{
				this.OnSelect();
				return;
			}
			TrumpContainer component = go.GetComponent<TrumpContainer>();
			if (component.trumpVo != null)
			{
				// Removing the main companion is left to the handler, which can call LingBaoDown.
				this.OnLingBaoDownHandler(this);
			}
		}

		public void LingBaoDown()
		{
			// 0 marks the main companion as empty, which UpdateFightPoint checks.
			this.vo.lingbaoID = 0u;
			this.lingbao.setTrumpVO(null);
			this.UpdateFightPoint();
		}

		public void ResetLingBao(TrumpVo tvo)
		{
			this.lingbao.setTrumpVO(tvo);
			this.vo.lingbaoID = (uint)tvo.Id;
			// The health rate is looked up after lingbaoID is updated, so getPetHp receives the
			// new id.
			uint hpRate = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
			this.lingbao.setHpRate(hpRate / 10000f);

			this.UpdateFightPoint();
		}

		public void TrumpDown(TrumpVo vo)
		{
			// Removes the first matching id. Later ids shift left, so resetTrumpList shows each of
			// them one slot earlier.
			this.vo.trumpIDList.Remove(vo.pTrump.id);
			this.resetTrumpList();
		}

		public bool TrumpUp(TrumpVo trumpVo)
		{
			// Capped at 4, the number of item containers. A full slot returns false and changes
			// nothing.
			if (this.vo.trumpIDList.Count < 4)
			{
				this.vo.trumpIDList.Add(trumpVo.pTrump.id);
				this.resetTrumpList();
				return true;
			}
			return false;
		}

		public void UpdateFightPoint()
		{
			// With no main companion and no items the power label is hidden; otherwise getFight
			// supplies the total.
			if (vo.lingbaoID == 0u && vo.trumpIDList.Count == 0)
			{
				fightPoint.SetActive(false);
			}
			else
			{
				fightPoint.SetActive(true);
				uint fight = vo.getFight();
				lab_fightPoint.text = fight.ToString();
			}
            // Listeners are notified on every update, including when the label was hidden.
            if (OnFightPointChange != null) {
                OnFightPointChange();
            }

		}

		public bool CheckTrumpID(uint trumpID)
		{
			foreach (TrumpContainer current in this.fabaoList)
			{
				// Matches on the trumpId of the items currently shown, not on the pTrump.id values
				// kept in trumpIDList.
				if (current.trumpVo != null && current.trumpVo.trumpId == trumpID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
