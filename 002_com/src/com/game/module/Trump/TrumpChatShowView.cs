/*
 * Shows a read-only tip of the trump held in TrumpMode.P_Trump. On open it loads that record and
 * its configs, then shows either the lingbao panel with a rotatable 3D model or the fabao panel,
 * chosen by the config's control flag. It then fills five equipment slots and four skill slots.
 * Pressing a skill slot shows a tip until release, and btn_show toggles a property panel tracked
 * by PisShow. The model loads asynchronously through a callback, and Destroy disposes it.
 */
using System.Collections.Generic;
using System.Globalization;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using PCustomDataType;
using UnityEngine;
namespace Com.Game.Module.Trump
{
    public class TrumpChatShowView : BaseView<TrumpChatShowView>
    {
        private UILabel trumpName;

        private UILabel trumpLvl;

        private UILabel trumpFighting;

        private UILabel lingbaoName;

        private UILabel lingbaoLvl;

        private UILabel lingbaoDesc;

        private UILabel lingbaoFighting;

        private UILabel lingbaoZizhi;

        private UISprite trumpIcon;

        private UISprite lingbaoIcon;

        private UISprite itemIcon;

        private UISprite itemPzk;

        private GameObject property;

        private GameObject modelContainer;

        private GameObject zizhiTips;

        private GameObject lingbao;

        private GameObject fabao;

        private SpinWithMouse spin;

        private PTrump trump;

        private TrumpVo trumpModelVo;

        private SysTrumpVo trumpVo;

        private bool PisShow;

        private PetDisplay petDisplay;

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpChatTipsview.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Binds every widget by child path, so renaming a node in the prefab breaks the matching
        /// lookup. Both close buttons close the view.
        /// </summary>
        protected override void Init()
        {
            this.trumpLvl = base.FindInChild<UILabel>("fabao/centre/lvl/lvl_txt");
            this.trumpFighting = base.FindInChild<UILabel>("fabao/centre/fighting/fighting_txt");
            this.trumpIcon = base.FindInChild<UISprite>("fabao/top/icon");
            this.trumpName = base.FindInChild<UILabel>("fabao/top/name");
            this.itemIcon = base.FindInChild<UISprite>("fabao/head/icon");
            this.itemPzk = base.FindInChild<UISprite>("fabao/head/pzk");
            this.lingbaoIcon = base.FindInChild<UISprite>("lingbao/top/icon");
            this.lingbaoName = base.FindInChild<UILabel>("lingbao/top/name");
            this.lingbaoDesc = base.FindInChild<UILabel>("lingbao/top/desc");
            this.lingbaoLvl = base.FindInChild<UILabel>("lingbao/centre/lvl/lvl_txt");
            this.lingbaoFighting = base.FindInChild<UILabel>("lingbao/centre/fighting/fighting_txt");
            this.lingbaoZizhi = base.FindInChild<UILabel>("lingbao/centre/zizhi");
            this.zizhiTips = base.FindChild("zizhiTips");
            this.property = base.FindChild("property");
            // Starting hidden keeps the panel in step with PisShow being false, so the first
            // btn_show click opens it.
            this.property.SetActive(false);
            this.spin = base.FindInChild<SpinWithMouse>("lingbao/show/modelbg");
            this.modelContainer = base.FindChild("lingbao/show/modelContianer");
            this.lingbao = base.FindChild("lingbao");
            this.fabao = base.FindChild("fabao");
            base.FindInChild<Button>("fabao/btn_close").onClick = delegate
            {
                this.CloseView();
            };
            base.FindInChild<Button>("lingbao/btn_close").onClick = delegate
            {
                this.CloseView();
            };
            base.FindInChild<Button>("bottom/btn_show").onClick = delegate(GameObject obj)
            {
                this.ShowProperty(obj);
            };
            // The shared TrumpSkillTips instance is bound to this view's tipstalent child, which
            // is moved with its children onto the TopUI layer.
            GameObject go = base.FindChild("tipstalent");
            TrumpSkillTips.Instance.init(go);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// GetPTrump has to run first, because every later step reads trump, trumpModelVo and
        /// trumpVo.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            GetPTrump();
            ShowTrumpAndLingbao();
            showEquip();
            showPetSkill();
        }

