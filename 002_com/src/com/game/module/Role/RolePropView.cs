/*
 * Fills the properties page of the role window with the local player's name, level, power, HP,
 * attack, defense and guild from MeVo. It also opens the shared equip list inside its equip child.
 * While registered, it listens to RoleMode updates and redraws the numbers only for the
 * role-attribute and upgrade codes. The equip list is set up when the page opens.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role.Equip;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色界面的属性页：自己的属性与身上装备列表。
    /// </summary>
    public class RolePropView : BaseView<RolePropView>
    {
        private UILabel labName;
        private UILabel labLevel;
        private UILabel labFight;
        private UILabel labHp;
        private UILabel labAtt;
        private UILabel labDef;
        private UILabel labGuild;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("right/name");
            labLevel = FindInChild<UILabel>("right/level");
            labFight = FindInChild<UILabel>("right/fight");
            labHp = FindInChild<UILabel>("right/sm");
            labAtt = FindInChild<UILabel>("right/gj");
            labDef = FindInChild<UILabel>("right/fy");
            labGuild = FindInChild<UILabel>("right/fml");
            // The description button calls RoleControl directly, and that method ignores the
            // clicked object.
            FindInChild<Button>("right/showDescViewBtn").onClick = Singleton<RoleControl>.Instance.OpenDescView;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes 3 and 4 are raised after 3_1 and after exp or level changes. Other codes, such
            // as fortune or titles, leave this page as it is.
            if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR || code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                ShowProperty();
            }
        }

        protected override void HandleAfterOpenView()
        {
            ShowProperty();
            showRolePropEquipList();
        }

        private void ShowProperty()
        {
            MeVo me = MeVo.instance;
            labName.text = me.Name;
            labLevel.text = me.Level.ToString();
            labFight.text = me.FightPoint.ToString();
            labHp.text = me.Hp.ToString();
            labAtt.text = me.Att.ToString();
            labDef.text = me.Def.ToString();
            // Guild id 0 means no guild, so a localized word is shown instead of an empty name.
            labGuild.text = me.guildId == 0 ? LanguageManager.GetWord("RolePropView.NoAssist") : me.guildName;
        }

        public void showRolePropEquipList()
        {
            // The list must be parented under this page and given its mode before OpenView is
            // called.
            Singleton<EquipList>.Instance.setParent(FindChild("equip").transform, EquipList.OpenMode.RoleViewMode);
            Singleton<EquipList>.Instance.OpenView();
        }
    }
}
