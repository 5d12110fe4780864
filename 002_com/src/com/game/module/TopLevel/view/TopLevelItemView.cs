/*
 * Displays one skill row in the top-level list and turns its button press into an activate or an
 * upgrade request, depending on whether TopLevelMode marks the skill active. TopLevelView pools
 * these rows, so SetInfo and UpdateActive rebind a row to a new skill.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Manager;

namespace com.game.module.TopLevel.view
{
	public class TopLevelItemView : MonoBehaviour
	{
		public Button btn_ok;
		public UILabel lab_desc;
		UISprite costIcon;
		public UILabel lab_cost;
		public UILabel lab_name;

		public UISprite icon;
		UILabel lab_full;


		public SysSkillBaseVo skillVO;
		public bool isActive;

		public TopLevelItemView()
		{

		}

		private void Awake()
		{
			btn_ok = NGUITools.FindInChild<Button>(this.gameObject, "btn_ok");
			lab_desc = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_desc");
			lab_cost = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_cost");
			lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");

			icon = NGUITools.FindInChild<UISprite>(this.gameObject, "icon");
			costIcon = NGUITools.FindInChild<UISprite>(this.gameObject, "lab_cost/costIcon");

			lab_full = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_full");
			NGUITools.SetActive(lab_full, false);

			btn_ok.onClick = OnBtnClick;
		}

		public void SetInfo(SysSkillBaseVo vo)
		{
			skillVO = vo;
			UpdateActive();
			lab_name.text = vo.name + "[ffff00](" + vo.skill_lvl + "/ 50)[-]";
			lab_desc.text = vo.desc;
			icon.atlas= Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			icon.spriteName = vo.icon.ToString();
		}


		public void UpdateActive()
		{
			// Rows are reused, so visibility is reset on every call before the skill's state
			// decides what to hide.
			btn_ok.SetActive(true);
			NGUITools.SetActive(lab_cost, true);
			NGUITools.SetActive(lab_full, false);
			// skillVO.id must be a key in skillStateList. The result is cached here for
			// OnBtnClick.
			isActive = TopLevelMode.Instance.skillStateList[(uint)skillVO.id].isActive;
			if (isActive)
			{
				btn_ok.label.text = LanguageManager.GetWord("TopLevelItemView_100");
				costIcon.spriteName = "yb_1";
				lab_cost.text = skillVO.beiley.ToString();
				// At skill level 50 the skill is maxed: the cost and the button are hidden and the
				// full label is shown.
				if (skillVO.skill_lvl == 50)
				{
					NGUITools.SetActive(lab_full, true);
					NGUITools.SetActive(lab_cost, false);
					btn_ok.SetActive(false);
				}

			}
			else
			{
				btn_ok.label.text = LanguageManager.GetWord("TopLevelItemView_200");
				costIcon.spriteName = "dianfengdian";
				// An inactive skill shows its point cost, the same value CountTopPoint sums for
				// active skills.
				lab_cost.text = skillVO.point.ToString();
			}

		}

		private void OnBtnClick(GameObject go)
		{
			// A row never bound by SetInfo ignores presses.
			if (skillVO == null)
			{
				return;
			}
			if (isActive)
			{
				TopLevelControl.Instance.UpgradeSkill(skillVO.id);
			}
			else
			{
				TopLevelControl.Instance.ActiveSkill(skillVO.id);
			}
		}

	}
}
