/*
 * Fills one ranking row's four labels from a rank record, colouring each by position.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.PVPLd {
    public class PVPLuanDouRankItem : MonoBehaviour {
        private UILabel lab_rank;
        private UILabel lab_name;
        private UILabel lab_count;
        private UILabel lab_kill;

        /// <summary>
        /// SetInfo also calls init, so a row can be filled even before Awake has run, for example
        /// while its object is still inactive.
        /// </summary>
        private bool isInit;
        private void Awake() {
            init();
        }

        private void init() {
            if (isInit) {
                return;
            }
            isInit = true;
            lab_rank = NGUITools.FindInChild<UILabel>(gameObject, "lab_rank");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_count = NGUITools.FindInChild<UILabel>(gameObject, "lab_count");
            lab_kill = NGUITools.FindInChild<UILabel>(gameObject, "lab_kill");
        }

        public void SetInfo(PCustomDataType.PPvpLdRank rankVO) {
            init();
            // A position of 0 shows a localized word instead of a number; every label's colour is
            // chosen by the position.
            lab_rank.text = utils.ColorUtils.BuildRankColorContent(rankVO.pos == 0 ? LanguageManager.GetWord("PVPLuanDouRankItem_100") : rankVO.pos + "", rankVO.pos);
            lab_name.text = utils.ColorUtils.BuildRankColorContent(rankVO.name, rankVO.pos);
            lab_count.text = utils.ColorUtils.BuildRankColorContent(rankVO.score+"", rankVO.pos);
            lab_kill.text = utils.ColorUtils.BuildRankColorContent(rankVO.kill + "", rankVO.pos);
        }
    }
}
