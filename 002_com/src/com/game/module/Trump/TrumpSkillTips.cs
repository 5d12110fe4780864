/*
 * Keeps a single shared tooltip panel for trump skills. init caches the panel and its three
 * labels. Each Show call fills in a name, a colored header and a description, moves the panel to
 * the given local position and activates it. Until init runs, or after clear, every Show and Close
 * call returns at once.
 */
using Com.Game.Module.Waiting;
using com.game.manager;

using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSkillTips
    {
        private static TrumpSkillTips _instance;
        private GameObject skillGo;
        private UILabel txt1;
        private UILabel txt2;
        private UILabel txt3;

        public static TrumpSkillTips Instance
        {
            get
            {
                // Created lazily on first access and never replaced, so the cached panel persists
                // across uses.
                if (_instance == null)
                    _instance = new TrumpSkillTips();
                return _instance;
            }
        }

        public void init(GameObject _skillGo)
        {
            skillGo = _skillGo;
            txt1 = NGUITools.FindInChild<UILabel>(skillGo, "txt1");
            txt2 = NGUITools.FindInChild<UILabel>(skillGo, "txt2");
            txt3 = NGUITools.FindInChild<UILabel>(skillGo, "txt3");
        }
        public void ShowNormalSkillTips(com.game.vo.TrumpNormalSkillVo pskill, int x = 0, int y = 0)
        {

            if (skillGo == null) return;
            txt1.text = pskill.skillInfo.name;
            // The header is wrapped in NGUI color markup, which the trailing [-] closes.
            txt2.text = string.Format("[1094df]{0}[-]", LanguageManager.GetWord("TrumpSkillView_900"));
            // The description is built for the skill's current level.
            txt3.text = TrumpLogic.GetSkillDes(pskill, (int)pskill.lv);
            skillGo.transform.localPosition = new Vector3(x, y);
            skillGo.SetActive(true);
        }

        public void ShowTalentSkillTips(com.game.vo.TrumpVo trumpVo, int x = 0, int y = 0)
        {
            if (skillGo == null) return;
            com.game.data.SysSkillBaseVo PskillVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>((uint)trumpVo.talentSkill);
            txt1.text = PskillVo.name;
            // The header text depends on SysTrump.control.
            string p1 = trumpVo.SysTrump.control ? LanguageManager.GetWord("TrumpSkillView_1000") : LanguageManager.GetWord("TrumpSkillView_1100");
            txt2.text = string.Format("[1094df]{0}[-]", p1);
            txt3.text = PskillVo.desc;
            skillGo.transform.localPosition = new Vector3(x, y);
            skillGo.SetActive(true);
        }

        public void CloseView()
        {
            if (skillGo == null) return;
            skillGo.SetActive(false);
        }

        public void clear()
        {
            // Only drops the panel reference; the labels keep pointing at the old widgets until
            // init runs again.
            skillGo = null;
        }
    }
}
