/*
 * Row for one player at a stronghold, showing name, fight power, level and a head icon chosen by
 * job. Awake caches the widgets, so SetInfo must run after the component has awoken.
 */
namespace com.game.module.GuildBattle.view {
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

    public class GuildStrongholdInfoItem : MonoBehaviour {
        private UILabel lab_name;
        private UILabel lab_powerPoint;
        private UILabel lab_lvl;
        private UISprite headIcon;

        void Awake() {
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_powerPoint = NGUITools.FindInChild<UILabel>(gameObject, "lab_powerPoint");
            lab_lvl = NGUITools.FindInChild<UILabel>(gameObject, "lab_lvl");
            headIcon = NGUITools.FindInChild<UISprite>(gameObject, "headIcon");
        }

        public void SetInfo(PCustomDataType.PFootholdRoleInfo vo) {
            lab_name.text = vo.name;
            lab_powerPoint.text = vo.fight.ToString();
            lab_lvl.text = vo.lvl.ToString();
            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The atlas is assigned before the sprite name, so the job-based name is resolved in
            // the common icon atlas.
            headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vo.job);
        }
    }
}
