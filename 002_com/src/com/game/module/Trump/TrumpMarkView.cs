/*
 * Draws the mark panel for one trump: six hole slots, a summon or recycle area, and a level-up
 * alert. OpenView picks currentTrump and draws everything. After that, TrumpMarkMode update codes
 * trigger redraws, so button clicks only send TrumpMarkControl requests and never change the
 * display directly. Slot objects are named "1" to "6", and click handlers parse that name back
 * into the hole index sent to the server. The awaken and embed counters are rebuilt by
 * updateHoleList on each redraw, so they must be refreshed before the description text that shows
 * them.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Role;
    using Com.Game.Module.Waiting;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using UnityEngine;

    internal class TrumpMarkView : BaseView<TrumpMarkView>
    {
        /// <summary>
        /// Null until OpenView succeeds. Every click handler and redraw dereferences it.
        /// </summary>
        public TrumpVo currentTrump;
        public Button btnSummon;
        public Button btn_summonTen;
        private GameObject alertGo;
        /// <summary>
        /// Count of unlocked holes, rebuilt in updateHoleList. embed counts the filled holes among
        /// them.
        /// </summary>
        private byte awaken;
        private Button[] btnChanges;
        private Button btnRecycle;
        private byte embed = 0;
        private GameObject[] holeGoList;
        private ItemContainer ic;
        private GameObject recycleGo;
        private GameObject summonGo;
        private UILabel txtAttrs;
        private UILabel txtDesc;
        private UILabel txtDiam;
        private UILabel txtItem;
        private UILabel txtLeftCount;
        private UILabel txtMarkName;
        private UILabel txtRecycleWakan;
        private UILabel txtWakan;
        /// <summary>
        /// 1-based hole index of the alert's target mark, kept so that a redraw rebuilds the alert
        /// for the same hole.
        /// </summary>
        private byte upHoleIndex;
        private GameObject useDiamGo;
        private GameObject useItemGo;

        public TrumpMarkView()
        {
        }

        /// <summary>
        /// updateHoleList must run before the description line because it recomputes the embed and
        /// awaken counts shown there.
        /// </summary>
        private void updateAll()
        {
            this.updateWakan();
            this.updateHoleList();
            this.txtDesc.text = string.Format(LanguageManager.GetWord("TrumpMarkView_200"), this.embed, this.awaken);
            this.showSummonMark();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMarkMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Notices from other senders are ignored. A wakan change only relabels the total. A full
        /// update redraws everything and, if the alert is visible, rebuilds it so it shows the new
        /// level after an upgrade.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMarkMode>.Instance)
            {
                if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_WAKAN)
                {
                    this.updateWakan();
                }
                else if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_ALL)
                {
                    this.updateAll();
                    if (this.alertGo.activeSelf)
                    {
                        this.showUpAlert();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first hole's change button, or null before Init has built the list.
        /// </summary>
        public Button GetGuideHole()
        {
            Button component = null;
            if ((this.holeGoList != null) && (this.holeGoList.Length > 0))
            {
                component = NGUITools.FindInChild<Button>(this.holeGoList[0], "btn_change");
            }
            return component;
        }

        /// <summary>
        /// Builds six hole slots from "marks/1" to "marks/6". Any missing slot is cloned from slot
        /// 0 under the same parent, so the first slot must exist in the prefab.
        /// </summary>
        protected override void Init()
        {
            this.currentTrump = null;
            this.FindInChild<UIWidgetContainer>("rule").onClick = de1 => RulesView.instance.ShowWindow(this.panelID, null);
            this.holeGoList = new GameObject[6];
            this.btnChanges = new Button[6];
            for (int i = 0; i < this.holeGoList.Length; i++)
            {
                GameObject target = base.FindChild("marks/" + (i + 1));
                if (target == null)
                {
                    // The clone is renamed to its 1-based index because the up and change handlers
                    // parse the parent's name into a hole index.
                    this.holeGoList[i] = NGUITools.AddChild(this.holeGoList[0].transform.parent.gameObject, this.holeGoList[0]);
                    this.holeGoList[i].name = (i + 1).ToString();
                }
                else
                {
                    this.holeGoList[i] = target;
                }
                NGUITools.FindInChild<Button>(this.holeGoList[i], "btn_up").onClick = new UIWidgetContainer.VoidDelegate(this.onBtnUpClick);
                this.btnChanges[i] = NGUITools.FindInChild<Button>(this.holeGoList[i], "btn_change");
                this.btnChanges[i].onClick = new UIWidgetContainer.VoidDelegate(this.onBtnReplaceClick);
                this.holeGoList[i].SetActive(true);
            }
            this.alertGo = base.FindChild("alert");
            this.alertGo.SetActive(false);
            NGUITools.FindInChild<Button>(this.alertGo, "btn_close").onClick = delegate (GameObject go1) {
                this.alertGo.SetActive(false);
            };
            this.txtWakan = this.FindInChild<UILabel>("linli");
            this.summonGo = base.FindChild("summon");
            this.recycleGo = base.FindChild("recycle");
            this.useItemGo = NGUITools.FindChild(this.summonGo, "useItem");
            this.useDiamGo = NGUITools.FindChild(this.summonGo, "useDiam");
            this.txtDesc = NGUITools.FindInChild<UILabel>(this.summonGo, "desc");
            this.txtItem = NGUITools.FindInChild<UILabel>(this.useItemGo, "txtitem");
            this.txtDiam = NGUITools.FindInChild<UILabel>(this.useDiamGo, "num");
            this.txtLeftCount = NGUITools.FindInChild<UILabel>(this.useDiamGo, "desc");
            this.ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.useItemGo, "item")).initContainer();
            // The label names the item from SysItemVo. showSummonMark counts the same item id in
            // the bag.
            this.txtItem.text = string.Format(LanguageManager.GetWord("TrumpMarkView_100"), BaseDataMgr.instance.GetDataById<SysItemVo>(0x186e1).name);
            this.btnSummon = NGUITools.FindInChild<Button>(this.summonGo, "btn_summon");
            this.btnSummon.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnSummonClick);
            this.btn_summonTen = NGUITools.FindInChild<Button>(this.summonGo, "btn_summonTen");
            this.btn_summonTen.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnSummonTenClick);
            this.txtMarkName = NGUITools.FindInChild<UILabel>(this.recycleGo, "attName");
            this.txtAttrs = NGUITools.FindInChild<UILabel>(this.recycleGo, "attDesc");
            this.txtRecycleWakan = NGUITools.FindInChild<UILabel>(this.recycleGo, "num");
            this.btnRecycle = NGUITools.FindInChild<Button>(this.recycleGo, "btn_recycle");
            this.btnRecycle.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnRecycleClick);
        }

        /// <summary>
        /// Marks of quality 3 or higher need confirmation before recycling. Lower qualities are
        /// recycled immediately.
        /// </summary>
        private void onBtnRecycleClick(GameObject go)
        {
            SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(this.currentTrump.pTrump.callMark);
            if (dataById.quality >= 3)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_1300"), "Mark_Recycle", delegate {
                    this.RecycleMark();
                });
            }
            else
            {
                this.RecycleMark();
            }
        }

        /// <summary>
        /// The hole index comes from the slot name, so slot "4" gives 4. An empty hole receives the
        /// called mark directly. An occupied hole first asks for confirmation, naming the current
        /// mark and the called mark that would replace it.
        /// </summary>
        private void onBtnReplaceClick(GameObject go)
        {
            byte holeIndex = byte.Parse(go.transform.parent.name);
            PTrumpMark markByHoleIndex = this.getMarkByHoleIndex(holeIndex);
            if (markByHoleIndex == null)
            {
                this.ReplaceMark(holeIndex);
            }
            else
            {
                SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(this.currentTrump.pTrump.callMark);
                SysTrumpMarkVo vo2 = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(markByHoleIndex.markId);
                string content = string.Format(LanguageManager.GetWord("TrumpMarkView_1900"), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(vo2), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(dataById));
                ConfirmMgr.Instance.ShowOkCancelAlert(content, "OK_CANCEL", delegate {
                    this.ReplaceMark(holeIndex);
                }, NGUIText.Alignment.Automatic);
            }
        }

        /// <summary>
        /// Sends the request, then opens the delayed waiting overlay on the button. Fun_38_28
        /// closes it when the reply arrives.
        /// </summary>
        private void onBtnSummonClick(GameObject go)
        {
            Singleton<TrumpMarkControl>.Instance.request28((uint) this.currentTrump.Id);
            Singleton<WaitingView>.Instance.DelayOpenView(this.btnSummon);
        }

        /// <summary>
        /// Ten summons sit behind a confirmation. The overlay opened here is closed by Fun_38_33.
        /// </summary>
        private void onBtnSummonTenClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_2000"), "MARK_TEN", delegate {
                Singleton<TrumpMarkControl>.Instance.request33((uint) this.currentTrump.Id);
                Singleton<WaitingView>.Instance.DelayOpenView(this.btn_summonTen);
            });
        }

        /// <summary>
        /// Stores the hole before building the alert so that later refreshes target the same mark.
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            this.upHoleIndex = byte.Parse(go.transform.parent.name);
            this.showUpAlert();
        }

        /// <summary>
        /// Nothing is drawn unless the base view actually opened. The trump is looked up by
        /// trumpId, while requests later send currentTrump.Id.
        /// </summary>
        public void OpenView(uint trumpId)
        {
            base.OpenView();
            if (base.IsOpened)
            {
                this.currentTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
                this.updateAll();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMarkMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// The overlay opens before the request is sent. Fun_38_29 closes it.
        /// </summary>
        private void RecycleMark()
        {
            Singleton<WaitingView>.Instance.DelayOpenView(this.btnRecycle);
            Singleton<TrumpMarkControl>.Instance.RecycleMark((uint) this.currentTrump.Id);
        }

        private void ReplaceMark(byte holeIndex)
        {
            Singleton<TrumpMarkControl>.Instance.ReplaceMark((uint) this.currentTrump.Id, holeIndex);
        }

        /// <summary>
        /// A hole whose unlock level exceeds the player's level is drawn locked, with a grey status
        /// naming that level. Otherwise it adds to awaken, and to embed when a mark is present. The
        /// change button is enabled only while a called mark is waiting. An empty hole shows a
        /// green status and an add button. A filled hole shows name, level and its current
        /// attribute.
        /// </summary>
        private void setHole(GameObject go, Button btnChange, PTrumpMark pMarks = null, byte holeIndex = 1)
        {
            UILabel comp = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel label2 = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel label3 = NGUITools.FindInChild<UILabel>(go, "status");
            Button button = NGUITools.FindInChild<Button>(go, "btn_up");
            if (Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex) > MeVo.instance.Level)
            {
                NGUITools.SetActive(comp, false);
                NGUITools.SetActive(label2, false);
                btnChange.SetActive(false);
                button.SetActive(false);
                NGUITools.SetActive(label3, true);
                label3.text = string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("TrumpMarkView_800"), Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex)));
            }
            else
            {
                this.awaken = (byte) (this.awaken + 1);
                if (pMarks != null)
                {
                    this.embed = (byte) (this.embed + 1);
                }
                btnChange.SetActive(true);
                button.SetActive(true);
                // callMark 0 means no called mark is waiting, so there is nothing to place and the
                // change button is disabled.
                bool flag = this.currentTrump.pTrump.callMark != 0L;
                btnChange.isEnabled = flag;
                NGUITools.SetActive(label3, pMarks == null);
                if (pMarks == null)
                {
                    NGUITools.SetActive(comp, false);
                    NGUITools.SetActive(label2, false);
                    NGUITools.SetActive(label3, true);
                    label3.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("TrumpMarkView_900"));
                    btnChange.label.text = LanguageManager.GetWord("TrumpMarkView_1000");
                    btnChange.background.spriteName = "btn_AddS_1";
                    btnChange.highLight.spriteName = "btn_AddS_2";
                    button.SetActive(false);
                }
                else
                {
                    NGUITools.SetActive(comp, true);
                    NGUITools.SetActive(label2, true);
                    NGUITools.SetActive(label3, false);
                    btnChange.background.spriteName = "shuaxin1";
                    btnChange.highLight.spriteName = "shuaxin2";
                    btnChange.label.text = LanguageManager.GetWord("TrumpMarkView_1100");
                    SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMarks.markId);
                    string format = ColorUtils.ColorStrings[dataById.quality] + "{0}[-]";
                    comp.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(dataById) + string.Format(format, string.Format(" Lv.{0}/{1}", pMarks.lvl, dataById.lvl_limit));
                    int[] stringToInt = StringUtils.GetStringToInt(dataById.value);
                    string str2 = VoUtils.GetRoleAttr(dataById.attr);
                    // Attribute value is the first parsed number plus the second times (level −
                    // 1). For example, with 10 and 5 at level 3 it shows 10 + 5 × 2 = 20.
                    label2.text = string.Format("{0}：{1}", str2, stringToInt[0] + (stringToInt[1] * (pMarks.lvl - 1)));
                }
            }
        }

        /// <summary>
        /// Linear search by position. Returns null for an empty hole.
        /// </summary>
        private PTrumpMark getMarkByHoleIndex(byte pos)
        {
            foreach (PTrumpMark mark in this.currentTrump.pTrump.mark)
            {
                if (mark.pos == pos)
                {
                    return mark;
                }
            }
            return null;
        }

        /// <summary>
        /// Counters are reset first because setHole only increments them. Hole indexes passed to
        /// setHole are 1-based.
        /// </summary>
        private void updateHoleList()
        {
            this.awaken = 0;
            this.embed = 0;
            for (int i = 0; i < this.holeGoList.Length; i++)
            {
                this.setHole(this.holeGoList[i], this.btnChanges[i], this.getMarkByHoleIndex((byte) (i + 1)), (byte) (i + 1));
            }
        }

        /// <summary>
        /// With no called mark, the summon area shows its cost in priority order: free if
        /// isMarkFree, else the bag item if any is held, else the diamond price with the remaining
        /// count. With a called mark, the recycle area shows its name, base attribute, per-level
        /// growth, level cap and power.
        /// </summary>
        private void showSummonMark()
        {
            uint callMark = this.currentTrump.pTrump.callMark;
            this.summonGo.SetActive(callMark == 0L);
            this.recycleGo.SetActive(!(callMark == 0L));
            if (callMark == 0L)
            {
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x186e1);
                if (Singleton<TrumpMarkMode>.Instance.isMarkFree)
                {
                    this.useItemGo.SetActive(false);
                    this.useDiamGo.SetActive(true);
                    this.txtDiam.text = "[03cc04]" + LanguageManager.GetWord("TrumpMarkView_300");
                    this.txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_400"), Singleton<TrumpMarkMode>.Instance.remainTime);
                }
                else if (goodsCountInBag > 0)
                {
                    this.useItemGo.SetActive(true);
                    this.useDiamGo.SetActive(false);
                    this.ic.setGoods(0x186e1, 0, true);
                    this.ic.updateGoodsSprite();
                    this.ic.setItemCount((uint) goodsCountInBag, true, false);
                }
                else
                {
                    this.useItemGo.SetActive(false);
                    this.useDiamGo.SetActive(true);
                    this.txtDiam.text = Singleton<TrumpMarkMode>.Instance.price.ToString();
                    this.txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_500"), Singleton<TrumpMarkMode>.Instance.remainTime);
                }
            }
            else
            {
                SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(callMark);
                this.txtMarkName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(dataById);
                int[] stringToInt = StringUtils.GetStringToInt(dataById.value);
                this.txtAttrs.text = string.Format(LanguageManager.GetWord("TrumpMarkView_600"), string.Format("{0}+{1}", VoUtils.GetRoleAttr(dataById.attr), stringToInt[0]), stringToInt[1], dataById.lvl_limit);
                this.txtRecycleWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_700"), dataById.power);
            }
        }

        /// <summary>
        /// The hole must hold a mark, because its fields are read without a null check; setHole
        /// only shows the up button on filled holes. A mark is full when its level reaches
        /// lvl_limit, which hides the preview and disables the button.
        /// </summary>
        private void showUpAlert()
        {
            PTrumpMark markByHoleIndex = this.getMarkByHoleIndex(this.upHoleIndex);
            this.alertGo.SetActive(true);
            UILabel comp = NGUITools.FindInChild<UILabel>(this.alertGo, "name");
            UILabel label2 = NGUITools.FindInChild<UILabel>(this.alertGo, "attr/attr1");
            UILabel label3 = NGUITools.FindInChild<UILabel>(this.alertGo, "attr/attr2");
            UILabel label4 = NGUITools.FindInChild<UILabel>(this.alertGo, "attr/consume");
            UILabel label5 = NGUITools.FindInChild<UILabel>(this.alertGo, "full");
            GameObject go = NGUITools.FindChild(this.alertGo, "attr");
            Button button = NGUITools.FindInChild<Button>(this.alertGo, "btn_up");
            SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(markByHoleIndex.markId);
            bool isFullLv = markByHoleIndex.lvl >= dataById.lvl_limit;
            go.SetActive(!isFullLv);
            NGUITools.SetActive(label5, isFullLv);
            button.isEnabled = !isFullLv;
            comp.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(dataById);
            int[] stringToInt = StringUtils.GetStringToInt(dataById.value);
            // The chained assignment writes the current-level text to both the full-level label
            // and attr1.
            NGUITools.FindInChild<UILabel>(this.alertGo, "full/attr").text = label2.text = string.Format("Lv.{0}\n", markByHoleIndex.lvl) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(dataById.attr), stringToInt[0] + (stringToInt[1] * (markByHoleIndex.lvl - 1)));
            // The next-level preview uses level + 1 and appends the per-level growth in green.
            label3.text = string.Format("Lv.{0}\n", markByHoleIndex.lvl + 1) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(dataById.attr), stringToInt[0] + (stringToInt[1] * markByHoleIndex.lvl)) + string.Format("[03cc04]{0}[-]", "(+" + stringToInt[1] + ")");
            int upNeedWakan = Singleton<TrumpMarkMode>.Instance.getMarkUpNeedWakan(markByHoleIndex);
            // The cost is shown in green when the current wakan covers it and in red otherwise.
            label4.text = isFullLv ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("TrumpMarkView_1400")) : (string.Format(LanguageManager.GetWord("TrumpMarkView_1500"), upNeedWakan) + "\n" + string.Format(LanguageManager.GetWord("TrumpMarkView_1600"), string.Format((upNeedWakan <= Singleton<TrumpMarkMode>.Instance.wakan) ? "[03cc04]{0}[-]" : "[db0d0d]{0}[-]", Singleton<TrumpMarkMode>.Instance.wakan)));
            // The handler is replaced on every rebuild, capturing that build's cost and full flag.
            // It checks wakan before level, so a full mark the player cannot afford shows the
            // wakan error.
            button.onClick = delegate (GameObject btnGo) {
                if (upNeedWakan > Singleton<TrumpMarkMode>.Instance.wakan)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1700"));
                }
                else if (isFullLv)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1800"));
                }
                else
                {
                    Singleton<TrumpMarkControl>.Instance.UpMark((uint) this.currentTrump.Id, this.upHoleIndex);
                }
            };
        }

        private void updateWakan()
        {
            this.txtWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_1200"), Singleton<TrumpMarkMode>.Instance.wakan);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Also passed to RulesView by the rule button set up in Init.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 100;
            }
        }
    }
}
