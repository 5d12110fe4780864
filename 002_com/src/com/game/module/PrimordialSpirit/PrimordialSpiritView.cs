/*
 * Shows the spirit panel: the spirit point balance, progress as a level out of 64, the label and
 * requirement for the next upgrade, the per-point bonuses and the running property totals. It
 * reads PrimordialSpiritModel and the SysSpiritVo table, and refreshes when the model raises its
 * id or point update code. Upgrading goes through PrimordialSpiritControl behind a waiting view,
 * but a bag check can stop the request when the next row needs the JINGJIE_DAN item. _effectLock
 * keeps the first refresh after opening free of the point effect and the floating bonus label;
 * only later refreshes play them.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.ClimbTower;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.vo;

namespace com.game.module.PrimordialSpirit
{
    public class PrimordialSpiritView : BaseView<PrimordialSpiritView>
    {
        private UILabel lblSpiritPointValue;
        public Button btnUpgrade;
        private UILabel lblRequiredContent;
        private UILabel lblCurLevelContent;
        public Button btnOpenWanXianTai;
        private GameObject[] pointObjs;
        private UISlider slider;
        private UILabel lblPropTotalHp;
        private UILabel lblPropTotalAtt;
        private UILabel lblPropTotalDef;
        private UILabel lblPropTotalHit;
        private UILabel lblPropTotalDodge;
        private UILabel lblPropTotalCrit;
        private UILabel lblPropTotalFlex;
        private int _lastLevel;
        /// <summary>
        /// updateSpiritData sets this when the next row's first required item is the JINGJIE_DAN
        /// item. The upgrade click checks the bag only while it is set.
        /// </summary>
        private bool isJinJie = false;

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get { return 6; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override void DestroyTest()
        {
            base.DestroyTest();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void Init()
        {
            lblSpiritPointValue = FindInChild<UILabel>("lingshi/spirit_point_value");
            btnUpgrade = FindInChild<Button>("btn_upgrade");
            btnUpgrade.onClick = go =>
            {
                // When the item is needed and the bag holds none, the player is pointed to the
                // next climb-tower entry that gives it, and no request is sent. If no such entry
                // is found, the request still goes out.
                if (isJinJie)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.JINGJIE_DAN_ID) == 0)
                    {
                        var next = Singleton<ClimbTowerMode>.Instance.GetNextHaveJJD();
                        if (next != null)
                        {
                            string num = Singleton<ClimbTowerMode>.Instance.GetFullName(next);
                            MessageManager.Show(
                            LanguageManager.GetWord("PrimordialSpiritView_300") +
                            string.Format("[ff7616]{0}[-]", LanguageManager.GetWord("PrimordialSpiritView_400")+num) +
							LanguageManager.GetWord("PrimordialSpiritView_500")+string.Format("[ff7616]{0}[-]", LanguageManager.GetWord("PrimordialSpiritView_600")));
                            return;
                        }
                    }
                }
                Singleton<PrimordialSpiritControl>.Instance.requestUpgrade();
                // The control's upgrade reply handler closes this waiting view, whether the
                // upgrade succeeds or fails.
                Singleton<WaitingView>.Instance.DelayOpenView(this.btnUpgrade);
            };
            lblRequiredContent = FindInChild<UILabel>("required_content");
            lblCurLevelContent = FindInChild<UILabel>("sublevel_content");

            lblPropTotalHp = FindInChild<UILabel>("mianban2/total_properties/prop_total_hp_content");
            lblPropTotalAtt = FindInChild<UILabel>("mianban2/total_properties/prop_total_att_content");
            lblPropTotalDef = FindInChild<UILabel>("mianban2/total_properties/prop_total_def_content");
            lblPropTotalHit = FindInChild<UILabel>("mianban2/total_properties/prop_total_hit_content");
            lblPropTotalDodge = FindInChild<UILabel>("mianban2/total_properties/prop_total_dodge_content");
            lblPropTotalCrit = FindInChild<UILabel>("mianban2/total_properties/prop_total_crit_content");
            lblPropTotalFlex = FindInChild<UILabel>("mianban2/total_properties/prop_total_flex_content");

            btnOpenWanXianTai = FindInChild<Button>("lingshi/btn_fuwen");
            btnOpenWanXianTai.onClick = go =>
            {
                Singleton<ClimbTowerView>.Instance.OpenView(false);
            };

            slider = FindInChild<UISlider>("slider");

            // There are seven point objects, children named 1 to 7 and stored at indices 0 to 6.
            // highlightProperties maps them in order to hp, att, def, hit, dodge, crit and flex.
            pointObjs = new GameObject[7];
            for (int i = 0; i < pointObjs.Length; i++)
            {
                pointObjs[i] = FindChild("points/" + (i + 1));
            }
        }
        /// <summary>
        /// This is true during the first refresh after opening, which suppresses the point effect
        /// and the floating label. updateSpiritData clears it at the end of every run.
        /// </summary>
        private bool _effectLock = true;
        protected override void HandleAfterOpenView()
        {
            Singleton<PrimordialSpiritModel>.Instance.ShowTips = false;
            _effectLock = true;
            // An id of 0 means no spirit info has arrived yet. Both requests are sent, and the
            // panel stays hidden behind the waiting view until the point update code reactivates
            // it in UpdateHandler.
            if (Singleton<PrimordialSpiritModel>.Instance.currentSpiritId == 0)
            {
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritInfo();
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritPoint();
                this.gameObject.SetActive(false);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                updateSpiritData();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint.ToString();
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes a new delegate for the same method. This works because
            // C# delegate equality matches it to the one added here.
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated += new DataUpateHandler(UpdateHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated -= new DataUpateHandler(UpdateHandler);
        }

        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_ID)
            {
                updateSpiritData();
            }
            else if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_POINT)
            {
                // This branch brings the panel back after HandleAfterOpenView hid it to wait for
                // data.
                this.gameObject.SetActive(true);
                Singleton<WaitingView>.Instance.CloseView();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint.ToString();
            }
        }

        private void updateSpiritData()
        {
            var currentSpiritId = Singleton<PrimordialSpiritModel>.Instance.currentSpiritId;
            isJinJie = false;
            var currentData = BaseDataMgr.instance.GetDataById<SysSpiritVo>(currentSpiritId);
            if (currentData != null)
            {
                // Each step counts 8 levels. For example, step 3 with att_name 5 gives (3-1)*8+5 =
                // 21, so the slider shows 21/64, about 0.33.
                var curLevel = (currentData.step - 1)*8 + currentData.att_name;
                var maxLevel = 8*8;
                slider.value = curLevel/(maxLevel*1f);
                NGUITools.FindInChild<UILabel>(slider.gameObject, "num").text = string.Format("{0}/{1}", curLevel, maxLevel);
                
                // next holds the id of the following row. If that row is missing, the spirit is at
                // its last level and the else branch below hides the upgrade button.
                var nextDatat = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint) currentData.next);
                if (nextDatat != null)
                {
                    btnUpgrade.SetActive(true);
					// At att_name 7, except for id 10001, the button gets a different word. The
					// requirement then comes from the next row's need_item: it shows the item's
					// name when one is listed, and otherwise the level and spirit point cost.
					if (currentData.att_name == 7 && currentSpiritId != 10001) {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_700");

int[] need_item = StringUtils.GetStringToInt (nextDatat.need_item);
						if (need_item.Length != 0) {
							SysItemVo need_goods = BaseDataMgr.instance.getGoodsVo ((uint)need_item [0]);
							// Only the first listed item is checked. isJinJie turns on the bag
							// check in the upgrade click.
							if (need_goods.id == GoodsConst.JINGJIE_DAN_ID) {
								isJinJie = true;
							}
							lblRequiredContent.text = string.Format (LanguageManager.GetWord ("PrimordialSpiritView_800"), nextDatat.lvl_need, need_goods.name);
						}
						else {
							lblRequiredContent.text = string.Format (LanguageManager.GetWord ("PrimordialSpiritView_1000"), nextDatat.lvl_need, nextDatat.spirit_point);
						}
                    }
                    else
                    {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_900");
                        lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_1000"), nextDatat.lvl_need, nextDatat.spirit_point);
                    }
                }
                else
                {
                    btnUpgrade.SetActive(false);
                    lblRequiredContent.text = LanguageManager.GetWord("PrimordialSpiritView_1100");
                    // At the last level the counter shows the current level over itself instead of
                    // over 64.
                    NGUITools.FindInChild<UILabel>(slider.gameObject, "num").text = string.Format("{0}/{1}", curLevel, curLevel);
                }

                // step_name is split into two equal halves around a full-width colon. For example,
                // a 4-character name shows its first two characters, then the colon, then its last
                // two.
                int middle = currentData.step_name.Length / 2;
                lblCurLevelContent.text = string.Format("{0}：{1}", currentData.step_name.Substring(0, middle),
                    currentData.step_name.Substring(middle, middle));

                // Row ids within a step are taken as consecutive, so id minus att_name is the id
                // just before the step's first point. The step's points are then rows startId+1 to
                // startId+7.
                var startId = currentData.id - currentData.att_name;
                if (currentData.att_name == 0) //恰好升了类型棒
                {
                    // With att_name 0, all seven points are only reset to white and none is
                    // highlighted.
                    highlightProperties(startId, 7, false);
                }
                else
                {
                    // All seven points are reset first, then the first att_name points are
                    // highlighted. After this second call, additionProperties holds only the
                    // highlighted points' bonuses, which calculateTotalProperties uses for the
                    // floating label.
                    highlightProperties(startId, 7, false);
                    highlightProperties(startId, currentData.att_name);
                    if (!_effectLock)
                    {
                        // The effect plays on the point just reached, at index att_name-1, and
                        // only on refreshes after the first one since opening.
                        com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30011", pointObjs[currentData.att_name - 1].transform.position);
                    }
                }

                calculateTotalProperties(currentData.id);
            }
            // This is cleared after every run, so only the first refresh after HandleAfterOpenView
            // goes without effects.
            _effectLock = false;
        }
        /// <summary>
        /// Holds the bonus for each property from the latest highlightProperties call. It is
        /// cleared and rebuilt on every call.
        /// </summary>
        Dictionary<PropertyConst, int> additionProperties = new Dictionary<PropertyConst, int>(); 
        private void highlightProperties(int startId, int count, bool isHighlight = true)
        {
            // The labels are looked up from the point objects on each call, in the fixed property
            // order of the seven points.
            var dicPropLabels = new Dictionary<PropertyConst, UILabel>()
                {
                    {PropertyConst.hp, NGUITools.FindInChild<UILabel>(pointObjs[0], "label")},
                    {PropertyConst.att, NGUITools.FindInChild<UILabel>(pointObjs[1], "label")},
                    {PropertyConst.def, NGUITools.FindInChild<UILabel>(pointObjs[2], "label")},
                    {PropertyConst.hit, NGUITools.FindInChild<UILabel>(pointObjs[3], "label")},
                    {PropertyConst.dodge, NGUITools.FindInChild<UILabel>(pointObjs[4], "label")},
                    {PropertyConst.crit, NGUITools.FindInChild<UILabel>(pointObjs[5], "label")},
                    {PropertyConst.flex, NGUITools.FindInChild<UILabel>(pointObjs[6], "label")},
                };

            string strColor = isHighlight ? ("[03cc04]") : ("[FFFFFF]");
            additionProperties.Clear();

            // i runs from 1 to count over rows startId+1 onward, and point i-1 shows that row.
            // Highlighted points show the yuan sprite; reset points show bg.
            for (int i = 1; i <= count; i++)
            {
                var data = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint) (startId + i));
                int[] pro = StringUtils.GetStringToInt(data.attr);
                if (pro.Length > 0)
                {
                    PropertyConst pc = (PropertyConst) pro[0];
                    var value = pro[1];
                    // A later row with the same property overwrites an earlier one here.
                    additionProperties[pc] = value;
                    dicPropLabels[pc].text = strColor + dicPropLabels[pc].text + "[-]";
                    // This replaces the text set on the line above, so only the coloured "name +
                    // value" text remains.
                    dicPropLabels[pc].text = string.Format(strColor + "{0} + {1}[-]",
                        PlayerConst.getPropertyNameById(pc), value);

                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(pointObjs[i - 1], "bg"), !isHighlight);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(pointObjs[i - 1], "yuan"), isHighlight);
                }
            }
        }

        private void calculateTotalProperties(int currentSpiritId)
        {
            var dicPropLabels = new Dictionary<PropertyConst, UILabel>()
                {
                    {PropertyConst.hp, lblPropTotalHp},
                    {PropertyConst.att, lblPropTotalAtt},
                    {PropertyConst.def, lblPropTotalDef},
                    {PropertyConst.hit, lblPropTotalHit},
                    {PropertyConst.dodge, lblPropTotalDodge},
                    {PropertyConst.crit, lblPropTotalCrit},
                    {PropertyConst.flex, lblPropTotalFlex},
                };

            var dic = BaseDataMgr.instance.GetDicByType<SysSpiritVo>();
            if (dic != null)
            {
                Dictionary<PropertyConst, int> dicProp = new Dictionary<PropertyConst, int>()
                {
                    {PropertyConst.hp, 0},
                    {PropertyConst.att, 0},
                    {PropertyConst.def, 0},
                    {PropertyConst.hit, 0},
                    {PropertyConst.dodge, 0},
                    {PropertyConst.crit, 0},
                    {PropertyConst.flex, 0},
                };

                // Holds the property id of the last row counted, or -1 when that row has no attr.
                // It picks which total label gets the floating bonus.
                int clearId = -1;
                foreach (var kv in dic)
                {
                    var data = kv.Value as SysSpiritVo;
                    // As in the model's fight-point sum, the loop breaks at the first failing row,
                    // so rows must be enumerated in ascending id order.
                    if (data != null && data.id <= currentSpiritId)
                    {
                        int[] pro = StringUtils.GetStringToInt(data.attr);
                        if (pro.Length > 0)
                        {
                            dicProp[(PropertyConst) pro[0]] += pro[1];
                            clearId = pro[0];
                        }
                        else
                        {
                            clearId = -1;
                        }
                    }
                    else
                        break;
                }

                foreach (var kv in dicPropLabels)
                {
                    kv.Value.text = string.Format("{0} + {1}", PlayerConst.getPropertyNameById(kv.Key), dicProp[kv.Key]);
                    if (clearId == (int)kv.Key)
                    {
                        // The floating label needs a nonzero bonus from the latest highlight call,
                        // and it appears only on refreshes after the first one since opening.
                        if (additionProperties.ContainsKey(kv.Key) && additionProperties[kv.Key] != 0)
                        {
                            if (!_effectLock)
                            {
                                var labelFloating = NGUITools.AddChild<UILabel>(kv.Value.transform.parent.gameObject,
                                    "tween_label");
                                labelFloating.text =string.Format("[03cc04]{0}[-]",("+"+additionProperties[kv.Key]));
                                labelFloating.fontSize = kv.Value.fontSize;
                                labelFloating.depth = kv.Value.depth;
                                labelFloating.bitmapFont = kv.Value.bitmapFont;
                                labelFloating.trueTypeFont = kv.Value.trueTypeFont;
                                labelFloating.ambigiousFont = kv.Value.ambigiousFont;
                                labelFloating.pivot = kv.Value.pivot;
                                labelFloating.alignment = kv.Value.alignment;
                                labelFloating.overflowMethod = kv.Value.overflowMethod;
                                // The floating label is placed width + 5 units along x from the
                                // total label, at the same height and depth.
                                labelFloating.transform.localPosition = new Vector3(
                                    kv.Value.transform.localPosition.x + kv.Value.width + 5,
                                    kv.Value.transform.localPosition.y,
                                    kv.Value.transform.localPosition.z);

                                // The label fades to alpha 0 while the tween below raises it 30
                                // units, both over 0.8 seconds. Each tween's end callback destroys
                                // the label.
                                var tween = TweenAlpha.Begin(labelFloating.gameObject, 0.8f, 0);
                                tween.OnEnd.Add(new EventDelegate(() =>
                                {
                                    GameObject.Destroy(labelFloating.gameObject);
                                }));

                                TweenPosition tweenPosition = TweenPosition.Begin(labelFloating.gameObject, 0.8f,
                                    new Vector3(labelFloating.transform.localPosition.x,
                                        labelFloating.transform.localPosition.y + 30,
                                        labelFloating.transform.localPosition.z));

                                tweenPosition.OnEnd.Add(new EventDelegate(() =>
                                {
                                    GameObject.Destroy(labelFloating.gameObject);
                                }));
                            }
                        }
                    }
                }
            }
        }
    }
}