        public void GetPTrump()
        {
            // The view shows whatever P_Trump holds at open time; trumpModelVo wraps that record,
            // and trumpVo is its static config looked up by trumpId.
            trump = Singleton<TrumpMode>.Instance.P_Trump;
            trumpModelVo = TrumpLogic.CreateTrumpVo(trump);
            trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
        }

        private void ShowTrumpAndLingbao()
        {
            // Only the lingbao branch requests a 3D model; the fabao branch shows text, icons and
            // a quality border.
            if (trumpVo.control)
            {
                lingbao.SetActive(true);
                fabao.SetActive(false);
                ShowLingbao();
                loadTrumpModel(trumpModelVo);
            }
            else
            {
                lingbao.SetActive(false);
                fabao.SetActive(true);
                ShowTrumpMsg();
            }
        }

        private void ShowTrumpMsg()
        {
            trumpLvl.text = trump.level.ToString();
            trumpFighting.text = trump.fightPoint.ToString();
            trumpIcon.spriteName = UIUtils.GetFiveImageName(trumpVo.title);
            trumpName.text = TrumpLogic.GetGradeDes(trumpModelVo.pTrump.quality, trumpModelVo.Name);
            CheckItemIcon(itemIcon, trumpVo.icon.ToString());
            itemPzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            itemPzk.spriteName = TrumpLogic.GetTrumpColorBorder(trumpModelVo.pTrump.quality);
            // Star nodes are named 1 to 7 and each is active while its index is at most
            // trump.star: star 3 shows 1–3 and hides 4–7, and any value of 7 or above shows all
            // seven.
            for (int i = 1; i <= 7; i++)
            {
                FindChild("fabao/top/stars/" + i).SetActive(i <= trump.star);
            }
        }

        private void CheckItemIcon(UISprite itemSprite, string urlName)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            itemSprite.atlas = atlas;
            // Falls back to the fixed sprite name when the CommonIcon atlas is absent or lacks the
            // requested sprite; with no atlas the name is still set on a sprite that has no atlas.
            if (atlas == null || atlas.GetSprite(urlName) == null)
            {
                urlName = "100000";
            }
            itemSprite.spriteName = urlName;
        }

        private void ShowLingbao()
        {
            lingbaoLvl.text = trump.level.ToString();
            lingbaoFighting.text = trump.fightPoint.ToString();
            lingbaoIcon.spriteName = UIUtils.GetFiveImageName(trumpVo.title);
            lingbaoName.text = TrumpLogic.GetGradeDes(trumpModelVo.pTrump.quality, trumpModelVo.Name);
            lingbaoDesc.text = trumpVo.type_desc;
            // Aptitude is config text parsed with the invariant culture, so a value like "1.5"
            // reads the same on any device locale. The parsed number picks a colour format string
            // and also fills the localized word, and the coloured format then wraps that word.
            lingbaoZizhi.text = string.Format(UIUtils.ziZhiColorFormat(float.Parse(trumpVo.aptitude, CultureInfo.InvariantCulture)), string.Format(LanguageManager.GetWord("TrumpChatShowView_100"), float.Parse(trumpVo.aptitude, CultureInfo.InvariantCulture).ToString()));
            for (int i = 1; i <= 7; i++)
            {
                FindChild("lingbao/top/stars/" + i).SetActive(i <= trump.star);
            }
        }

        /// <summary>
        /// Each opening builds a new TrumpPropertyView over the same property node and refills it
        /// from trumpModelVo; closing only hides the node.
        /// </summary>
        private void ShowProperty(GameObject obj)
        {
            if (PisShow)
            {
                property.SetActive(false);
                PisShow = false;
            }
            else
            {
                TrumpPropertyView trumpPropertyView = new TrumpPropertyView();
                trumpPropertyView.initView(property, zizhiTips);
                trumpPropertyView.SetPetProperty(trumpModelVo);
                property.SetActive(true);
                PisShow = true;
            }
        }

