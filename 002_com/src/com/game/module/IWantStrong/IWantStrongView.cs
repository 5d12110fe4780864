/*
 * Shows the level-matched guidance entries for raising character power. Each entry has a progress
 * bar toward a target and a button that jumps to the matching feature. Init first gathers current
 * values from the equipment list and several feature singletons into a dictionary keyed by
 * guidance entry id. It then clones one row for each open entry whose level equals the player's.
 * InitItem reads that dictionary with the entry's own id, so the dictionary has to be filled
 * before any row is built.
 */
namespace com.game.module.IWantStrong {
using StringUtils = com.game.utils.StringUtils;
using UIGuideConst = Assets.Scripts.com.game.consts.UIGuideConst;
using MedicineMode = Assets.Scripts.com.game.module.Alchemy.Medicine.MedicineMode;
using PowerMode = Assets.Scripts.com.game.module.Power.PowerMode;

using System.Collections.Generic;
using UnityEngine;
using GoodsConst = com.game.consts.GoodsConst;
using SysStrongerVo = com.game.data.SysStrongerVo;
using SysEquipVo = com.game.data.SysEquipVo;
using BaseDataMgr = com.game.manager.BaseDataMgr;
using com.game.module.test;
using com.game.vo;
using com.game.module.tiangong;
using com.game.module.PrimordialSpirit;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;

    class IWantStrongView : BaseView<IWantStrongView> {

        public override string url {
            get {
                return "UI/IWantStrong/IWantStrong.assetbundle";
            }
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI {
            get {
                return false;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        public override ViewType viewType {
            get {
                return ViewType.CityView;
            }
        }

        public override int panelID {
            get {
                return 107;
            }
        }

        /// <summary>
        /// Keyed by guidance entry id; each InitItem lookup needs its entry's id to be present
        /// here.
        /// </summary>
        private Dictionary<int, uint> fightPoint = new Dictionary<int, uint>();

        protected override void Init() {
            // The keys touched by the equipment loop start at zero, so the += sums below have a
            // base.
            fightPoint[2] = 0;
            fightPoint[52] = 0;
            fightPoint[65] = 0;
            fightPoint[50] = 0;
            fightPoint[51] = 0;
            foreach (var item in Singleton<RoleMode>.Instance.equipList) {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                // Slots 9, 8 and 7 each store their single item's value under their own key. Every
                // other slot adds its value into key 2 and its rune value into key 52.
                if (vo.pos == 9) {
                    fightPoint[65] = item.equip[0].fightPoint;
                } else if(vo.pos == 8) {
                    fightPoint[50] = item.equip[0].fightPoint;
                } else if(vo.pos == 7) {
                    fightPoint[51] = item.equip[0].fightPoint;
                } else {
                    fightPoint[2] += item.equip[0].fightPoint;
                    fightPoint[52] += GoodsConst.getEquipRuneFightpoint(item.equip[0].gemList);
                }
            }
            fightPoint[3] = Singleton<MedicineMode>.Instance.totalFightValue;
            fightPoint[63] = Singleton<TianGongMode>.Instance.tiangongFightPoint;
            fightPoint[69] = Singleton<PowerMode>.Instance.GetBooldPowerTotalValue();
            fightPoint[6] = Singleton<PrimordialSpiritModel>.Instance.GetFightPoint();
            fightPoint[54] = GoodsConst.GetAllEquipPolishFightPoint();
            fightPoint[90] = GoodsConst.GetAllEquipMarkFightPoint();
            fightPoint[124] = GoodsConst.GetRefineFightPoint();
            fightPoint[125] = Singleton<MountMode>.Instance.GetMountFightPoint();

            fightPoint[8] = Singleton<SkillMode>.Instance.getSkillTotalLv();
            // These two lines replace the values the equipment loop wrote for keys 50 and 51 with
            // star totals.
            fightPoint[50] = Singleton<ClosetMode>.Instance.getFashionTotalStar();
            fightPoint[51] = Singleton<ClosetMode>.Instance.getLightWeaponTotalStar();
            fightPoint[4] = Singleton<TrumpMode>.Instance.getTrumpTotalFightPoint();

            FindInChild<Button>("btn_close").onClick = (GameObject obj) => {
                CloseView();
            };

            List<SysStrongerVo> strongerList = BaseDataMgr.instance.GetDataListByType<SysStrongerVo>();
            UIGrid grid = FindInChild<UIGrid>("Container/grid");
            GameObject template = null;
            foreach (SysStrongerVo vo in strongerList) {
                // Only entries whose function is open and whose lvl equals the player's level
                // exactly are listed; for example, an entry at lvl 30 is hidden at level 31.
                if (GameConfig.isFuncOpen(vo.id) && vo.lvl==MeVo.instance.Level) {
                    // The first match reuses the prefab row Container/grid/0, and each later match
                    // clones the previous row, so all rows share its layout.
                    if (template == null) {
                        template = FindChild("Container/grid/0");
                    } else {
                        template = NGUITools.AddChild(grid.gameObject, template);
                    }
                    InitItem(template, vo);
                }
            }
            // Repositioning once after the loop lays out every cloned row together.
            grid.Reposition();
        }

        private void InitItem(GameObject obj, SysStrongerVo strongVo) {
            obj.SetActive(true);

            NGUITools.FindInChild<UILabel>(obj, "name").text = strongVo.name;
            UISprite icon = NGUITools.FindInChild<UISprite>(obj, "icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = strongVo.icon.ToString();
            // Used both as the dictionary key and inside the click handler, which opens the guide
            // with this entry's id.
            int curId = strongVo.id;
            NGUITools.FindInChild<Button>(obj, "btn_ok").onClick = (GameObject o) => {
                CloseView();
                UIGuideConst.openByUIGuideID(curId, null);

            };

            // Progress is the current value over the target: 3000 of 10000 gives 0.3 on the slider
            // and the text 3000/10000.
            NGUITools.FindInChild<UISlider>(obj, "slider").value = ((float)fightPoint[curId]) / strongVo.number;
            NGUITools.FindInChild<UILabel>(obj, "slider/label").text = fightPoint[curId] + "/" + strongVo.number;

            // Stars 1 to 5 show where star is at least i, so star 3 shows the first three and
            // hides 4 and 5.
            for (int i = 1; i <= 5; i++) {
                NGUITools.FindChild(obj, "stars/" + i).SetActive(strongVo.star >= i);
            }
        }

    }
}
