/*
 * Tip window that totals the attributes and lists the talent skills of a set of trumps given by
 * id. ShowView stores the ids and opens the view. Init finds the labels, wires the close button
 * and calls show with those ids, so the ids must be set before opening. show sums each trump's
 * propertyDic and splits the positive totals across two labels. It writes the control trump's
 * talent separately from the others.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Trump
{
    public class TrumpTotalAttrTips : com.game.module.test.BaseView<TrumpTotalAttrTips>
    {
        private UILabel txt1;
        private UILabel txt2;

        private UILabel lbTxtAttr1;
        private UILabel lbTxtAttr2;
        private UILabel lbTxtTianfu;
        private UILabel fbTxtSill;
        private List<uint> ids;
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpTotalAttrTips.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.lbTxtAttr1 = this.FindInChild<UILabel>("content/lingbaoshuxing/txtAttr1");
            this.lbTxtAttr2 = this.FindInChild<UILabel>("content/lingbaoshuxing/txtAttr2");
            this.lbTxtTianfu = this.FindInChild<UILabel>("content/lingbaotianfu/txtAttr1");
            this.fbTxtSill = this.FindInChild<UILabel>("content/fabaotianfu/txtAttr1");
            Button close = this.FindInChild<Button>("btn_close");
            close.onClick = onClick;
            show(this.ids);
        }

        public void ShowView(List<uint> ids)
        {
            this.ids = ids;
            base.OpenView();
        }


        private void show(List<uint> ids)
        {
            System.Collections.Generic.Dictionary<PropertyConst, int> allPropertyDic = new Dictionary<PropertyConst, int>();
            uint controlSkillId = 0;
            List<uint> talentSkillIdList = new List<uint>();
            TrumpVo trumpVo;
            for (int i = 0; i < ids.Count; i++)
            {
                // Ids not found in TrumpMode are built from the rent list in TrumpChoiceMode
                // through TrumpLogic.CreateTrumpVo.
                trumpVo = TrumpMode.Instance.GetTrumpById(ids[i]);
                if (trumpVo == null)
                {
                    trumpVo = TrumpLogic.CreateTrumpVo(TrumpChoiceMode.Instance.getPTrupFromRentList(ids[i]));
                }
                for (int j = 0; j < trumpVo.propertyDic.Count; j++)
                {
                    // Values for the same attribute key are summed across all trumps.
                    PropertyConst proKey = trumpVo.propertyDic.ElementAt(j).Key;
                    if (allPropertyDic.ContainsKey(proKey))
                    {
                        allPropertyDic[proKey] += trumpVo.propertyDic[proKey];
                    }
                    else
                    {
                        allPropertyDic.Add(proKey, trumpVo.propertyDic[proKey]);
                    }
                    // This test sits inside the property loop, so it runs only for trumps with at
                    // least one property entry. When several control trumps are listed, the last
                    // one's talent wins.
                    if (trumpVo.SysTrump.control)
                    {
                        controlSkillId = trumpVo.talentSkill;
                    }
                }
                talentSkillIdList.Add(trumpVo.talentSkill);
            }
            int count1 = 0;
            foreach (var pair in allPropertyDic)
            {
                // Zero or negative totals are left out of both the count and the text.
                if (pair.Value > 0)
                {
                    count1++;
                }
            }
            // Half the positive attributes, rounded up, go to the first label: 5 positives give
            // count1 = 3, so three lines go left and two go right.
            count1 = UnityEngine.Mathf.CeilToInt(count1 * 1.0f / 2.0f);
            string tempStr = string.Empty;
            string prostr1 = "\n";
            string prostr2 = "\n";
            int proCount = 0;
            foreach (var pair in allPropertyDic)
            {
                if (pair.Value > 0)
                {
                    tempStr = VoUtils.GetRoleAttr((int)pair.Key) + "： " + pair.Value + "\n";
                    if (proCount < count1)
                    {
                        prostr1 += tempStr;
                    }
                    else
                    {
                        prostr2 += tempStr;
                    }
                    proCount++;
                }
            }
            this.lbTxtAttr1.text = prostr1;
            this.lbTxtAttr2.text = prostr2;
            tempStr = string.Empty;
            // Only the control trump's talent goes in this label; zero means no control trump set
            // it.
            if (controlSkillId != 0)
            {
                var vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(controlSkillId);
                tempStr = string.Format("[03cc04]{0}[-]", "【" + vo.name + "】") + vo.desc + "\n";
            }
            this.lbTxtTianfu.text = tempStr;
            tempStr = string.Empty;
            for (int i = 0; i < talentSkillIdList.Count; i++)
            {
                // Talents equal to the control trump's are skipped because lbTxtTianfu already
                // shows them, so any trump sharing that skill id is skipped too.
                if (controlSkillId != 0 && talentSkillIdList[i] == controlSkillId) continue;
                var vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(talentSkillIdList[i]);
                tempStr += string.Format("[03cc04]{0}[-]", "【" + vo.name + "】") + vo.desc + "\n";
            }
            this.fbTxtSill.text = tempStr;
        }

        private void onClick(UnityEngine.GameObject go)
        {
            CloseView();
        }
    }
}