        private void showEquip()
        {
            // Each embed entry's key is a 1-based slot number and its val an item id. Keys must
            // lie in 1–5 to index this five-slot array: key 3 with val 1001 stores 1001 at index
            // 2, shown in slot "bottom/zhuanbei/3". Entries whose val is 0 leave their slot empty.
            uint[] curShowIds = new uint[5];
            for (int i = 0; i < trump.embedItems.Count; i++)
            {
                if (trump.embedItems[i].val > 0)
                {
                    curShowIds[trump.embedItems[i].key - 1] = trump.embedItems[i].val;
                }
            }
            for (int i = 0; i < curShowIds.Length; i++)
            {
                GameObject gameObject = FindChild("bottom/zhuanbei/" + (i + 1));
                // The ItemContainer is added if missing and re-initialized on every call. A filled
                // slot shows the goods and hides its Label, and an empty slot is cleared and shows
                // the Label.
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
                UILabel component = NGUITools.FindInChild<UILabel>(gameObject, "Label");
                if (curShowIds[i] > 0)
                {
                    itemContainer.setGoods(curShowIds[i]);
                    itemContainer.updateGoodsSprite();
                    NGUITools.SetActive(component, false);
                }
                else
                {
                    itemContainer.Clear();
                    NGUITools.SetActive(component, true);
                }
            }
        }

        /// <summary>
        /// Slot 1 (j 0) always shows the talent skill, and slots 2–4 show normalSkillList[j-1] only
        /// when that entry exists and is open; otherwise the icon is blanked and the Label shown.
        /// The press handlers are assigned, not added, so reopening replaces them.
        /// </summary>
        private void showPetSkill()
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                list.Add(FindChild("bottom/jineng/" + i));
                base.FindInChild<Button>("bottom/jineng/" + i).onPress = delegate(GameObject go, bool value)
                {
                    onPetSkillPress(go, value, trumpModelVo);
                };
            }
            List<TrumpNormalSkillVo> normalSkillList = trumpModelVo.normalSkillList;
            for (int j = 0; j < list.Count; j++)
            {
                UISprite component = NGUITools.FindInChild<UISprite>(list[j], "icon");
                component.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                UILabel component2 = NGUITools.FindInChild<UILabel>(list[j], "Label");
                if (j == 0)
                {
                    SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(trumpModelVo.talentSkill);
                    component.spriteName = sysSkillBaseVo.icon.ToString();
                    NGUITools.SetActive(component2, false);
                }
                else if (j <= normalSkillList.Count && normalSkillList[j - 1].isOpen)
                {
                    component.spriteName = normalSkillList[j - 1].skillInfo.icon.ToString();
                    NGUITools.SetActive(component2, false);
                }
                else
                {
                    component.spriteName = string.Empty;
                    NGUITools.SetActive(component2, true);
                }
            }
        }

        /// <summary>
        /// Slot nodes are named "1" to "4", so num is 0 for the talent slot and 1–3 for normal
        /// skills, and a name that is not an integer makes int.Parse throw. The tip x offset grows
        /// with the slot: the talent tip sits at -60, and slot 3 (num 2) at -60 + 90 = 30. Any
        /// release closes the tip.
        /// </summary>
        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (value)
            {
                int num = int.Parse(go.name) - 1;
                if (num >= 1)
                {
                    if (num <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[num - 1].isOpen)
                    {
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[num - 1], -60 + num * 45, -100);
                    }
                }
                else
                {
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + num * 55, -100);
                }
            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }

        /// <summary>
        /// The previous model is disposed and petDisplay cleared before the new request, so the
        /// callback below will accept the next display; the callback is stored on the vo before
        /// CreatePet.
        /// </summary>
        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        /// <summary>
        /// Only the first display delivered while petDisplay is null is kept and placed; later
        /// callbacks are ignored until loadTrumpModel or Destroy clears it.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        /// <summary>
        /// Parents the model under modelContainer at the origin, keeps its x and z rotation but
        /// sets y to show_angle, and scales it uniformly by model_radio times ModelDisplayScale;
        /// for example, 1.2 × 0.5 gives 0.6 on each axis. The spin control turns the model's first
        /// child, and the collider is disabled.
        /// </summary>
        private void setModel()
        {
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3f;
            TrumpVo trumpVo = (TrumpVo)petDisplay.GetVo();
            float num = TrumpView.ModelDisplayScale(trumpVo.trumpId);
            petDisplay.GoBase.transform.parent = modelContainer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localEulerAngles.x, trumpVo.SysTrump.show_angle, petDisplay.GoBase.transform.localEulerAngles.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio * num, trumpVo.SysTrump.model_radio * num, trumpVo.SysTrump.model_radio * num);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        /// <summary>
        /// Releases the loaded model so it does not outlive the view.
        /// </summary>
        public override void Destroy()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }
    }
}
