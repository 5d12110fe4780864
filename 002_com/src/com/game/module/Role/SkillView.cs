/*
 * Shows the player's learned skills in a row of slot buttons, plus the selected skill's
 * description and an upgrade button. Init collects every skills/N child until one is missing.
 * ShowSkills fills the slots from MeVo.instance.skills when the view opens and on each SkillMode
 * update, and keeps selectSkillId valid. ShowDetail then refreshes the description and the button.
 * Each visible slot is renamed to its index, so a click maps back to the skill list.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色界面的技能页：已学技能列在 skills/0.. 格子里，选中后显示说明并可升级。
    /// </summary>
    public class SkillView : BaseView<SkillView>
    {
        /// <summary>
        /// Slot index the guide points at. The default of -1 makes GuideSkillButton return null.
        /// </summary>
        public int CurrentGuideId = -1;
        /// <summary>
        /// Invoked once after the next open, after the slots are filled, and then cleared.
        /// </summary>
        public Action GuideSkillInitCallback;
        public Button UpgradeButton;
        private readonly List<Button> items = new List<Button>();
        private UILabel labDesc;
        private uint selectSkillId;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public Button GuideSkillButton
        {
            // The range check keeps an unset or stale guide index from throwing. For example,
            // index 4 with 4 slots gives null.
            get { return CurrentGuideId >= 0 && CurrentGuideId < items.Count ? items[CurrentGuideId] : null; }
        }

        protected override void Init()
        {
            // The next path is built from the number of slots already found, so skills/0, skills/1
            // and onward are read until the first gap.
            for (GameObject go = FindChild("skills/0"); go != null; go = FindChild("skills/" + items.Count))
            {
                Button item = go.GetComponent<Button>();
                item.onClick = ItemOnClick;
                items.Add(item);
            }
            labDesc = FindInChild<UILabel>("detail/desc");
            UpgradeButton = FindInChild<Button>("detail/btn_upgrade");
            UpgradeButton.onClick = delegate(GameObject go) { Singleton<SkillControl>.Instance.UpgradeSkill(selectSkillId); };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            ShowSkills();
        }

        protected override void HandleAfterOpenView()
        {
            ShowSkills();
            if (GuideSkillInitCallback != null)
            {
                GuideSkillInitCallback();
                GuideSkillInitCallback = null;
            }
        }

        private void ShowSkills()
        {
            List<uint> skills = MeVo.instance.skills;
            for (int i = 0; i < items.Count; i++)
            {
                // A slot is hidden if it lies past the learned count or its id has no config
                // record. For example, 3 skills and 5 slots hide slots 3 and 4.
                SysSkillBaseVo vo = i < skills.Count ? BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skills[i]) : null;
                items[i].SetActive(vo != null);
                if (vo != null)
                {
                    // ItemOnClick parses this name back into an index into MeVo.instance.skills.
                    items[i].name = i.ToString();
                    NGUITools.FindInChild<UISprite>(items[i].gameObject, "icon").spriteName = vo.icon.ToString();
                    NGUITools.FindInChild<UILabel>(items[i].gameObject, "name").text = vo.name;
                    NGUITools.FindInChild<UILabel>(items[i].gameObject, "level").text = vo.lvl.ToString();
                }
            }
            // Keeps the selection across refreshes while that skill is still learned. Otherwise it
            // falls back to the first skill, or to 0 when none are learned.
            if (!skills.Contains(selectSkillId))
            {
                selectSkillId = skills.Count > 0 ? skills[0] : 0;
            }
            ShowDetail();
        }

        private void ItemOnClick(GameObject go)
        {
            selectSkillId = MeVo.instance.skills[int.Parse(go.name)];
            ShowDetail();
        }

        private void ShowDetail()
        {
            SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
            // A vo.next of 0 means there is no higher level, so next stays null and upgrading is
            // off.
            SysSkillBaseVo next = vo == null || vo.next == 0 ? null : BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next);
            labDesc.text = vo == null ? string.Empty : vo.desc;
            // Enabled only when a next level exists and its need_value is at most the player's
            // level. For example, need_value 20 at level 18 stays disabled.
            UpgradeButton.isEnabled = next != null && next.need_value <= MeVo.instance.Level;
        }
    }
}
