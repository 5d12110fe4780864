/*
 * Shows the bet history of the round currently selected in BossRandomMode. Each time the view
 * opens, it reads the history dictionary from the mode singleton. It formats every record whose id
 * matches the mode's selected id into the scroll label. Monster ids are turned into display names
 * through the SysMonsterVo data table. The payout figure comes from whether any bet boss equals
 * the boss that appeared. Init clears the text label, and setBetTxt only appends to it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.SummonBoss;
using System.Collections.Generic;


namespace Assets.Scripts.com.game.module.SummonBoss
{
    public  class BossHistoryView : BaseView<BossHistoryView>
    {
        private UILabel lbl_txt;
        private UILabel lbl_title;
        private Dictionary<ushort, BOSSHistoryVo> dictHistory;

        public override string url
        {
            get { return "UI/SummonBoss/BossHistoryView.assetbundle"; }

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
            get { return ViewType.CityView; }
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
            this.FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            lbl_txt = this.FindInChild<UILabel>("scroll/txt");
            lbl_txt.text = string.Empty;
            lbl_title = this.FindInChild<UILabel>("scroll/title");
        }

        /// <summary>
        /// The loop tests every entry, not just the dictionary key, so any record whose id equals
        /// the selected id adds a block of text. A null dictionary leaves the label blank.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            dictHistory = Singleton<BossRandomMode>.Instance.dictHistory;
            if (dictHistory != null)
            {
                foreach (BOSSHistoryVo bossHistoryVo in dictHistory.Values)
                {
                    if (Singleton<BossRandomMode>.Instance.id == bossHistoryVo.id)
                    {
                        setBetTxt(bossHistoryVo);
                    }
                }
            }
        }

        /// <summary>
        /// The final figure is bet_rateNum times the number of bets minus getBetOkNum. For example,
        /// with a rate of 3, two bets and one correct, the payout is 3 and the final figure is
        /// 3*2-3 = 3. The bet list is run through getMonsterName only when it is non-empty, because
        /// an empty list would yield null.
        /// </summary>
        private void setBetTxt(BOSSHistoryVo bossHistory)
        {
            lbl_title.text = string.Format("[FED600]"+LanguageManager.GetWord("BossHistoryView_100"), bossHistory.id);
            lbl_txt.text += LanguageManager.GetWord("BossHistoryView_200") + "[03cc04]" + (bossHistory.list_betBoss.Count > 0 ? getMonsterName(bossHistory.list_betBoss) : LanguageManager.GetWord("BossHistoryView_300")) +
                             "[-]\n"+LanguageManager.GetWord("BossHistoryView_400") + bossHistory.bet_rateNum.ToString() + "\n\n"+LanguageManager.GetWord("BossHistoryView_500") + "[FED600]" + getMonsterName(bossHistory.boren_boss) + "[-]\n"+LanguageManager.GetWord("BossHistoryView_600") +
                             getBetOkNum(bossHistory).ToString() + "\n"+LanguageManager.GetWord("BossHistoryView_700") + (bossHistory.bet_rateNum * bossHistory.list_betBoss.Count - getBetOkNum(bossHistory)).ToString();
        }

        /// <summary>
        /// Joins the names with "、 " between them but not after the last one. An empty list returns
        /// null, not an empty string.
        /// </summary>
        private string getMonsterName(List<uint> list_monsterId)
        {
            string name = null;
            for (int i=0; i < list_monsterId.Count; i++)
            {
                SysMonsterVo sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(list_monsterId[i]);
                if (i != list_monsterId.Count - 1)
                {
                    name += sysMonsterVo.name + "、 ";
                }
                else
                {
                    name += sysMonsterVo.name;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns an empty string when the table has no row for the id.
        /// </summary>
        private string getMonsterName(uint monsterId)
        {
            SysMonsterVo sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
            if (sysMonsterVo != null) {
                return sysMonsterVo.name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the rate once, on the first bet equal to the boss that appeared. Duplicate
        /// correct bets are not counted twice, and a miss gives 0.
        /// </summary>
        private uint getBetOkNum(BOSSHistoryVo bossHistory)
        {
            for(int i=0;i< bossHistory.list_betBoss.Count; i++)
            {
                if (bossHistory.list_betBoss[i] == bossHistory.boren_boss)
                {
                    return bossHistory.bet_rateNum;
                }
            }
            return 0;
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
