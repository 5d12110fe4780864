/*
 * Lets the player edit their guild's acceptance type, minimum join level and icon. On open, the
 * current type and level limit are copied from GuildMode's cached guild info into two working
 * fields. The arrow buttons step those fields, and SetText wraps or clamps them before redrawing
 * the labels. Confirming reads the icon id back from the displayed sprite name, sends all three
 * values through GuildMode.ModifySetting and closes the view. SetGuildIcon is the public way to
 * change that sprite.
 */
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using com.game.data;

namespace Com.Game.Module.Guild
{
    public class GuildSetView : BaseView<GuildSetView>
    {
        /// <summary>
        /// Acceptance types run from 1 to 3, and SetText wraps curGuildType within this same range.
        /// </summary>
        public const int ACCEPT_TYPE_ALL = 1;
        public const int ACCEPT_TYPE_NEED_AUTH = 2;
        public const int ACCEPT_TYPE_FORBIDDEN = 3;

        private Button btnClose;
        private Button btnModify;
        private Button btnModifyIcon;

        private ItemContainer guildIcon;
        private UILabel guildType;
        private UILabel levelLimit;
        private Button btnNextLevel;
        private Button btnPreLevel;
        private Button btnNextType;
        private Button btnPreType;

        /// <summary>
        /// Working copies that the arrow buttons edit. They reach the server only when the modify
        /// button is pressed.
        /// </summary>
        private int curGuildType;
        private int curLevelLimit;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnClose = FindInChild <Button>("btn_close");
            btnModify = FindInChild<Button>("btn_qrxg");
            btnModifyIcon = FindInChild<Button>("btn_rpsq");

            GameObject obj = FindChild("wupinkuang");
            // The slot starts with the empty icon, and SetGuildIcon replaces its sprite later.
            guildIcon = NGUITools.AddMissingComponent <ItemContainer>(obj);
            guildIcon.initContainer();
            Singleton <ItemManager>.Instance.InitItem(guildIcon, Singleton <ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);

            guildType = FindInChild <UILabel>("zplx/background/label");
            levelLimit = FindInChild<UILabel>("djxz/background/label");
            btnNextLevel = FindInChild<Button>("djxz/btn_next");
            btnPreLevel = FindInChild<Button>("djxz/btn_pre");
            btnNextType = FindInChild<Button>("zplx/btn_next");
            btnPreType = FindInChild<Button>("zplx/btn_pre");


            btnClose.onClick = CloseOnClick;
            btnModify.onClick = ModifyOnClick;
            btnModifyIcon.onClick = ModifyIconOnClick;
            btnNextLevel.onClick = NextLevelOnClick;
            btnPreLevel.onClick = PreLevelOnClick;
            btnNextType.onClick = NextTypeOnClick;
            btnPreType.onClick = PreTypeOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateRentInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateRentInfoHander;
        }

        private void UpdateRentInfoHander(object sender, int code)
        {
            
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            GuildBasicInfoMsg_31_6 MyGuildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // With no cached info for the player's guild, the working fields and labels keep
            // whatever they already held.
            if (MyGuildInfo == null || MyGuildInfo.info==null)
                return;
            curGuildType = MyGuildInfo.info.type;
            curLevelLimit = MyGuildInfo.info.lvlLimit;
            SetText();
        }

        private void SetText()
        {
            // The type wraps around, so stepping past 3 gives 1 and below 1 gives 3: with type 3
            // the next button shows type 1. The level limit clamps instead: at 100 the next button
            // makes 101, which is reset to 100.
            if (curGuildType > 3)
                curGuildType = 1;
            if (curGuildType < 1)
                curGuildType = 3;
            if (curLevelLimit < 20)
                curLevelLimit = 20;
            if (curLevelLimit > 100)
                curLevelLimit = 100;
            // The localization key ends in the type number, so each of the three types has its own
            // text.
            guildType.text = LanguageManager.GetWord("Guild.AceeptType" + curGuildType);
            levelLimit.text = curLevelLimit.ToString();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void ModifyOnClick(GameObject go)
        {
            // The logo id is parsed from the sprite name, so names given to SetGuildIcon must be
            // decimal numbers. After SetText, the type lies within 1..3 and the level within
            // 20..100, so both fit in a byte.
            uint logo = (uint)System.Convert.ToInt32(guildIcon.spriteIcon.spriteName);
            Singleton<GuildMode>.Instance.ModifySetting(logo, (byte)curGuildType, (byte)curLevelLimit);
            CloseView();
        }

        private void ModifyIconOnClick(GameObject go)
        {
            Singleton<GuildIconList>.Instance.showView(GuildIconList.OpenMode.GuildSettingMode);
        }

        private void NextLevelOnClick(GameObject go)
        {
            curLevelLimit++;
            SetText();
        }

        private void PreLevelOnClick(GameObject go)
        {
            curLevelLimit--;
            SetText();
        }

        private void NextTypeOnClick(GameObject go)
        {
            curGuildType++;
            SetText();

        }

        private void PreTypeOnClick(GameObject go)
        {
            curGuildType--;
            SetText();

        }

        /// <summary>
        /// Points the slot at the CommonIcon atlas. The name set here is what ModifyOnClick later
        /// parses as the logo id.
        /// </summary>
        public void SetGuildIcon(string name)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            guildIcon.spriteIcon.atlas = atlas;
            guildIcon.spriteIcon.spriteName = name;
        }
    }
}
