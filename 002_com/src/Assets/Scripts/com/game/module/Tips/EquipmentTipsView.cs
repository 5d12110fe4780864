/*
 * Shows a popup tip for an equipment item, built either from a table ID alone or from an owned
 * goods instance that also carries strengthen, refine, polish, wing and rune data. Callers may set
 * the power text and achemyShow, then call an openViewByGoodsId overload, which stores the goods
 * and opens the view. HandleAfterOpenView fills the main panel through showEuqipTips and, when the
 * instance holds gems, shows a side rune panel filled by showRuneTips. The stat layout branches on
 * the table's type: 5, 4 and 2/3 each have their own branch, and every other type uses the
 * refine-bonus layout. Update docks the rune panel to the main panel each frame, and
 * HandleBeforeCloseView resets the per-open state.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Alchemy.Polish;

namespace Assets.Scripts.com.game.module.Tips
{
    class EquipmentTipsView : BaseView<EquipmentTipsView>
    {
        #region UI基础属性 装备信息
        private UIPanel panel;

        private UILabel lblEquipmentName;   //装备名称
        private UILabel lblEquipmentLevel;  //装备等级
        private UILabel lblCarrer;          //职业
        private UILabel lblQuality;         //品质
        private UILabel lblPower;           //战力

        private UILabel lblBaseProperties;  //基础属性
        private UILabel lblBaseProperties2;  //基础属性
        private UILabel lblPolishPropertiesTitle;
        private UILabel lblPolishProperties;//洗练属性

        private UILabel labelSpecialProperty;//武器特有技能描述
        private UILabel labelLightWeaponDesc; //洗练属性描述

        private Button btnClose;
        private Button btnAchemy;           //炼化按钮
        private ItemContainer equipIcon;    //装备图标

        /// <summary>
        /// Power text from setPowerText, put into lblPower before the type branches. Every branch
        /// after a non-null vo overwrites lblPower, so this text stays on screen only when no table
        /// row is found.
        /// </summary>
        private String _cachedPowerString;
        #endregion

        /// <summary>
        /// Table ID used for the icon, the table lookup when no instance is given, and the rune
        /// panel's equipment lookup.
        /// </summary>
        private uint currentGoodsId;
        /// <summary>
        /// Owned goods instance, or null when the tip was opened by ID alone. Every instance read
        /// goes through equip[0], so an instance must carry at least one equip entry. Cleared on
        /// close, so the ID-only overload sees null on the next open.
        /// </summary>
        private PCustomDataType.PGoods currentPGoodsInfo;
        /// <summary>
        /// Callers can set this to false before opening to hide the alchemy button for one showing.
        /// HandleBeforeCloseView sets it back to true.
        /// </summary>
        public bool achemyShow = true;  //展示炼化按钮
        /// <summary>
        /// Parent of the star sprites, whose children are named "0", "1", ... by index. Shown only
        /// for type 4 items that have an instance.
        /// </summary>
        private GameObject starsGo;

        #region URL base相关
        public override string url
        {
            get { return "UI/Tips/EquipmentTips/EquipmentTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        #endregion

        #region oldview
        GameObject equipTips;
        GameObject runeTips;
        /// <summary>
        /// Five rune slot roots, looked up as Grid/1 to Grid/5. showRuneTips indexes them by rune
        /// hole index, so that index must be in 0..4.
        /// </summary>
        GameObject[] runeItemObjs;
        UISprite equipTipsbg;
        UISprite runeTipsBg;
        #endregion

        #region Base
        public override bool IsAdaptive
        {
            get { return false; }
        }

        /// <summary>
        /// Caches widgets by fixed child paths under equipTips and runetips, so renaming a node in
        /// the prefab breaks the lookup here. It also wires both close handlers and the alchemy
        /// button.
        /// </summary>
        protected override void Init()
        {
            panel = gameObject.GetComponent<UIPanel>();
            equipTipsbg = FindInChild<UISprite>("equipTips/background");
            runeTipsBg = FindInChild<UISprite>("runetips/background");
            equipTips = FindChild("equipTips");
            runeTips = FindChild("runetips");
            runeItemObjs = new GameObject[5];
            for (int i = 0; i < runeItemObjs.Length; i++)
            {
                runeItemObjs[i] = FindChild("runetips/content/Grid/" + (i + 1));
            }

            starsGo = FindChild("equipTips/content/stars");

            lblEquipmentName = FindInChild<UILabel>("equipTips/content/lblEquipmentName");
            lblEquipmentName.color = Color.white;
            lblEquipmentLevel = FindInChild<UILabel>("equipTips/content/label_equipment_level");
            lblCarrer = FindInChild<UILabel>("equipTips/content/label_carrer_value");
            lblQuality = FindInChild<UILabel>("equipTips/content/label_quality_value");
            lblPower = FindInChild<UILabel>("equipTips/content/label_power_value");

            lblBaseProperties = FindInChild<UILabel>("equipTips/content/lbl_base_property");
            lblBaseProperties2 = FindInChild<UILabel>("equipTips/content/lbl_base_property2");
            lblPolishProperties = FindInChild<UILabel>("equipTips/content/lbl_polish_property");
            lblPolishPropertiesTitle = FindInChild<UILabel>("equipTips/content/lbl_polish_property/lbl_title");

            btnClose = FindInChild<Button>("equipTips/content/btn_close");
            labelSpecialProperty = FindInChild<UILabel>("equipTips/content/special/label_lightweapon_desc/label_special_property");
            labelLightWeaponDesc = FindInChild<UILabel>("equipTips/content/special/label_lightweapon_desc");
            

            GameObject equipIconGo = FindChild("equipTips/content/item1");
            equipIcon = NGUITools.AddMissingComponent<ItemContainer>(equipIconGo);

            btnClose.onClick += CloseView;
            // Clicking the tip's own background also closes it, so any tap on the panel dismisses
            // it.
            FindInChild<UIWidgetContainer>("equipTips/content/background").onClick += CloseView;

            btnAchemy = FindInChild<Button>("equipTips/content/btn_alchemy");
            // The alchemy button opens guide ID 2 and closes the role view before closing this
            // tip.
            btnAchemy.onClick += delegate(GameObject obj)
            {
                UIGuideConst.openByUIGuideID(2, null);
                Singleton<RoleView>.Instance.CloseView();       //关闭角色信息
                CloseView();
            };

            // The icon is initialised once here and its own tip is turned off, so tapping it does
            // not open a nested tip.
            equipIcon.initContainer();
            equipIcon.setTipsActive(false);

        }

        /// <summary>
        /// Resets the per-open state so the next open does not show the previous instance or a
        /// hidden alchemy button.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            achemyShow = true;
            currentPGoodsInfo = null;
        }

        /// <summary>
        /// Fills the content while the panel is almost transparent. The panel is shown after a
        /// short delay, so the user does not see it while the content is being set and laid out.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            panel.alpha = 0.01f;
            // The close button is shown only for the manual popup rule. The background click
            // closes the tip in every case.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);

            showEuqipTips();
            // The rune panel appears only for an owned instance with at least one gem. The main
            // panel is then shifted left by half the rune background width minus 20. For example,
            // a width of 300 gives x = -(150 - 20) = -130, which leaves room for the rune panel on
            // the right.
            if (currentPGoodsInfo != null && currentPGoodsInfo.equip[0].gemList.Count > 0)
            {

                Vector3 runetransPos = Vector3.zero;
                runetransPos.x -= runeTipsBg.width / 2 - 20;
                equipTips.transform.localPosition = runetransPos;
                runeTips.SetActive(true);
                showRuneTips();
            }
            else
            {
                runeTips.SetActive(false);
                equipTips.transform.localPosition = Vector3.zero;
            }
            // After 0.1 s the panel is made fully visible. The root is switched off and on so its
            // components run their disable and enable handlers again with the new content. The
            // null checks cover a view destroyed during the delay.
            vp_Timer.In(0.1f, delegate()
            {
                if (panel != null)
                {
                    panel.alpha = 1;
                }
                if (gameObject != null)
                {
                    gameObject.SetActive(false);
                    gameObject.SetActive(true);
                }
            });
        }
        /// <summary>
        /// Builds the main panel. It first sets the name, level, job and quality, using the table
        /// row when there is no instance and the instance's colour when there is one. It then
        /// branches on vo.type for the special skill, stars, polish attributes, stat lines and
        /// power, and finally decides whether the alchemy button shows.
        /// </summary>
        private void showEuqipTips()
        {
            SysEquipVo vo = null;
            equipIcon.setGoods(currentGoodsId);
            equipIcon.updateGoodsSprite();
            // ID-only path: the level is fixed at Lv.1 and the quality comes from the table
            // colour. The colour arrays are indexed by colour - 1, so colour 1 maps to index 0,
            // and the colour must be at least 1.
            if (currentPGoodsInfo == null)
            {
                vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentGoodsId);
                if (vo != null)
                {
                    lblEquipmentLevel.text = "Lv.1";
                    lblEquipmentName.text = string.Format(GoodsConst.QUALITY_COLOR_FORMAT[(vo.color - 1)], vo.name);
                    lblCarrer.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)vo.job);
                    // currentPGoodsInfo is null inside this branch, so the second argument is
                    // always 0.
                    equipIcon.setGoods(currentGoodsId, currentPGoodsInfo != null ? currentPGoodsInfo.id : 0);
                    equipIcon.updateGoodsSprite();
                    lblQuality.text = LanguageManager.GetWord("EquipmentTipsView_100") + GoodsConst.EQUIP_QUALITY_NAME[(vo.color - 1)];
                    lblQuality.color = GoodsConst.QUALITY_COLOR_STYLE[(vo.color - 1)];
                }
                else
                {
                    // With no table row, the tip shows only a default quality from index 0 under a
                    // different language key. The method then returns early, after the power text
                    // is set.
                    lblQuality.text = LanguageManager.GetWord("EquipmentTipsView_200") + GoodsConst.EQUIP_QUALITY_NAME[0];
                    lblQuality.color = GoodsConst.QUALITY_COLOR_STYLE[0];
                }
            }
            else
            {
                // Instance path: the table row for the instance's goodsId must exist, because
                // vo.lvl is read at once.
                vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPGoodsInfo.goodsId);
                // vo.lvl is parsed into integers and the first one is shown as the level. An empty
                // result falls back to Lv.1.
                int[] tempLvls = StringUtils.GetStringToInt(vo.lvl);
                if (tempLvls.Length > 0)
                {
                    lblEquipmentLevel.text = "Lv." + tempLvls[0];
                }
                else
                {
                    lblEquipmentLevel.text = "Lv.1";
                }
                // The quality is taken from the instance colour, not the table colour, because an
                // owned piece can differ from its table default.
                uint currentEquipColor = currentPGoodsInfo.equip[0].color;
                // The strengthen suffix is added only when the table allows strengthening
                // (max_stren > 0). For example, stren 5 appends " +5" inside the colour tag.
                lblEquipmentName.text = string.Format(GoodsConst.QUALITY_COLOR_FORMAT[(currentEquipColor - 1)], vo.name) + (vo.max_stren > 0 ? string.Format("[FED600]{0}[-]", " +" + currentPGoodsInfo.equip[0].stren) : string.Empty);
                lblCarrer.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)vo.job);
                lblQuality.text = LanguageManager.GetWord("EquipmentTipsView_300") + GoodsConst.EQUIP_QUALITY_NAME[currentEquipColor - 1];
                lblQuality.color = GoodsConst.QUALITY_COLOR_STYLE[currentEquipColor - 1];
                // The border sprite is replaced with one from the "common" atlas that matches the
                // instance colour, because the icon was set up from the table ID alone.
                equipIcon.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
                equipIcon.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor((int)currentEquipColor);
            }
            lblPower.text = _cachedPowerString;
            if (vo == null)
            {
                return;
            }
            // The special-skill labels are cleared first so an earlier item's skill text does not
            // stay on screen. Only types 2 and 3 refill them, and type 5 below puts vo.desc into
            // labelSpecialProperty.
            labelSpecialProperty.text = string.Empty;
            labelLightWeaponDesc.text = string.Empty;
            // Types 2 and 3 look up an attached skill by the table ID. If none is found, both
            // labels stay empty.
            if (vo.type == 2 || vo.type == 3)
            {
                SysSkillBaseVo skillBase = GoodsConst.GetFashionOrGodWeaponSkill((uint)vo.id);
                if (skillBase != null)
                {
                    labelSpecialProperty.text = LanguageManager.GetWord("EquipmentTipsView_400");
                    labelLightWeaponDesc.text = skillBase.desc;
                }
            }

            if (vo.type == 4)  //披风显示星级
            {
                if (currentPGoodsInfo == null)
                {
                    starsGo.SetActive(false);
                }
                else
                {
                    starsGo.SetActive(true);
                    // Fills stars up to the instance's refine value. For example, refine 3 with 5
                    // children gives children 0–2 "star02" and children 3–4 "star01".
                    for (int i = 0; i < starsGo.transform.childCount; ++i)
                    {
                        NGUITools.FindInChild<UISprite>(starsGo, i.ToString()).spriteName = (i < currentPGoodsInfo.equip[0].refine) ? "star02" : "star01";
                    }
                }

            }
            else
            {
                starsGo.SetActive(false);
            }
            //把洗练属性作为一个独立的区域
            lblPolishPropertiesTitle.text = string.Empty;//洗练属性时候标题
            lblPolishProperties.text = string.Empty;//存放洗练属性
            // Polish attributes are listed only for type 1 instances that have attrs. Each entry
            // is a SysRefineryVo ID, and that row must exist, because sysVo is dereferenced
            // without a check.
            if (currentPGoodsInfo != null && currentPGoodsInfo.equip[0].attrs.Count > 0 && vo.type == 1)
            {
                lblPolishPropertiesTitle.text = LanguageManager.GetWord("EquipmentTipsView_500");
                SysRefineryVo sysVo;
                uint pId = 0;
                for (int i = 0; i < currentPGoodsInfo.equip[0].attrs.Count; i++)
                {
                    pId = currentPGoodsInfo.equip[0].attrs[i];
                    sysVo = BaseDataMgr.instance.GetDataById<SysRefineryVo>(pId);
                   
                    // The language format receives the property name, value and star. The line is
                    // wrapped in a colour format chosen by star.
                    lblPolishProperties.text += string.Format(UIUtils.polishAttrColorFormat(sysVo.star), string.Format(LanguageManager.GetWord("EquipmentTipsView_600"), PlayerConst.getPropertyNameById((PropertyConst)sysVo.attr), sysVo.value, sysVo.star));
                    // Entries are joined by newlines with no trailing newline, so three attrs give
                    // exactly three lines.
                    if (i < currentPGoodsInfo.equip[0].attrs.Count-1)
                    {
                        lblPolishProperties.text += "\n";
                    }
                }
            }

            // Cleared for every type. Only the type 4 branch writes a second column into it.
            lblBaseProperties2.text = string.Empty;//披风左右显示属性
            // Type 5 shows the description in the special label and clears the job. Power comes
            // from the instance's fightPoint, or from getEquipPower on the table row when there is
            // no instance.
            if (vo.type == 5)
            {
                lblCarrer.text = null;
                labelSpecialProperty.text = vo.desc;
                labelSpecialProperty.color = Color.white;
                PCustomDataType.PEquip pEquip = null;
                if (currentPGoodsInfo != null)
                    pEquip = currentPGoodsInfo.equip[0];

                if (pEquip != null)
                    lblPower.text = pEquip.fightPoint.ToString();
                else
                    lblPower.text = GoodsConst.getEquipPower(vo, null).ToString();

                #region 特殊道具读表显示
                // Each stat field is a string parsed into integers. Only its first number is used,
                // and 0 is used when it is empty.
                int[] _att = StringUtils.GetStringToInt(vo.att);//攻击    
                int[] _def = StringUtils.GetStringToInt(vo.def);//防御    
                int[] _hp = StringUtils.GetStringToInt(vo.hp);  //hp      
                int[] _hit = StringUtils.GetStringToInt(vo.hit);//命中        
                int[] _dodge = StringUtils.GetStringToInt(vo.dodge);//闪避    
                int[] _flex = StringUtils.GetStringToInt(vo.flex);//韧性   
                int[] _crit = StringUtils.GetStringToInt(vo.crit);//暴击    
                int[] _att_gold = StringUtils.GetStringToInt(vo.att_gold);//金攻    
                int[] _att_wood = StringUtils.GetStringToInt(vo.att_wood);//木攻  
                int[] _att_water = StringUtils.GetStringToInt(vo.att_water);//水攻  
                int[] _att_fire = StringUtils.GetStringToInt(vo.att_fire);//火攻    
                int[] _att_earth = StringUtils.GetStringToInt(vo.att_earth);//土攻    
                int[] _def_gold = StringUtils.GetStringToInt(vo.def_gold);//金防    
                int[] _def_wood = StringUtils.GetStringToInt(vo.def_wood);//木防    
                int[] _def_water = StringUtils.GetStringToInt(vo.def_water);//水防    
                int[] _def_fire = StringUtils.GetStringToInt(vo.def_fire);//火防    
                int[] _def_earth = StringUtils.GetStringToInt(vo.def_earth);//土防    
                int[] _hurt_re = StringUtils.GetStringToInt(vo.hurt_re);//免伤

                // Convert.ToUInt32 throws OverflowException if a parsed first value is negative.
                uint att = Convert.ToUInt32(_att.Length > 0 ? _att[0] : 0);
                uint def = Convert.ToUInt32(_def.Length > 0 ? _def[0] : 0);
                uint hp = Convert.ToUInt32(_hp.Length > 0 ? _hp[0] : 0);
                uint hit = Convert.ToUInt32(_hit.Length > 0 ? _hit[0] : 0);
                uint dodge = Convert.ToUInt32(_dodge.Length > 0 ? _dodge[0] : 0);
                uint flex = Convert.ToUInt32(_flex.Length > 0 ? _flex[0] : 0);
                uint crit = Convert.ToUInt32(_crit.Length > 0 ? _crit[0] : 0);
                uint att_gold = Convert.ToUInt32(_att_gold.Length > 0 ? _att_gold[0] : 0);
                uint att_wood = Convert.ToUInt32(_att_wood.Length > 0 ? _att_wood[0] : 0);
                uint att_water = Convert.ToUInt32(_att_water.Length > 0 ? _att_water[0] : 0);
                uint att_fire = Convert.ToUInt32(_att_fire.Length > 0 ? _att_fire[0] : 0);
                uint att_earth = Convert.ToUInt32(_att_earth.Length > 0 ? _att_earth[0] : 0);
                uint def_gold = Convert.ToUInt32(_def_gold.Length > 0 ? _def_gold[0] : 0);
                uint def_wood = Convert.ToUInt32(_def_wood.Length > 0 ? _def_wood[0] : 0);
                uint def_water = Convert.ToUInt32(_def_water.Length > 0 ? _def_water[0] : 0);
                uint def_fire = Convert.ToUInt32(_def_fire.Length > 0 ? _def_fire[0] : 0);
                uint def_earth = Convert.ToUInt32(_def_earth.Length > 0 ? _def_earth[0] : 0);
                uint hurt_re = Convert.ToUInt32(_hurt_re.Length > 0 ? _hurt_re[0] : 0);

                lblBaseProperties.text = string.Empty;

                // Each non-zero stat appends its label, value and a trailing newline. Stats that
                // are zero are left out entirely.
                if (att != 0)
                {
                    lblBaseProperties.text = LanguageManager.GetWord("EquipmentTipsView_700") + att + "\n";
                }
                if (def != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_800") + def + "\n";
                }
                if (hp != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_900") + hp + "\n";
                }
                if (hit != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1000") + hit + "\n";
                }

                if (dodge != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1100") + dodge + "\n";
                }
                if (flex != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1200") + flex + "\n";
                }
                if (crit != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1300") + crit + "\n";
                }
                if (hurt_re != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1400") + hurt_re + "\n";
                }

                #endregion
            }
            else if (vo.type == 4)
            {
                // Type 4 with no instance shows power 0 and no stats.
                if (currentPGoodsInfo == null)
                {
                    lblPower.text = "0";
                    lblBaseProperties.text = string.Empty;
                }
                else
                {
                    lblPower.text = currentPGoodsInfo.equip[0].fightPoint.ToString();
                    string s = string.Empty;
                    string second = string.Empty;
                    int count = currentPGoodsInfo.equip[0].wingAttr.Count;
                    // Splits the wing attributes into two columns. Up to 10 entries go 5 on the
                    // left and the rest on the right. For example, 7 entries give 5 left and 2
                    // right. Above 10, the left side gets the ceiling of half: 13 entries give
                    // ceil(6.5) = 7 left and 6 right.
                    int index = count <= 10 ? 5 : Mathf.CeilToInt(count / 2.0f);
                    for (int i = 0; i < count; i++)
                    {
                        PCustomDataType.PKeyValue kv = currentPGoodsInfo.equip[0].wingAttr[i];
                        if (i < index)
                        {
                            s += string.Format("{0} + {1}", VoUtils.GetRoleAttr((int)kv.key), kv.val);
                            // No newline is added after the last left-column entry or after the
                            // overall last entry, so neither column ends with a blank line.
                            if (i < count - 1 && i != index - 1)
                            {
                                s += "\n";
                            }
                        }
                        else
                        {
                            second += string.Format("{0} + {1}", VoUtils.GetRoleAttr((int)kv.key), kv.val);
                            if (i < count - 1)
                            {
                                second += "\n";
                            }
                        }
                    }
                    lblBaseProperties.text = s;
                    lblBaseProperties2.text = second;
                }
            }
            else if (vo.type == 2 || vo.type == 3)
            {
                // Types 2 and 3 take their base attributes from the SysClosetVo row with the same
                // ID, scaled by the instance's stren (0 without an instance). Only positive values
                // are listed, each followed by a newline.
                string s = string.Empty;
                byte refineLvl = currentPGoodsInfo != null ? currentPGoodsInfo.equip[0].stren : (byte)0;
                Dictionary<PropertyConst, int> dic = GoodsConst.GetFashionBaseAttrs(BaseDataMgr.instance.GetDataById<SysClosetVo>((uint)vo.id), refineLvl);
                foreach (KeyValuePair<PropertyConst,int> kv in dic)
                {
                     if (kv.Value > 0)
                     {
                         s += VoUtils.GetRoleAttr((int)kv.Key) + "：" + kv.Value;
                         s += "\n";
                     }
                }
                lblBaseProperties.text = s;
                if (currentPGoodsInfo != null)
                {
                    lblPower.text = currentPGoodsInfo.equip[0].fightPoint.ToString();
                }
                else
                {
                    // Without an instance, power is estimated from the attribute dictionary, which
                    // must hold all eight keys used here or the indexing throws. For example, att
                    // 100, def 50, hp 1000, hit, dodge and flex 10 each, crit 20 and hurt_re 5
                    // give 100 + 50 + 100 + 18.9 + 10 + 6 = 284.9, which rounds to 285.
                    double power = dic[PropertyConst.att] + dic[PropertyConst.def] + 0.1 * dic[PropertyConst.hp] + 0.63 * (dic[PropertyConst.hit] + dic[PropertyConst.dodge] +
                    dic[PropertyConst.flex]) + 0.5 * dic[PropertyConst.crit] + 1.2 * dic[PropertyConst.hurt_re];
                    lblPower.text = System.Math.Round(power).ToString();
                }
            }
            else
            {
                #region 普通装备读数据
                // Default layout for every other type. It parses the table stats the same way as
                // the type 5 branch, then adds the refine bonus to attack, defence and hp.
                int[] _att = StringUtils.GetStringToInt(vo.att);//攻击    
                int[] _def = StringUtils.GetStringToInt(vo.def);//防御    
                int[] _hp = StringUtils.GetStringToInt(vo.hp);  //hp      
                int[] _hit = StringUtils.GetStringToInt(vo.hit);//命中        
                int[] _dodge = StringUtils.GetStringToInt(vo.dodge);//闪避    
                int[] _flex = StringUtils.GetStringToInt(vo.flex);//韧性   
                int[] _crit = StringUtils.GetStringToInt(vo.crit);//暴击    
                int[] _att_gold = StringUtils.GetStringToInt(vo.att_gold);//金攻    
                int[] _att_wood = StringUtils.GetStringToInt(vo.att_wood);//木攻  
                int[] _att_water = StringUtils.GetStringToInt(vo.att_water);//水攻  
                int[] _att_fire = StringUtils.GetStringToInt(vo.att_fire);//火攻    
                int[] _att_earth = StringUtils.GetStringToInt(vo.att_earth);//土攻    
                int[] _def_gold = StringUtils.GetStringToInt(vo.def_gold);//金防    
                int[] _def_wood = StringUtils.GetStringToInt(vo.def_wood);//木防    
                int[] _def_water = StringUtils.GetStringToInt(vo.def_water);//水防    
                int[] _def_fire = StringUtils.GetStringToInt(vo.def_fire);//火防    
                int[] _def_earth = StringUtils.GetStringToInt(vo.def_earth);//土防    
                int[] _hurt_re = StringUtils.GetStringToInt(vo.hurt_re);//免伤

                uint att = Convert.ToUInt32(_att.Length > 0 ? _att[0] : 0);
                uint def = Convert.ToUInt32(_def.Length > 0 ? _def[0] : 0);
                uint hp = Convert.ToUInt32(_hp.Length > 0 ? _hp[0] : 0);
                uint hit = Convert.ToUInt32(_hit.Length > 0 ? _hit[0] : 0);
                uint dodge = Convert.ToUInt32(_dodge.Length > 0 ? _dodge[0] : 0);
                uint flex = Convert.ToUInt32(_flex.Length > 0 ? _flex[0] : 0);
                uint crit = Convert.ToUInt32(_crit.Length > 0 ? _crit[0] : 0);
                uint att_gold = Convert.ToUInt32(_att_gold.Length > 0 ? _att_gold[0] : 0);
                uint att_wood = Convert.ToUInt32(_att_wood.Length > 0 ? _att_wood[0] : 0);
                uint att_water = Convert.ToUInt32(_att_water.Length > 0 ? _att_water[0] : 0);
                uint att_fire = Convert.ToUInt32(_att_fire.Length > 0 ? _att_fire[0] : 0);
                uint att_earth = Convert.ToUInt32(_att_earth.Length > 0 ? _att_earth[0] : 0);
                uint def_gold = Convert.ToUInt32(_def_gold.Length > 0 ? _def_gold[0] : 0);
                uint def_wood = Convert.ToUInt32(_def_wood.Length > 0 ? _def_wood[0] : 0);
                uint def_water = Convert.ToUInt32(_def_water.Length > 0 ? _def_water[0] : 0);
                uint def_fire = Convert.ToUInt32(_def_fire.Length > 0 ? _def_fire[0] : 0);
                uint def_earth = Convert.ToUInt32(_def_earth.Length > 0 ? _def_earth[0] : 0);
                uint hurt_re = Convert.ToUInt32(_hurt_re.Length > 0 ? _hurt_re[0] : 0);


                lblBaseProperties.text = string.Empty;

                //实际铸造加成比
                PCustomDataType.PEquip pEquip = currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null;
                uint level = System.Convert.ToUInt32(pEquip != null ? pEquip.refine : 0);
                int wSuccess = Singleton<RefineMode>.Instance.GetAttrAdd(level);
                int normalValue = 0;
                int addValue = 0;
                normalValue = GoodsConst.getEquipAdditionProperty(att, vo, pEquip);
                // The bonus uses integer division. For example, a normalValue of 250 at 12% gives
                // 250 * 12 / 100 = 30, and the line shows 250 then "+30(12%)".
                addValue = (normalValue * wSuccess) / 100;
                if (att != 0)
                {
                    lblBaseProperties.text = LanguageManager.GetWord("EquipmentTipsView_1600") + normalValue +
                        ColorUtils.GetColorText("[03cc04]", "+" + addValue + "(" + wSuccess + "%)") + "\n";
                }
                // normalValue is recomputed before each stat and is shown only if that stat's
                // table value is non-zero.
                normalValue = GoodsConst.getEquipAdditionProperty(def, vo, pEquip);
                addValue = (normalValue * wSuccess) / 100;
                if (def != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1700") + normalValue + ColorUtils.GetColorText("[03cc04]", "+" + addValue + "(" + wSuccess + "%)") + "\n";
                }
                normalValue = GoodsConst.getEquipAdditionProperty(hp, vo, pEquip);
                addValue = (normalValue * wSuccess) / 100;
                if (hp != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1800") + normalValue + ColorUtils.GetColorText("[03cc04]", "+" + addValue + "(" + wSuccess + "%)") + "\n";
                }
                // Hit, dodge, flex, crit and hurt_re show only getEquipAdditionProperty's value,
                // with no refine percentage.
                if (hit != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1000") + GoodsConst.getEquipAdditionProperty(hit, vo, currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null) + "\n";
                }
                if (dodge != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1100") + GoodsConst.getEquipAdditionProperty(dodge, vo, currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null) + "\n";
                }
                if (flex != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1200") + GoodsConst.getEquipAdditionProperty(flex, vo, currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null) + "\n";
                }
                if (crit != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1300") + GoodsConst.getEquipAdditionProperty(crit, vo, currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null) + "\n";
                }
                if (hurt_re != 0)
                {
                    lblBaseProperties.text += LanguageManager.GetWord("EquipmentTipsView_1400") + GoodsConst.getEquipAdditionProperty(hurt_re, vo, currentPGoodsInfo != null ? currentPGoodsInfo.equip[0] : null) + "\n";
                }

                

                //装备基础战力+洗练加成+炼化加成
                if (pEquip != null)
                    lblPower.text = pEquip.fightPoint.ToString();
                else
                    lblPower.text = GoodsConst.getEquipPower(vo, null, true).ToString();

                #endregion
            }
            // The alchemy button needs both the caller flag and a table row that allows
            // strengthening (max_stren != 0).
            if (achemyShow && vo != null)
            {
                btnAchemy.SetActive(vo.max_stren != 0);
            }
            else
            {
                btnAchemy.SetActive(false);
            }
        }

        /// <summary>
        /// Resets all five rune slots to the empty placeholder, then fills the slot of each gem in
        /// the instance. It is called only when currentPGoodsInfo is non-null with gems.
        /// </summary>
        private void showRuneTips()
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentGoodsId);
            SysItemVo itemVo;
            ItemContainer itemContainer = null;
            GameObject itemContainerObj;
            UILabel lbName, lbProperty;
            // Clearing every slot first means slots without a gem show the placeholder text with
            // the "pos" marker visible.
            foreach (GameObject obj in runeItemObjs)
            {
                itemContainerObj = NGUITools.FindChild(obj, "item");
                lbName = NGUITools.FindInChild<UILabel>(obj, "lbl_name");
                lbProperty = NGUITools.FindInChild<UILabel>(obj, "lbl_property");
                // A slot that has never been filled may have no ItemContainer yet. The
                // AddMissingComponent call below attaches one the first time the slot is filled.
                itemContainer = itemContainerObj.GetComponent<ItemContainer>();
                if (itemContainer != null)
                {
                    itemContainer.setItemCount(0, true, false);
                    NGUITools.SetActive(itemContainer.spriteColorBorder, false);
                }
                obj.transform.FindChild("item/pos").gameObject.SetActive(true);
                lbName.text = string.Empty;
                lbProperty.text = LanguageManager.GetWord("EquipmentTipsView_1500");
            }
            // The total rune level across the instance gives one shared ratio, which is applied to
            // every rune's value.
            int totalRuneLv = Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.RuneMode>.Instance.getEquipTotalRuneLv(currentPGoodsInfo);
            float ratio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(totalRuneLv);
            foreach (uint runeGoodsId in currentPGoodsInfo.equip[0].gemList)
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(runeGoodsId);
                // The slot is chosen by the rune's hole index, so two gems with the same index
                // would write to the same slot, and the last one wins.
                int index = Singleton<RuneMode>.Instance.getRuneHoleIndex(itemVo);
                lbName = NGUITools.FindInChild<UILabel>(runeItemObjs[index], "lbl_name");
                lbProperty = NGUITools.FindInChild<UILabel>(runeItemObjs[index], "lbl_property");
                GameObject _itemContainerObj = NGUITools.FindChild(runeItemObjs[index], "item");
                itemContainer = NGUITools.AddMissingComponent<ItemContainer>(_itemContainerObj).initContainer();
                NGUITools.SetActive(itemContainer.spriteColorBorder,true);
                itemContainer.setTipsActive(false);
                itemContainer.setGoods((uint)itemVo.id,0,true);
                itemContainer.updateGoodsSprite();
                // The collider is disabled so the rune icon takes no clicks inside the tip.
                itemContainer.GetComponent<BoxCollider>().enabled=false;
                itemContainer.transform.FindChild("pos").gameObject.SetActive(false);
                // attr is read as [attribute ID, value], so it must yield at least two numbers.
                int[] attrArr = StringUtils.GetArrayStringToInt(itemVo.attr);
                lbName.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
                lbProperty.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]);
                // The bonus is round(value × ratio) with the ratio as a percent. For example,
                // value 40 at ratio 0.25 appends "+10（25%）".
                lbProperty.text += "   [FED600]" + string.Format("+{0}（{1}%）", Mathf.Round(attrArr[1] * ratio), ratio * 100) + "[-]";

            }

        }

        #region Update
        /// <summary>
        /// Each frame, while the rune panel is active, it is pinned to the right edge of the main
        /// panel. For example, a main x of -130 and a background width of 400 give x = -130 + 200 -
        /// 28 = 42. A height of 500 with background y 0 gives y = -(500 - 0 - 30) = -470.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (runeTips.activeInHierarchy)
            {
                runeTips.transform.localPosition = new Vector3(equipTips.transform.localPosition.x + (equipTipsbg.width) / 2 - 28, -(equipTipsbg.height - equipTipsbg.transform.localPosition.y - 30));
            }
        }
        

        #endregion

        private void CloseView(GameObject go)
        {
            CloseView();
        }
        #endregion
        /// <summary>
        /// Must be called before opening, because it is read only when the panel is filled.
        /// </summary>
        public void setPowerText(string power)
        {
            _cachedPowerString = power;
        }


        /// <summary>
        /// Opens for an owned instance. equip must be non-null, because its goodsId becomes
        /// currentGoodsId. The rule, instance and click position are stored before OpenView,
        /// because showEuqipTips reads them.
        /// </summary>
        public void openViewByGoodsId(PCustomDataType.PGoods equip, PopupRule rule = PopupRule.A_AutoRule, float clickX = 0, float clickY = 0)
        {
            popupRule = rule;
            currentPGoodsInfo = equip;
            currentGoodsId = currentPGoodsInfo.goodsId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Opens by table ID only. currentPGoodsInfo is not set here and relies on the reset done
        /// on close.
        /// </summary>
        public void openViewByGoodsId(uint goodsId, PopupRule rule = PopupRule.A_AutoRule, float clickX = 0, float clickY = 0)
        {
            popupRule = rule;
            currentGoodsId = goodsId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// The width and height include the rune background only while it is active in the
        /// hierarchy, so they grow when the rune panel shows.
        /// </summary>
        public override float GetPanelWidth()
        {
            return equipTipsbg.width + (runeTipsBg.gameObject.activeInHierarchy ? runeTipsBg.width : 0);
        }

        public override float GetPanelHeight()
        {
            return equipTipsbg.height + (runeTipsBg.gameObject.activeInHierarchy ? runeTipsBg.height : 0);
        }


    }
}
