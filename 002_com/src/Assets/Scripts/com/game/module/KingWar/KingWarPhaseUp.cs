/*
 * Shows a popup announcing the player's new King War phase, built from the PhaseChangeInfo that
 * KingWarMode stores when a phase-change message arrives. Tapping the mask closes it, and closing
 * clears PhaseChangeInfo.
 */
using com.game.module.test;
using UnityEngine;
using com.game.manager;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarPhaseUp : BaseView<KingWarPhaseUp>
    {
        UIWidgetContainer mask;

        public override ViewType viewType { get { return ViewType.CityView; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override bool isDestroy { get { return false; } }
        public override bool isShowTween { get { return true; } }
        protected override void Init()
        {
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = (GameObject go) => { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            // PhaseChangeInfo must be set before opening, and its phase must exist in
            // PhaseNameDic, or the lookup throws.
            Proto.KingWarPhaseChangeMsg_65_11 msg = Singleton<KingWarMode>.Instance.PhaseChangeInfo;
            Singleton<KingWarView>.Instance.setTower(FindChild("info/tower"), msg.phase);
            FindInChild<UILabel>("info/name").text = string.Format(LanguageManager.GetWord("KingWarPhaseUp_100"), Singleton<KingWarMode>.Instance.PhaseNameDic[msg.phase]);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<KingWarMode>.Instance.PhaseChangeInfo = null;
        }
    }
}
