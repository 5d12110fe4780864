/*
 * Drives one row of a guild browse list: Init hides the row and finds its labels and join button,
 * and SetGuildInfo either hides it again for a null record or fills it and shows it. The join
 * button's state depends on the record: it is grayed and disabled when the player has already
 * applied or the guild is full, and otherwise it is white and active. Clicking it sends the stored
 * guild id to GuildMode.JoinGuild.
 */
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;

namespace Com.Game.Module.Guild
{
    public class GuildItem
    {
        public GameObject guildGameObejct;
        public PGuildBase guildInfo;
        private UILabel labName;
        private UILabel labGuildId;
        private UILabel labNum;
        private Button btnJoin;
        private UILabel labOwner;
        private UILabel labCondition;
        private UILabel labLevel;
        private ItemContainer headContainer;

        public GuildItem()
        {

        }

        /// <summary>
        /// The row is hidden here and is only shown by a SetGuildInfo call with a non-null record,
        /// so prefabs that are never filled stay hidden.
        /// </summary>
        public void Init(GameObject obj)
        {
            guildGameObejct = obj;
            guildGameObejct.SetActive(false);
            initView();
        }

        private void initView()
        {
            btnJoin = guildGameObejct.FindInChild<Button>("btn_apply");
            labName = guildGameObejct.FindInChild<UILabel>("xinxi/fmlname");
            labGuildId = guildGameObejct.FindInChild<UILabel>("xinxi/guildid");
            labNum = guildGameObejct.FindInChild<UILabel>("xinxi/num");
            labLevel = guildGameObejct.FindInChild<UILabel>("xinxi/level");
            labOwner = guildGameObejct.FindInChild<UILabel>("xinxi/owner");
            labCondition = guildGameObejct.FindInChild<UILabel>("xinxi/condition");

            btnJoin.onClick = JoinOnClick;
        }

        /// <summary>
        /// Passing null clears the stored record and hides the row, so callers can reuse a pooled
        /// row for an empty slot. showButton only controls whether the join button is visible; its
        /// enabled state is still worked out below.
        /// </summary>
        public void SetGuildInfo(PGuildBase info, bool showButton= true)
        {
            guildInfo = info;

            if (guildInfo == null)
            {
                guildGameObejct.SetActive(false);
                return;
            }

            labName.text = guildInfo.name;
            labGuildId.text = guildInfo.id.ToString();
            labNum.text = guildInfo.memberNum + "/" + guildInfo.memberMax;
            labOwner.text = guildInfo.ownerName;
            guildGameObejct.SetActive(true);
            btnJoin.SetActive(showButton);
            // The level limit and the localized word are joined in a different order for the
            // English version: the word comes before the number there and after it in other
            // versions.
            if (GameConst.IsEnglishVer())
            {
                labCondition.text =  LanguageManager.GetWord("GuildItem_200") +guildInfo.lvlLimit;
            }
            else
            {
                labCondition.text = guildInfo.lvlLimit + LanguageManager.GetWord("GuildItem_200");
            }
            labLevel.text = guildInfo.lvl.ToString();

            // Any one of the two conditions disables the button. When both are true, for example
            // an applied guild at 20/20 members, the "applied" text wins, because isApply is
            // checked first.
            if (guildInfo.isApply || guildInfo.memberNum >= guildInfo.memberMax)
            {
                btnJoin.label.color = Color.gray;
                NGUITools.SetButtonEnabled(btnJoin, false);

                if (guildInfo.isApply)
                {
                    btnJoin.label.text = LanguageManager.GetWord("GuildItem_300");
                }
                else
                {
                    btnJoin.label.text = LanguageManager.GetWord("GuildItem_400");
                }
            }
            else
            {
                btnJoin.label.color = Color.white;
                btnJoin.label.text = LanguageManager.GetWord("GuildItem_500");
                NGUITools.SetButtonEnabled(btnJoin, true);
            }
        }


        /// <summary>
        /// Uses the guildInfo stored by the last SetGuildInfo call, so the click always refers to
        /// the guild the row currently shows.
        /// </summary>
        private void JoinOnClick(GameObject go)
        {
            GuildMode.Instance.JoinGuild(this.guildInfo.id);
        }
    }
}
