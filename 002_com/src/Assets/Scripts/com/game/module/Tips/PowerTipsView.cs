/*
 * Shows a tooltip for a power item and picks one of three sub-panels by the item's type: a full
 * power panel, a debris panel or an experience-item panel. An openViewByPPower overload stores the
 * player's power record and its table row, works out whether it is embedded, then calls OpenView.
 * HandleAfterOpenView sets which buttons are shown and how tall the backdrop is from tipsType,
 * then fills the chosen panel. In non-Simple mode the view listens to PowerMode updates, and after
 * each relevant update it closes itself or redraws. The action buttons send requests through
 * PowerControl or open PowerUpView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.Power;
using com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Medicine;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.Tips
{
    class PowerTipsView : BaseView<PowerTipsView>
    {
        private GameObject powerViewGo;
        private GameObject powerDebrisViewGo;
        private GameObject powerExpItemViewGo;

        private ItemContainer ic;
        private UILabel txtName;
        private UILabel txtDesc;
        private Button btnUp;
        private Button btnEmbed;
        private Button btnCombine;
        private Button closeBtn;

        private UILabel txtBaseAttr;
        private UILabel txtSuitDesc;
        private UILabel txtSuitName;
        private UILabel txtExp;
        private UISlider expSlider;
        private ItemContainer[] ic_suit;

        private UISprite diban;

        /// <summary>
        /// The player's copy of the power: instance id, level, exp and count. It is paired with
        /// sysPower, the static table row found from pPower.powerId.
        /// </summary>
        private PCustomDataType.PPower pPower;
        private SysPower sysPower;

        /// <summary>
        /// Optional hook run at the start of every HandleAfterOpenView, including redraws triggered
        /// by DataUpdated.
        /// </summary>
        public System.Action handleAfterOpen;

        private PowerTipsType tipsType = PowerTipsType.Simple;

        /// <summary>
        /// Whether the power sits in a blood slot. It is worked out only in openViewByPPower, so a
        /// redraw from DataUpdated keeps the value from open time.
        /// </summary>
        private bool isEmbed;


        public override string url
        {
            get
            {
                return "UI/Tips/PowerTips/PowerTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            diban = FindInChild<UISprite>("diban");

            powerViewGo = FindChild("power_item");
            powerDebrisViewGo = FindChild("power_debris");
            powerExpItemViewGo = FindChild("power_expitem");

            this.txtName = NGUITools.FindInChild<UILabel>(gameObject, "top/name");
            this.txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "top/desc");

            this.txtBaseAttr = NGUITools.FindInChild<UILabel>(powerViewGo, "attr/baseAttr/txt");
            this.txtSuitDesc = NGUITools.FindInChild<UILabel>(powerViewGo, "attr/suitAttr");
            this.txtSuitName = NGUITools.FindInChild<UILabel>(powerViewGo, "attr/suit/title");
            this.expSlider = NGUITools.FindInChild<UISlider>(powerViewGo, "exp");
            this.txtExp = NGUITools.FindInChild<UILabel>(powerViewGo, "exp/txt");

            // initContainer returns the container, which lets the lookup, the add and the init fit
            // in one expression.
            this.ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "top/item")).initContainer();

            this.btnUp = NGUITools.FindInChild<Button>(powerViewGo, "btn_up");
            this.btnEmbed = NGUITools.FindInChild<Button>(powerViewGo, "btn_embed");
            this.btnCombine = NGUITools.FindInChild<Button>(powerDebrisViewGo, "btn_combine");

            // Five suit slots, found under child names "1" to "5"; setPowerInfo fills them from
            // the first five ids of the suit group.
            this.ic_suit = new ItemContainer[5];
            for (var i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i] = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(powerViewGo, "attr/suit/" + (i + 1))).initContainer();
            }
            closeBtn = this.FindInChild<Button>("btn_close");
            // These handlers are assigned with = rather than +=, so any handler already on the
            // buttons is replaced.
            this.closeBtn.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            this.btnUp.onClick = onBtnUpClick;
            this.btnEmbed.onClick = onBtnEmbed;
        
        }

        public void openViewByPPower(PCustomDataType.PPower power, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0, PowerTipsType type = PowerTipsType.Simple)
        {
            tipsType = type;
            popupRule = rule;
            pPower = power;
          
            sysPower = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);

            // A power counts as embedded when PowerMode finds a blood entry with this instance id.
            isEmbed = Singleton<PowerMode>.Instance.GetBloodPowerById(pPower.id) != null;

            SetClickWorldPos(clickX, clickY);

            OpenView();
    
        }

        /// <summary>
        /// Looks up the bag power by table id. If there is none, it builds a bare record holding
        /// only powerId, so level, exp and instance id stay at their defaults and the panels show
        /// base values.
        /// </summary>
        public void openViewByPPower(uint goodsID, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0, PowerTipsType type = PowerTipsType.Simple)
        {
            PCustomDataType.PPower power = Singleton<PowerMode>.Instance.GetBagPowerByPowerId(goodsID);
            if (power == null)
            {
                power = new PCustomDataType.PPower();
                power.powerId = goodsID;
            }
            openViewByPPower(power, rule, clickX, clickY, type);
        }

        protected override void HandleAfterOpenView()
        {

            if (handleAfterOpen != null)
            {
                handleAfterOpen();
            }
            // Simple mode hides all action buttons, including close, and uses the shorter 500-high
            // backdrop; the other modes show them and use 548.
            if (tipsType == PowerTipsType.Simple)
            {
                btnUp.SetActive(false);
                btnEmbed.SetActive(false);
                btnCombine.SetActive(false);
                closeBtn.SetActive(false);

                diban.height = 500;
            }
            else
            {
                btnUp.SetActive(true);
                btnEmbed.SetActive(true);
                btnCombine.SetActive(true);
                closeBtn.SetActive(true);

                diban.height = 548;
            }

            // The table type picks the panel: up to 5 is a full power, 6 to 15 is debris, and
            // anything higher is an experience item. For example, type 12 shows the debris panel.
            if (sysPower.type <= 5)
            {
                powerViewGo.SetActive(true);
                powerDebrisViewGo.SetActive(false);
                powerExpItemViewGo.SetActive(false);
                setPowerInfo();
            }
            else if (sysPower.type <= 15)
            {
                powerViewGo.SetActive(false);
                powerDebrisViewGo.SetActive(true);
                powerExpItemViewGo.SetActive(false);
                setPowerDebrisInfo();
            }
            else
            {
                powerViewGo.SetActive(false);
                powerDebrisViewGo.SetActive(false);
                powerExpItemViewGo.SetActive(true);
                setPowerExpItemInfo();
            }
        
        }

        public override void RegisterUpdateHandler()
        {
            // Only interactive tips follow data changes. CancelUpdateHandler removes the handler
            // without a check, which is harmless for a C# event it never joined.
            if (tipsType != PowerTipsType.Simple)
            {
                Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerMode>.Instance)
            {
                // Only the two PowerMode update codes named here trigger a refresh. Other codes
                // and other senders are ignored.
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2 || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1)
                {
                    // An update can arrive after the view is closed or its object is gone, and
                    // then nothing must be touched.
                    if (!IsOpened || gameObject == null)
                    {
                        return;
                    }
                    // If the power is now in neither the bag nor a blood slot, the tip closes.
                    // Otherwise the whole view is redrawn with the updated data.
                    if (Singleton<PowerMode>.Instance.GetBagPowerById(pPower.id) == null && Singleton<PowerMode>.Instance.GetBloodPowerById(pPower.id) == null)
                    {
                        CloseView();
                    }
                    else
                    {
                        HandleAfterOpenView();
                    }

                }
            }
        }

        private void setPublicPart()
        {
            txtName.text = ColorUtils.GetEquipColor(sysPower.color, sysPower.name);
            ic.setTipsActive(false);

            ic.setGoods(pPower.powerId, 0, true);
            ic.updateGoodsSprite();
        }

        private void setPowerInfo()
        {
            setPublicPart();

            // The embed button's text is chosen from two language keys by isEmbed, matching the
            // request that onBtnEmbed will send.
            btnEmbed.label.text = isEmbed ? LanguageManager.GetWord("PowerTipsView_100") : LanguageManager.GetWord("PowerTipsView_200");

            PCustomDataType.PMedicine medicineVo = Singleton<MedicineMode>.Instance.GetMedicineByType(Singleton<PowerView>.Instance.selectBloodId);
            // With no medicine record for the selected blood, medicine level 1 is used, so only
            // attributes that need level 1 or less can show as active.
            int medicineLv = medicineVo == null ? 1 : medicineVo.lvl;

            txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_300"), sysPower.quality, pPower.level);

            int lvNeedExp = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(pPower.level, pPower.powerId);
            // Fill fraction is current exp over the exp needed for the next level. For example, 30
            // of 120 gives a slider at 0.25 and the text "30/120".
            expSlider.value = ((float)pPower.exp) * 1f / lvNeedExp;
            txtExp.text = string.Format("{0}/{1}", pPower.exp, lvNeedExp);
            int[] baseAttrs = StringUtils.GetArrayStringToInt(sysPower.attr);
            string attrStr = string.Empty;

            // The attr string is read in groups of four: attribute id, base value, growth per
            // level, and the medicine level that activates it. For example, [1,100,10,3] at power
            // level 5 gives 100+10*5 = 150, which needs level 3.
            for (var i = 0; i < baseAttrs.Length; i += 4)
            {
                int attrValue = baseAttrs[i + 1] + baseAttrs[i + 2] * pPower.level;
                int needLv = baseAttrs[i + 3];

                // An attribute shows in green only when the power is embedded and the medicine
                // level reaches the requirement; otherwise it is grey with the requirement text.
                if (isEmbed == true && medicineLv >= needLv)
                {
                    attrStr += string.Format("[03cc04]{0}[-]", string.Format("{0}：{1}", VoUtils.GetRoleAttr(baseAttrs[i]), attrValue));
                }
                else
                {
                    attrStr += string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("PowerTipsView_400"), VoUtils.GetRoleAttr(baseAttrs[i]), attrValue, needLv));
                }

                attrStr += "\n";
            }

            txtBaseAttr.text = attrStr;


            SysPowerSuit suit = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)sysPower.suit);
            txtSuitName.text = string.Format(LanguageManager.GetWord("PowerTipsView_500"), suit.name);
            int[] ids = StringUtils.GetStringToInt(suit.group);
            List<uint> everyEmbedList = new List<uint>();
            if (isEmbed)
            {
                everyEmbedList = Singleton<PowerMode>.Instance.GetBloodEmbedIdList(Singleton<PowerView>.Instance.selectBloodId);
            }
            // Each suit member's icon is grey unless that id is in the blood's embedded list. When
            // the power is not embedded the list is empty, so all five are grey.
            for (var i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i].setTipsActive(false);
                ic_suit[i].setGoods((uint)ids[i], 0, true);
                ic_suit[i].updateGoodsSprite();
                if (!everyEmbedList.Contains((uint)ids[i]))
                {
                    ic_suit[i].spriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
                    ic_suit[i].spriteEffectBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
                    everyEmbedList.Remove((uint)ids[i]);
                }
            }
            txtSuitDesc.text = string.Empty;
            // achieveCount is the number of suit pieces reached in the selected blood, or 0 when
            // this power is not embedded.
            int achieveCount = isEmbed ? Singleton<PowerMode>.Instance.CalcSuitAchieveCount((uint)suit.id, Singleton<PowerView>.Instance.selectBloodId) : 0;
            // Each effect entry has a key, the piece count that unlocks it, and a list of
            // attribute id and value pairs. The pairs are joined with a full-width comma, and
            // entries are separated by newlines.
            List<StringUtils.SingleKeyAndKeyPairArrayData> dataList = StringUtils.GetGetSingleKeyAndKeyPairArrayList(suit.effect);
            for (var i = 0; i < dataList.Count; i++)
            {
                attrStr = string.Empty;
                attrStr += string.Format(LanguageManager.GetWord("PowerTipsView_600"), dataList[i].key);
                for (int j = 0; j < dataList[i].kvList.Count; j++)
                {
                    attrStr += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(dataList[i].kvList[j].Key)), int.Parse(dataList[i].kvList[j].Value));
                    if (j < dataList[i].kvList.Count - 1)
                    {
                        attrStr += "，";
                    }
                }
                if (i < dataList.Count - 1)
                {
                    attrStr += "\n";
                }
                // An entry turns green when its key is at most achieveCount. For example, key 3
                // with 4 pieces reached is green, and key 5 stays grey.
                if (isEmbed && int.Parse(dataList[i].key) <= achieveCount)
                {
                    attrStr = string.Format("[03cc04]{0}[-]", attrStr);
                }
                else
                {
                    attrStr = string.Format("[a3a3a3]{0}[-]", attrStr);
                }
                txtSuitDesc.text += attrStr;
            }
        
        }
        
        private void setPowerDebrisInfo()
        {
            setPublicPart();
            txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_700"), sysPower.quality);

            UILabel desc = NGUITools.FindInChild<UILabel>(powerDebrisViewGo, "desc");
            UILabel targetName = NGUITools.FindInChild<UILabel>(powerDebrisViewGo, "targetName");
            UILabel targetAttr = NGUITools.FindInChild<UILabel>(powerDebrisViewGo, "targetAttr");

            uint targetId = 0;
            uint ownCount = 0;
            uint needCount = 0;

            // The click handler is replaced on each debris redraw. It captures the locals below by
            // reference, so it sees the targetId, ownCount and needCount set later in this method.
            this.btnCombine.onClick = delegate(GameObject go)
            {
                // The combine count is ownCount/needCount in whole numbers; owning 7 with 3 needed
                // requests 2 combines. Zero needed, too few owned, or no target shows a message
                // instead.
                if (needCount > 0 && ownCount/needCount > 0 && targetId != 0)
                {
                    Singleton<PowerControl>.Instance.request7(targetId, (ushort)(ownCount / needCount), 1);
                }
                else
                {              
                    MessageManager.Show(LanguageManager.GetWord("PowerTipsView_800"), MessageManager.ShowType.NORMAL);
                }

            };

            // Maps this debris id to the power it combines into; the target's formula holds the
            // required count at index 1.
            Dictionary<uint, uint> relationDic = BaseDataMgr.instance.getCompositeRelations_power();
            if (relationDic.ContainsKey((uint)sysPower.id))
            {
                targetId = relationDic[(uint)sysPower.id];
                SysPower targetVo = BaseDataMgr.instance.GetDataById<SysPower>(targetId);
                needCount = (uint)StringUtils.GetArrayStringToInt(targetVo.formula)[1];
                // The owned count comes from the bag entry for the debris's own table id, or is 0
                // when there is none.
                PCustomDataType.PPower targetPower = Singleton<PowerMode>.Instance.GetBagPowerByPowerId((uint)sysPower.id);
                ownCount = targetPower == null ? 0 : targetPower.count;


                // The required count is green when the player owns enough and red when not.
                desc.text = string.Format(LanguageManager.GetWord("PowerTipsView_900"), string.Format(ownCount >= needCount ? "[03cc04]{0}[-]" : "[db0d0d]{0}[-]", needCount));
                targetName.text = ColorUtils.GetEquipColor(targetVo.color, targetVo.name);
                int[] baseAttrs = StringUtils.GetArrayStringToInt(targetVo.attr);
                string attrStr = string.Empty;

                for (var i = 0; i < baseAttrs.Length; i += 4)
                {
                    // The target's attributes are worked out with the debris record's level and
                    // are always drawn grey, because the target is not owned yet.
                    int attrValue = baseAttrs[i + 1] + baseAttrs[i + 2] * pPower.level;
                    int needLv = baseAttrs[i + 3];

                    attrStr += string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("PowerTipsView_1000"), VoUtils.GetRoleAttr(baseAttrs[i]), attrValue, needLv));

                    attrStr += "\n";
                }

                targetAttr.text = attrStr;
            }
            else
            {
                desc.text = string.Empty;
                targetAttr.text = string.Empty;
                targetName.text = string.Empty;
            }
        
        }

        private void setPowerExpItemInfo()
        {
            setPublicPart();
            txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_1100"), sysPower.quality);

            UILabel desc = NGUITools.FindInChild<UILabel>(powerExpItemViewGo, "desc");
            // Shows the item's self_exp value in green inside the localized description.
            desc.text = string.Format(LanguageManager.GetWord("PowerTipsView_1200"), string.Format("[03cc04]{0}[-]", sysPower.self_exp));
        
        }

        private void onBtnUpClick(GameObject go)
        {
            // Hands the same power record to the upgrade view.
            Singleton<PowerUpView>.Instance.OpenView(pPower);
        }

        private void onBtnEmbed(GameObject go)
        {
            // An embedded power goes through request3 with a one-element id list; one that is not
            // embedded goes through request4. Both use the blood currently selected in PowerView.
            if (isEmbed)
            {
                Singleton<PowerControl>.Instance.request3(Singleton<PowerView>.Instance.selectBloodId, new List<uint>() { pPower.id });
            }
            else
            {
                Singleton<PowerControl>.Instance.request4(Singleton<PowerView>.Instance.selectBloodId, pPower.id);
            }
        }

        public override float GetPanelWidth()
        {
            return diban.width;
        }

        public override float GetPanelHeight()
        {
            return diban.height;
        }
    }
}
