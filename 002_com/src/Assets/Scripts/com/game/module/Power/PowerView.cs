/*
 * Shows the powers inlaid in one of seven bloodline tabs: five holes with item icons, the summed
 * attribute bonuses, the total fight value and any active suit bonuses. The view redraws when
 * PowerMode raises its dataUpdated event with one of two list codes: DataUpdated loads the
 * selected bloodline's list from booldPowerDic and redraws tabs, holes and totals. Switching tabs
 * changes selectBloodId and redraws only the holes and totals. Hole clicks open PowerBagView, and
 * the two one-key buttons send bulk requests for the selected bloodline after local count checks.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.vo;
using com.game.module.effect;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Medicine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerView : BaseView<PowerView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy { get { return false; } }

        /// <summary>
        /// Seven bloodline toggles. Each GameObject is named "1" to "7", and that name is parsed
        /// into selectBloodId when the toggle is selected.
        /// </summary>
        private UIToggle[] togList;
        /// <summary>
        /// Five hole objects named "1" to "5". A hole's position in this array matches its index in
        /// dataList.
        /// </summary>
        private UnityEngine.GameObject[] holeList;

        private Button btn_onekey_off;
        private Button btn_onekey_on;

        private UILabel txtTitle;
        private UILabel txtBaseAttr1;
        private UILabel txtBaseAttr2;
        private UILabel txtBaseAttr3;
        private UILabel txtSuit1;
        private UILabel txtSuit2;
        private UnityEngine.GameObject noneSuit;
        /// <summary>
        /// Power list of the selected bloodline, indexed by hole, with null marking an empty hole.
        /// It is cleared when the view closes and refilled on the next data update or tab change.
        /// </summary>
        List<PCustomDataType.PPower> dataList;
        /// <summary>
        /// One-based bloodline id, kept in step with the selected toggle's name and used as the key
        /// into booldPowerDic.
        /// </summary>
        public byte selectBloodId = 1;


        protected override void Init()
        {
            txtTitle = FindInChild<UILabel>("middle/title/name");
            txtBaseAttr1 = FindInChild<UILabel>("middle/baseAttr/1");
            txtBaseAttr2 = FindInChild<UILabel>("middle/baseAttr/2");
            txtBaseAttr3 = FindInChild<UILabel>("middle/baseAttr/3");
            txtSuit1 = FindInChild<UILabel>("middle/suitAttr/suit1");
            txtSuit2 = FindInChild<UILabel>("middle/suitAttr/suit2");
            noneSuit = FindChild("middle/suitAttr/none");
            togList = new UIToggle[7];
            for (int i = 0; i < togList.Length; i++)
            {
                // Tab i takes its name from medicine record i+1 and its unlock level from guide
                // limit record 77+i. So the seven tabs use records 1–7 and 77–83, and
                // updateTogList checks open state with the same 77+i ids.
                togList[i] = FindInChild<UIToggle>("right/xuemaiList/" + (i + 1));
                togList[i].onStateChange = onToggleChange;
                UILabel label0 = NGUITools.FindInChild<UILabel>(togList[i].gameObject, "name1");
                UILabel label1 = NGUITools.FindInChild<UILabel>(togList[i].gameObject, "unOpen/name");
                label0.text = label1.text = BaseDataMgr.instance.GetDataById<SysMedicineVo>((uint)(i + 1)).name;
                label1.color = label0.color = ColorConst.BROWN_COLOR;
                int lvl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(77 + i)).lvl;
                NGUITools.FindInChild<UILabel>(togList[i].gameObject, "unOpen").text = string.Format("[db0d0d]{0}[-]", string.Format(LanguageManager.GetWord("PowerView_100"), lvl));
                // The red dot starts hidden, and updateTogList decides it once data arrives.
                NGUITools.FindChild(togList[i].gameObject, "hhhd").SetActive(false);
            }
            holeList = new UnityEngine.GameObject[5];

            for (int i = 0; i < holeList.Length; i++)
            {
                holeList[i] = FindChild("left/holeList/" + (i + 1));
                // Every hole shares one handler, which tells holes apart by GameObject name.
                holeList[i].GetComponent<UIWidgetContainer>().onClick = onHoleClick;
            }
            btn_onekey_on = FindInChild<Button>("middle/btn_onekey_on");
            btn_onekey_off = FindInChild<Button>("middle/btn_onekey_off");
            btn_onekey_off.onClick = onBtnOneKeyOffClick;
            btn_onekey_on.onClick = onBtnOneKeyOnClick;

            // Selecting the first tab makes bloodline 1 the starting selection, matching the
            // field's default.
            togList[0].value = true;
        }
        protected override void HandleAfterOpenView()
        {
            // Nothing is drawn here. Drawing happens later in DataUpdated, when PowerMode raises
            // one of its list codes.
            Singleton<PowerControl>.Instance.request1(1, false);
            Singleton<PowerControl>.Instance.request1(2, false);
        }
        protected override void HandleBeforeCloseView()
        {

            dataList = null;
        }
        public override void RegisterUpdateHandler()
        {

            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;

        }

        public override void CancelUpdateHandler()
        {

            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;

        }

        public override void DataUpdated(object sender, int code)
        {

            // Only PowerMode events carrying one of the two list codes cause a redraw. Other
            // senders or codes are ignored.
            if (sender == (object)Singleton<PowerMode>.Instance)
            {
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1
                    || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2)
                {
                    // Reloads from the model for whichever tab is selected, so the view shows the
                    // latest list after every matching update.
                    dataList = Singleton<PowerMode>.Instance.booldPowerDic[selectBloodId];
                    updateTogList();
                    showHoleList();
                    showPowerInfo();
                }
            }

        }
        private void updateTogList()
        {
            UILabel label;
            for (int i = 0; i < togList.Length; i++)
            {
                label = NGUITools.FindInChild<UILabel>(togList[i].gameObject, "name1");
                // A locked tab hides its name, shows the unlock text and loses its collider, so it
                // cannot be clicked.
                bool isOpen = OpenLevelLimitManager.CheckOpenState(77 + i, false);
                NGUITools.FindChild(togList[i].gameObject, "unOpen").SetActive(!isOpen);
                NGUITools.SetActive(label, isOpen);

                togList[i].GetComponent<BoxCollider>().enabled = isOpen;
                //红点
                NGUITools.FindChild(togList[i].gameObject, "hhhd").SetActive(isOpen && Singleton<PowerMode>.Instance.bloodCanEmbed((uint)i + 1));
            }
        }

        private void onToggleChange(bool state)
        {
            // Called when a tab is turned off as well as on. A tab being turned off only has its
            // name set back to brown.
            if (!state)
            {
                NGUITools.FindInChild<UILabel>(UIToggle.current.gameObject, "name1").color = ColorConst.BROWN_COLOR;
                return;
            }
            NGUITools.FindInChild<UILabel>(UIToggle.current.gameObject, "name1").color = ColorConst.WHITE_COLOR;
            // The toggle name "1"–"7" becomes the bloodline id. The tab list itself is not redrawn
            // here.
            selectBloodId = byte.Parse(UIToggle.current.name);
            dataList = Singleton<PowerMode>.Instance.booldPowerDic[selectBloodId];
            showHoleList();
            showPowerInfo();
        }

        private void onHoleClick(UnityEngine.GameObject go)
        {
            // Hole name "3" gives index 2. If that slot is empty, the bag opens with slot number
            // 3; otherwise it opens with the inlaid power's data.
            int index = int.Parse(go.name) - 1;
            // dataList is null until the first matching update, so clicks before then open the bag
            // by slot number.
            if (dataList == null || dataList[index] == null)
            {
                Singleton<PowerBagView>.Instance.OpenView(index + 1);
                return;
            }
            PCustomDataType.PPower powerData = dataList[index];

            Singleton<PowerBagView>.Instance.OpenView(powerData);
        }

        private void onBtnOneKeyOffClick(UnityEngine.GameObject go)
        {
            // Collects the ids of every filled hole in the selected bloodline. With none filled,
            // an error message is shown and no request goes out.
            List<uint> powerIdList = new List<uint>();
            List<PCustomDataType.PPower> list = Singleton<PowerMode>.Instance.booldPowerDic[selectBloodId];
            foreach (PCustomDataType.PPower data in list)
            {
                if (data == null)
                    continue;

                powerIdList.Add(data.id);
            }
            if (powerIdList.Count < 1)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PowerView_200"));
                return;
            }
            Singleton<PowerControl>.Instance.request3(Singleton<PowerView>.Instance.selectBloodId, powerIdList);
        }

        private void onBtnCombian(UnityEngine.GameObject go)
        {


        }

        private void onBtnOneKeyOnClick(UnityEngine.GameObject go)
        {
            List<PCustomDataType.PPower> list = Singleton<PowerMode>.Instance.booldPowerDic[selectBloodId];
            // Counts filled holes. At five every hole is taken, so an error is shown instead of
            // sending request5.
            int count = 0;
            foreach (PCustomDataType.PPower data in list)
            {
                if (data == null)
                    continue;
                count++;
            }
            if (count >= 5)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PowerView_300"));
                return;
            }
            Singleton<PowerControl>.Instance.request5(selectBloodId);
        }

        private void showHoleList()
        {
            // Expects dataList to hold at least five entries, one per hole, with null for an empty
            // hole.
            for (int i = 0; i < holeList.Length; i++)
            {
                setOneHoleView(holeList[i], dataList[i], i);

            }
        }

        private void setOneHoleView(UnityEngine.GameObject holeGo, PCustomDataType.PPower data, int index)
        {
            UILabel txtName = NGUITools.FindInChild<UILabel>(holeGo, "name");
            UILabel txtDesc = NGUITools.FindInChild<UILabel>(holeGo, "desc");
            UILabel txtLv = NGUITools.FindInChild<UILabel>(holeGo, "lv");
            // The level label is hidden first and shown again only for a filled hole with a level
            // above zero, so a redrawn hole never keeps an old "+N".
            NGUITools.SetActive(txtLv, false);
            // Adds an ItemContainer to the hole's item child only if it lacks one, then
            // initialises it, so repeated redraws reuse one component.
            ItemContainer item0 = NGUITools.FindChild(holeGo, "item").AddMissingComponent<ItemContainer>().initContainer();

            // The item's own collider is turned off, leaving clicks to the hole's handler set in
            // Init.
            item0.GetComponent<BoxCollider>().enabled = false;
            if (data == null)
            {
                Singleton<ItemManager>.Instance.InitItem(item0, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                item0.FindChild("add").SetActive(true);
                // Hole numbers passed to the model are one-based (index+1). The result picks both
                // the color tag and the text keys for name and description.
                bool canEmbe = Singleton<PowerMode>.Instance.powerHoleCanEmbed(index + 1);
                txtDesc.text = canEmbe ? string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("PowerView_400")) : string.Format("[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_500"));

                // Each of the five indexes has its own name text key, PowerView_600 through
                // PowerView_1000.
                switch (index)
                {
                    case 0:
                        txtName.text = string.Format(canEmbe ? "[03cc04]{0}[-]" : "[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_600"));
                        break;
                    case 1:
                        txtName.text = string.Format(canEmbe ? "[03cc04]{0}[-]" : "[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_700"));
                        break;
                    case 2:
                        txtName.text = string.Format(canEmbe ? "[03cc04]{0}[-]" : "[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_800"));
                        break;
                    case 3:
                        txtName.text = string.Format(canEmbe ? "[03cc04]{0}[-]" : "[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_900"));
                        break;
                    case 4:
                        txtName.text = string.Format(canEmbe ? "[03cc04]{0}[-]" : "[a3a3a3]{0}[-]", LanguageManager.GetWord("PowerView_1000"));
                        break;
                }
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(item0, data.powerId, ItemType.PowerGoods);
                item0.FindChild("add").SetActive(false);
                SysPower sysPower = BaseDataMgr.instance.GetDataById<SysPower>(data.powerId);
                // The name is tinted by the power's quality value through
                // ColorUtils.GetEquipColor, and the label color is then reset to white.
                txtName.text = ColorUtils.GetEquipColor(sysPower.color, sysPower.name);

                txtName.color = ColorConst.WHITE_COLOR;
                txtDesc.text = string.Format(LanguageManager.GetWord("PowerView_1100"), data.fight.ToString());
                // Only levels above zero are shown, as "+" and the level; for example, level 3
                // gives "+3".
                if (data.level > 0)
                {
                    NGUITools.SetActive(txtLv, true);
                    txtLv.text = "+" + data.level;
                }
            }
        }

        /// <summary>
        /// 显示加成属性,套装属性
        /// </summary>
        private void showPowerInfo()
        {
            // Reads the list straight from booldPowerDic for selectBloodId, the same list that
            // dataList holds after a tab change or update.
            List<PCustomDataType.PPower> list = Singleton<PowerMode>.Instance.booldPowerDic[selectBloodId];

            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            Dictionary<int, int> suitDic = new Dictionary<int, int>();
            SysPower sysPower;
            SysPowerSuit sysSuit;
            PCustomDataType.PMedicine data = Singleton<MedicineMode>.Instance.GetMedicineByType(selectBloodId);
            // Bloodline level comes from the medicine of the same type. With no record it counts
            // as level 1.
            int bloodLvl = data == null ? 1 : data.lvl;
            int i, j = 0, index = 0;
            uint allFight = 0;
            // All labels are cleared first because the loops below append to them with +=.
            txtTitle.text = string.Empty;
            txtSuit1.text = string.Empty;
            txtSuit2.text = string.Empty;
            NGUITools.FindInChild<UILabel>(txtSuit1.gameObject, "name").text = string.Empty;
            NGUITools.FindInChild<UILabel>(txtSuit2.gameObject, "name").text = string.Empty;
            txtBaseAttr1.text = string.Empty;
            txtBaseAttr2.text = string.Empty;
            txtBaseAttr3.text = string.Empty;
            foreach (PCustomDataType.PPower powerData in list)
            {
                if (powerData == null)
                    continue;
                // Fight values of all filled holes add up into the title total.
                allFight += powerData.fight;
                sysPower = BaseDataMgr.instance.GetDataById<SysPower>(powerData.powerId);
                // The attr string yields groups of four ints: property id, base value, growth per
                // power level and the bloodline level needed. For example, 5,100,20,3 on a level 2
                // power adds 100+20×2=140 to property 5, but only when bloodLvl is at least 3.
                int[] arr = StringUtils.GetArrayStringToInt(sysPower.attr);
                for (i = 0; i < arr.Length; i += 4)
                {
                    int value = arr[i + 1] + (arr[i + 2] * powerData.level);
                    int needBloodLvl = arr[i + 3];
                    if (bloodLvl < needBloodLvl)
                        continue;
                    // Values for the same property from different powers are summed into one
                    // entry.
                    if (!dic.ContainsKey((PropertyConst)arr[i]))
                    {
                        dic.Add((PropertyConst)arr[i], value);
                    }
                    else
                    {
                        dic[(PropertyConst)arr[i]] += value;
                    }
                }
                //套装
                if (suitDic.ContainsKey(sysPower.suit))
                {
                    // Counts filled holes per suit id, so the suit section knows how many pieces
                    // of each suit are worn.
                    suitDic[sysPower.suit]++;
                }
                else
                {
                    suitDic.Add(sysPower.suit, 1);
                }
            }
            txtTitle.text = string.Format(LanguageManager.GetWord("PowerView_1200"), allFight);
            foreach (PropertyConst prop in dic.Keys)
            {
                // Attributes go round-robin into three columns: the first, fourth and seventh go
                // to column one, the second and fifth to column two, and so on.
                if (index % 3 == 0)
                {
                    txtBaseAttr1.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)prop), dic[prop]) + "\n";
                }
                else if (index % 3 == 1)
                {
                    txtBaseAttr2.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)prop), dic[prop]) + "\n";
                }
                else
                {
                    txtBaseAttr3.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)prop), dic[prop]) + "\n";
                }
                index++;
            }
            // index now counts shown suit slots starting at 1. Slot 1 fills txtSuit1, slot 2 fills
            // txtSuit2, and any later qualifying suit is skipped.
            index = 1;
            bool haveSuit = false;

            string str = string.Empty;
            foreach (int suitId in suitDic.Keys)
            {
                // Suits with a single piece are ignored, as are any suits after the first two that
                // pass this check.
                if (suitDic[suitId] <= 1 || index > 2)
                    continue;
                str = string.Empty;
                int count = suitDic[suitId];
                sysSuit = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)suitId);
                // Each parsed entry pairs a piece-count key with a list of attribute id and value
                // pairs.
                List<StringUtils.SingleKeyAndKeyPairArrayData> dlist = StringUtils.GetGetSingleKeyAndKeyPairArrayList(sysSuit.effect);

                for (i = 0; i < dlist.Count; i++)
                {
                    // Every tier whose piece count is reached is listed. For example, with three
                    // pieces and tiers for 2 and 4, only the 2-piece line is added.
                    if (int.Parse(dlist[i].key) <= count)
                    {
                        haveSuit = true;
                        if (str != string.Empty)
                            str += "\n";
                        str += string.Format(LanguageManager.GetWord("PowerView_1300"), dlist[i].key);
                        for (j = 0; j < dlist[i].kvList.Count; j++)
                        {
                            str += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(dlist[i].kvList[j].Key)), int.Parse(dlist[i].kvList[j].Value));
                            if (j < dlist[i].kvList.Count - 1)
                            {
                                // Attribute pairs within one tier are joined by a full-width
                                // comma, and tiers are separated by line breaks.
                                str += "，";
                            }
                        }
                    }

                }

                UILabel txt = index == 1 ? txtSuit1 : txtSuit2;
                txt.text = str;
                // The suit name appears only when at least one tier was met.
                NGUITools.FindInChild<UILabel>(txt.gameObject, "name").text = string.IsNullOrEmpty(str) ? string.Empty : sysSuit.name;
                index++;
            }

            // Both suit labels and the no-suit placeholder switch together: if no tier of any suit
            // was met, only the placeholder shows.
            NGUITools.SetActive(txtSuit1, haveSuit);
            NGUITools.SetActive(txtSuit2, haveSuit);
            noneSuit.SetActive(!haveSuit);
        }
        /// <summary>
        /// Returns the first hole that has a UIWidgetContainer, or null if none does. Since Init
        /// set a click handler on every hole's container, this is the first hole.
        /// </summary>
        public UIWidgetContainer GetGuideHole()
        {
            UIWidgetContainer item0 = null;
            for (int i = 0; i < holeList.Length; i++)
            {
                item0 = holeList[i].GetComponent<UIWidgetContainer>();
                if (item0 != null)
                    break;
            }
            return item0;
        }
        /// <summary>
        /// Returns the first bloodline toggle that carries a Button component, or null when none
        /// does.
        /// </summary>
        public Button GetGuideXuemai()
        {
            Button item0 = null;
            for (int i = 0; i < togList.Length; i++)
            {
                item0 = togList[i].gameObject.GetComponent<Button>();
                if (item0 != null)
                    break;
            }
            return item0;
        }
    }
}
