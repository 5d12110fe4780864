/*
 * Fills a role panel with one opponent's PZifuAttack entry: name, level, guild, head icon, up to
 * three rewards and up to four pet slots with their summed fight points. The panel's mode decides
 * its button and notice texts. updateView must run before the fight button is used, because the
 * attack request reads the stored entry's roleId. Pressing fight checks the remaining attack count
 * in ZiFuMode and then opens the attack lineup panel, whose callback sends the attack request
 * through ZiFuControl.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuRoleItemView
    {
        public GameObject gameObject;

        private GameObject bottomGo;
        private GameObject cannotAttackGo;
        public Button btnFight;

        private UILabel txtName;
        private UILabel txtGuild;
        private UILabel txtPetFightVlue;
        private UILabel txtLv;
        private UILabel txtCanotAttack;
        private UISprite head;

        private List<ItemContainer> items;
        private List<TrumpContainer> pets;

        /// <summary>
        /// Current mode; set in the constructor and replaced by any updateView call whose type is
        /// not none.
        /// </summary>
        private ZifuRoleItemType viewType;

        /// <summary>
        /// The entry passed to the last updateView call; choiceTrumpBack reads its roleId.
        /// </summary>
        private PCustomDataType.PZifuAttack data;

        public ZiFuRoleItemView(GameObject go, ZifuRoleItemType type) 
        {
            this.viewType = type;
            items = new List<ItemContainer>();
            pets = new List<TrumpContainer>();
            gameObject = go;
            init();
        }

        public void init()
        {
            bottomGo = NGUITools.FindChild(gameObject, "bottom");
            cannotAttackGo = NGUITools.FindChild(gameObject, "canotAttack");

            btnFight = NGUITools.FindInChild<Button>(gameObject, "bottom/btn_fight");

            txtName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "lv");
            txtCanotAttack = NGUITools.FindInChild<UILabel>(gameObject, "canotAttack/txt1");
            txtGuild = NGUITools.FindInChild<UILabel>(gameObject, "guild");
            txtPetFightVlue = NGUITools.FindInChild<UILabel>(gameObject, "petFightValue/txt");

            head = NGUITools.FindInChild<UISprite>(gameObject, "head");
            head.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            
            // Slot children are named from 1, so three reward slots and four pet slots are wired
            // here, and these counts bound the loops in updateView.
            for (int i = 1; i <= 3; i++)
            {
                items.Add(NGUITools.FindChild(gameObject,"bottom/items/"+i).AddComponent<ItemContainer>().initContainer());
            }
            for (int i = 1; i <= 4; i++)
            {
                pets.Add(NGUITools.FindChild(gameObject, "pets/"+i).AddComponent<TrumpContainer>().initContainer(0.5f));
            }

            btnFight.onClick = onFightClick;
        }

        /// <summary>
        /// 更新界面数据
        /// </summary>
        /// <param name="_data"></param>
        public void updateView(PCustomDataType.PZifuAttack _data, ZifuRoleItemType type = ZifuRoleItemType.none)
        {
            gameObject.SetActive(true);
            data = _data;
            // Passing none keeps the previous mode.
            if (type != ZifuRoleItemType.none)
            {
                viewType = type;
            }
            changeViewByType();

            txtName.text = data.name;
            txtLv.text = data.lvl.ToString();
            if (string.IsNullOrEmpty(data.guildName))
            {
                txtGuild.text = string.Empty;
            }
            else
            {
                txtGuild.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuRoleItemView_100"), data.guildName));
            }
            head.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            // With no rewards, the bottom area with the button is hidden and the cannot-attack
            // notice shows instead.
            bottomGo.SetActive(data.reward.Count > 0);
            cannotAttackGo.SetActive(data.reward.Count <= 0);
            // Rewards beyond the third are not shown; unused slots are cleared and hidden.
            for (int i = 0; i < items.Count; i++)
            {
                if (i < data.reward.Count)
                {
                    items[i].SetActive(true);
                    items[i].setGoods(data.reward[i].key, 0, true);
                    items[i].updateGoodsSprite();
                    items[i].setItemCount(data.reward[i].val, true, false);
                }
                else
                {
                    items[i].Clear();
                    items[i].SetActive(false);
                }

            }
            uint fight = 0;
            for (int i = 0; i < pets.Count;i++ )
            {
                if (i < data.trumpList.Count)
                {
                    // Each pet slot shows the first element of its trumpList entry, but the fight
                    // total adds every element's fightPoint: entries with lists of 100 and 50, and
                    // of 80, give 230, and slots three and four are emptied.
                    pets[i].setTrumpVO( Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo(data.trumpList[i].list[0]), true);
                    pets[i].setTipsData(data.trumpList[i]);
                    for (int m = 0; m < data.trumpList[i].list.Count; m++)
                    {
                        fight += data.trumpList[i].list[m].fightPoint;
                    }
                }
                else
                {
                    pets[i].setTrumpVO(null, true);
                }
            }
            txtPetFightVlue.text = string.Format(LanguageManager.GetWord("ZiFuRoleItemView_200"), fight);
        }

        private void onFightClick(GameObject go)
        {
            // An attackMax of 0 skips the check; otherwise, with attackMax 5 and attackNum 5 the
            // difference is 0, so a notice is shown instead of the lineup panel.
            if (Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackMax > 0 && Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackMax - Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackNum <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ZiFuRoleItemView_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            //选择攻打阵容
            Singleton<Com.Game.Module.Trump.LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.ZiFuAttack, choiceTrumpBack);
        }


        private void choiceTrumpBack(Com.Game.Module.Trump.LingBaoGroupVO vo)
        {
            var list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuAttack);
            // Sends the saved attack lineup with the role from the last updateView call.
            Singleton<ZiFuControl>.Instance.RequestAttack(data.roleId, list);
        }

        private void changeViewByType()
        {
            switch (viewType)
            {
                // Only the log modes set the notice text; none and attack share the plain button
                // label.
                case ZifuRoleItemType.none:
                case ZifuRoleItemType.attack:
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_400");
                    break;
                case ZifuRoleItemType.attackLog:
                    txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_500");
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_600");
                    break;
                case ZifuRoleItemType.defenseLog:
                    txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_700");
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_800");
                    break;
            }
        }

        public void destroy()
        {
            // Drops the references to the containers and the entry, so updateView can't be used
            // afterward.
            items = null;
            pets = null;
            data = null;
        }
    }
}
