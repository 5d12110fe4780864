/*
 * Shows a tooltip popup for one monster record: name, level, element icon, description and head
 * portrait. openViewByMonsterVo stores the monster id, popup rule, click position and display
 * layer, then calls OpenView. Init finds the labels, wires the close button and sets up the
 * portrait container with the monster head atlas. HandleAfterOpenView then fills everything from
 * the monster table. The background sprite's size is what GetPanelWidth and GetPanelHeight report.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Tips
{
    class MonsterTipsView : BaseView<MonsterTipsView>
    {
        private UILabel lblMosterName;
        private UILabel lblMosterLevel;
        private UILabel lblMosterProperty;
        private UILabel lblMosterDescription;
        private MonsterContainer monsterContainer;
        private Button btnClose;
        private UISprite spriteType;
        private uint currentMonsterId;
        UISprite tipsbg;

        /// <summary>
        /// Layer reported by layerType; it starts at TopUILabyer and is replaced by each call to
        /// openViewByMonsterVo.
        /// </summary>
        private ViewLayer _layerType = ViewLayer.TopUILabyer;

        public override string url
        {
            get
            {
                return "UI/Tips/MonsterTips/MonsterTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return _layerType;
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
            tipsbg = FindInChild<UISprite>("background");

            lblMosterName = FindInChild<UILabel>("background/label_monster_name_value");
            lblMosterLevel = FindInChild<UILabel>("background/label_level_value");
            lblMosterProperty = FindInChild<UILabel>("background/label_monster_type_value");
            lblMosterDescription = FindInChild<UILabel>("background/label_monster_tip_value");
            btnClose = FindInChild<Button>("background/btn_close");

            spriteType = FindInChild<UISprite>("background/sprite_type");

            btnClose.onClick += (go) =>
            {
                this.CloseView();
            };

            // The portrait slot gets a MonsterContainer, reusing one if already present, and Init
            // prepares it before its icon sprite is looked up.
            GameObject iconGo = FindInChild<Transform>("background/sprite_icon").gameObject;
            monsterContainer = NGUITools.AddMissingComponent<MonsterContainer>(iconGo);
            monsterContainer.Init();

            // The head atlas is assigned once here, so every later setMonster call draws its
            // portrait from this atlas.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            UISprite sp = monsterContainer.FindInChild<UISprite>("icon");
            sp.atlas = atlas;
        }

        protected override void HandleAfterOpenView()
        {
            btnClose.SetActive(popupRule == Com.Game.Module.Tips.PopupRule.B_ManualRule);

            // Id 0 or a missing monster record leaves the labels showing the previous monster.
            if (currentMonsterId != 0)
            {

                SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(currentMonsterId);

                if (monster != null)
                {
                    // The name is wrapped in an NGUI color tag, so it is always drawn in that
                    // orange regardless of the label's own color.
                    lblMosterName.text = string.Format("[ff7616]{0}[-]", monster.name);
                    lblMosterLevel.text = "Lv." + monster.lvl.ToString();
                    UIAtlas elementAtlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    spriteType.atlas = elementAtlas;
                    // The element value is turned into a sprite name from the common atlas. The
                    // atlas is assigned on each refresh, before the name is set.
                    spriteType.spriteName = UIUtils.GetFiveImageName(monster.element);

                    lblMosterDescription.text = monster.desc;

                    // The portrait container is always told TopUILabyer, even when this view was
                    // opened on another layer through _layerType.
                    monsterContainer.setMonster(currentMonsterId, ViewLayer.TopUILabyer, false);
                }

            }
        }

        public void openViewByMonsterVo(uint monsterId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            // All fields are set before OpenView so that layerType and HandleAfterOpenView see
            // this call's values.
            _layerType = layerType;
            popupRule = rule;
            currentMonsterId = monsterId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
