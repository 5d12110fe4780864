/*
 * Fills one suit row with the suit's bonus, one tile per artifact id in its group, and whether the
 * bonus is active. effectActive starts true and turns false if TianGongMode.GetHaveTrump returns
 * null for any group artifact. The caller reads effectActive after setInfo.
 */
using com.game.data;
using com.game.utils;
using UnityEngine;
using com.game.vo;
using System;
using com.game.manager;
using com.game.module.test;
namespace com.game.module.tiangong.view
{
    public class TianGongSuitItemView : SimpleView
    {
        private UILabel lab_name;
        private UILabel lab_effect;
        private UIGrid grid;
        private GameObject fabaoItemTemplate;
        private UILabel lab_fightPoint;
        private UILabel lab_active;
        public TianGongSuitItemView()
        {

        }
        /// <summary>
        /// Never reset, so setInfo must be called only once per instance.
        /// </summary>
        public bool effectActive = true;
        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("lab_name");
            lab_active = FindInChild<UILabel>("lab_active");
            lab_effect = FindInChild<UILabel>("lab_effect");
            grid = FindInChild<UIGrid>("grid");
            fabaoItemTemplate = FindChild("grid/fabaoItem");
        }
        public void setInfo(SysTianGongSuitVo vo)
        {
            int[] groups = StringUtils.GetStringToInt(vo.group);
            int[] effects = StringUtils.GetStringToInt(vo.effect);
            // effects holds an attribute id followed by its amount; e.g. [3, 50] shows the name of
            // attribute 3 followed by +50.
            lab_effect.text = LanguageManager.GetWord("TianGongSuitItemView_100") + VoUtils.GetRoleAttr(effects[0]) + "+" + effects[1];

            foreach (int item in groups)
            {
                TrumpVo trumpVo = Singleton<TianGongMode>.Instance.GetHaveTrump((uint)item);

                effectActive = effectActive && trumpVo != null;

                GameObject go = NGUITools.AddChild(grid.gameObject, fabaoItemTemplate);
                go.SetActive(true);
                TrumpContainer trumpItem = go.transform.Find("item").gameObject.AddComponent<TrumpContainer>().initContainer(0.5f);

                if (trumpVo != null)
                {
                    trumpItem.setTrumpVO(trumpVo,false);
                } else
                {
                    // An artifact that is not held still gets a tile built from its id, shown
                    // disabled.
                    trumpItem.setTrumpId((uint)item);
                }
                // 待启屏蔽效果
                trumpItem.setEnabled(trumpVo != null);
                   
            }
            grid.Reposition();

            lab_name.text = String.Format("[1094df]{0}[-]", vo.name);
            // Shows colour-tagged active or inactive text, depending on whether every artifact in
            // the group is held.
            lab_active.text = effectActive ? String.Format("[03cc04]{0}[-]", LanguageManager.GetWord("TianGongSuitItemView_400")) : String.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("TianGongSuitItemView_500"));
        }
    }
}
