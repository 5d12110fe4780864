/*
 * Shows the guild skill panel: fifteen fixed slots on the left and details of the selected skill
 * on the right. Opening the view draws the skills GuildMode already holds and asks GuildMode for
 * fresh skill info. Later GuildMode dataUpdated events redraw the list, move the selection to a
 * newly learned skill, or refresh the contribution label. Each slot stores its skill id in its
 * GameObject name, and SkillOnClick reads that id to change the selection. Learning checks gold
 * and contribution first, then sends the request through GuildMode and shows a waiting view on the
 * learn button.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.manager;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildSkillView :BaseView<GuildSkillView>
    {
        public Button btnClose;

        private UILabel labSkillName;
        private UISprite sprSkillIcon;
        private UILabel labCurAttr;
        private UILabel labNextAttr;
        private UILabel labNextAttrHead;
        private GameObject objLearn;
        private UILabel labConsuContri;
        private UILabel labConsuGold;
        private Button btnLearn;

        /// <summary>
        /// Fifteen slots from the left panel, indexed in the same order as guildSkills and
        /// initGuildSkills.
        /// </summary>
        private List<GameObject> skillObjs;
        /// <summary>
        /// Zero means nothing is selected, and SetSelectItem does nothing while it stays zero.
        /// </summary>
        private uint selectSkillId = 0U;
        private GameObject selectSkillObj;
        private GameObject skillTip;

        private UILabel labMyContri;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override string url
        {
            get { return "UI/Guild/GuildSkillView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 71; }
        }

        protected override void Init()
        {
            labSkillName = FindInChild<UILabel>("right/name");
            sprSkillIcon = FindInChild<UISprite>("right/icon/icon");
            Button btnTip = FindInChild<Button>("right/wen");
            skillTip = FindChild("skilltip");
            skillTip.SetActive(false);
            // The tip is visible only while the button is held down. Pressing fills it in and
            // releasing hides it again.
            btnTip.onPress = delegate(GameObject go, bool state)
            {
                if (state)
                {
                    skillTip.SetActive(true);
                    GuildBasicInfoMsg_31_6 MyGuildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                    // The localized prefix is followed by the guild level times ten, so level 3
                    // shows 30. The player's guild info must already be cached here.
                    NGUITools.FindInChild<UILabel>(skillTip, "tip").text = LanguageManager.GetWord("GuildSkillView_100") + MyGuildInfo.info.lvl*10;
                }
                else
                {
                    skillTip.SetActive(false);
                }
            };

            labCurAttr = FindInChild<UILabel>("right/curattr");
            labNextAttr = FindInChild<UILabel>("right/nextattr");
            labNextAttrHead = FindInChild<UILabel>("right/next");
            objLearn = FindChild("right/learn");
            labConsuContri = FindInChild<UILabel>("right/learn/contribute");
            labConsuGold = FindInChild<UILabel>("right/learn/gold");
            btnLearn = FindInChild<Button>("right/learn/btn_learn");
            btnLearn.onClick = LearnOnClick;

            btnClose = FindInChild<Button>("btn_return");
            btnClose.onClick = CloseOnClick;

            labMyContri = FindInChild<UILabel>("right/learn/myContribute");
            // Filled once here, and later changes arrive through the UPDATE_DEVOTION event.
            labMyContri.text = Singleton<GuildMode>.Instance.Devotion.ToString();

            skillObjs = new List<GameObject>();
            for (int i = 0; i < 15; i++)
            {
                GameObject obj = FindChild("left/item" + i);
                skillObjs.Add(obj);
            }

            // Both contribution icons, the cost and the player's own amount, use the same sprite.
            UISprite moneyIcon = FindInChild<UISprite>("right/learn/icon_contri");
            moneyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            moneyIcon.spriteName = "900013";
            moneyIcon = FindInChild<UISprite>("right/learn/myicon");
            moneyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            moneyIcon.spriteName = "900013";
           
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void LearnOnClick(GameObject go)
        {
            SysSkillBaseVo cfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
            // Gold is checked before contribution. When gold falls short, the method returns here
            // without sending anything.
            if (!GoodsConst.isGoldEnough(cfg.beiley))
                return;

            // With too little contribution, this view closes and GuildView opens its Qifu view
            // instead of sending a learn request.
            if (Singleton<GuildMode>.Instance.Devotion < cfg.need_value)
            {
                CloseView();
                Singleton<GuildView>.Instance.OpenQifuView();
                return;
            }

            Singleton<GuildMode>.Instance.LearnSkill(selectSkillId);
            // The waiting view is tied to the learn button. The list is redrawn when GuildMode
            // raises UPDATE_GUILD_SKILL_LEARN.
            Singleton<WaitingView>.Instance.DelayOpenView(btnLearn);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateSkillInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateSkillInfoHander;
        }

        private void UpdateSkillInfoHander(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_INFO)
            {
                ShowSkillList();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_LEARN)
            {
                // The selection moves to the id GuildMode reports as learned, so the detail panel
                // shows the new level. selectSkillObj is left unchanged, so the highlight stays on
                // the same slot.
                selectSkillId = Singleton<GuildMode>.Instance.LearnSkillId;
                ShowSkillList();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
            {
                labMyContri.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowSkillList();
        }

        public override void OpenView()
        {
            base.OpenView();
            // Asks GuildMode for fresh skill data. HandleAfterOpenView draws what is cached, and
            // the UPDATE_GUILD_SKILL_INFO handler redraws once GuildMode raises that event.
            Singleton<GuildMode>.Instance.RequestSkillInfo();
        }

        private void ShowSkillList()
        {
            List<uint> skillList = Singleton<GuildMode>.Instance.guildSkills;
            uint[] initSkillList = Singleton<GuildMode>.Instance.initGuildSkills;

            // Slot i shows learned skill i while i < skillList.Count, and later slots show a
            // placeholder from initSkillList[i]. initGuildSkills therefore needs an entry for
            // every slot from skillList.Count up to 14. With 4 learned skills, slots 0–3 show
            // skills and slots 4–14 show requirement text.
            for (int i = 0; i < skillObjs.Count; i++)
            {
                GameObject go = skillObjs[i];
                UISprite spSkillIcon = NGUITools.FindInChild<UISprite>(go, "item/pzk");
                NGUITools.FindChild(go, "item/hightlight").SetActive(false);

                if (i < skillList.Count)
                {
                    SysSkillBaseVo cfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillList[i]);

                    // The "lock" subtree holds a learned skill's name and level, while the
                    // "unlock" subtree holds the requirement text.
                    NGUITools.FindChild(go, "lock").SetActive(true);
                    NGUITools.FindChild(go, "unlock").SetActive(false);
                    NGUITools.SetActive(spSkillIcon,true);

                    NGUITools.FindInChild<UILabel>(go, "lock/name").text = cfg.name;
                    NGUITools.FindInChild<UILabel>(go, "lock/level").text = "Lv." + cfg.skill_lvl;
                    spSkillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    spSkillIcon.spriteName = cfg.icon + "";
                    // The slot name stores the skill id so that SkillOnClick can recover it.
                    // Placeholders are named "none", which fails to parse, so clicking them does
                    // nothing.
                    go.name = skillList[i] + "";
                }
                else
                {
                    SysSkillBaseVo cfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(initSkillList[i]);
                    NGUITools.FindChild(go, "lock").SetActive(false);
                    NGUITools.FindChild(go, "unlock").SetActive(true);
                    NGUITools.SetActive(spSkillIcon, false);

                    // The requirement text places the skill config's lvl between two localized
                    // strings.
                    NGUITools.FindInChild<UILabel>(go, "unlock/name").text = LanguageManager.GetWord("GuildSkillView_200") + cfg.lvl + LanguageManager.GetWord("GuildSkillView_300");
                    go.name = "none";
                }

                Button btnSkill = go.GetComponent<Button>();
                // The handler is assigned rather than added, so repeated redraws do not stack
                // handlers.
                btnSkill.onClick = SkillOnClick;
            }

            // The first learned skill in slot 0 becomes the default only when nothing is selected
            // yet. An existing selection is kept across redraws.
            if (selectSkillId == 0U &&  skillList.Count > 0 )
            {
                selectSkillId = skillList[0];
                selectSkillObj = skillObjs[0];
            }
            SetSelectItem();
        }

        private void SkillOnClick(GameObject go)
        {
            uint skillId;
            if (!uint.TryParse(go.name, out skillId))
                return;
            selectSkillId = skillId;
            selectSkillObj = go;
            SetSelectItem();
        }


        /// <summary>
        /// Highlights the selected slot and fills the right panel from the selected skill's config.
        /// It returns early while no skill is selected.
        /// </summary>
        private void SetSelectItem()
        {
            if (selectSkillId == 0U)
                return;

            for (int i = 0; i < skillObjs.Count; i++)
            {
                // Highlights are decided by comparing object references, so exactly the stored
                // slot object lights up.
                NGUITools.FindChild(skillObjs[i], "item/hightlight").SetActive(skillObjs[i] == selectSkillObj);
            }

            SysSkillBaseVo cfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
            labSkillName.text = cfg.name + "  Lv." + cfg.skill_lvl;
            sprSkillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sprSkillIcon.spriteName = cfg.icon + "";
            labConsuContri.text = cfg.need_value + "";
            // A cost shows red when the player has less than it needs. With need_value 50 and
            // Devotion 30 the cost is red, and equal values stay white.
            labConsuContri.color = Singleton<GuildMode>.Instance.Devotion >= cfg.need_value ? Color.white : Color.red;
            labConsuGold.text = cfg.beiley + "";
            labConsuGold.color = MeVo.instance.gold >= cfg.beiley ? Color.white : Color.red;

            labCurAttr.text = VoUtils.GetRoleAttr(cfg.key) + "：+ " + cfg.data_fixed;
            // A positive next means a higher level exists, so its attribute is previewed and the
            // learn panel holding btnLearn is shown. At max level the panel is hidden, which keeps
            // LearnOnClick out of reach.
            if (cfg.next > 0)
            {
                SysSkillBaseVo nextCfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)cfg.next);
                labNextAttrHead.text = LanguageManager.GetWord("GuildSkillView_400");
                labNextAttr.text = VoUtils.GetRoleAttr(nextCfg.key) + "：+ " + nextCfg.data_fixed;
                objLearn.SetActive(true);
            }
            else
            {
                labNextAttrHead.text = LanguageManager.GetWord("GuildSkillView_500");
                objLearn.SetActive(false);
            }
        }
    }
}
