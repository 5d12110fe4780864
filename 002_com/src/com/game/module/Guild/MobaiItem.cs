/*
 * Drives one worship-option row built from a prefab. Init stores the row's GameObject and looks up
 * the price label, reward tip, button and icon slot under it. SetType then fills those widgets
 * with the text, price and item count for one of three MobaiType values, and a click hands the
 * stored type to MobaiAlertView. Init has to run before SetType and before any click, because both
 * rely on the widgets and the handler wired up in initView.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module;
using com.game.module.test;
using com.game.manager;

namespace Com.Game.Module.Guild
{
    public class MobaiItem
    {
        public GameObject guildGameObejct;

        private MobaiType mobaiType;

        private UILabel labPrice;
        private UILabel labReward;

        private ItemContainer item;

        private Button btnMobai;

        public MobaiItem()
        {
        }

        public void Init(GameObject obj) 
        {
            guildGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labPrice = NGUITools.FindInChild<UILabel>(guildGameObejct, "btn_reward/label");
            labReward = NGUITools.FindInChild<UILabel>(guildGameObejct, "tip");
            btnMobai = NGUITools.FindInChild<Button>(guildGameObejct, "btn_reward");
            // The handler reads mobaiType at click time, so it reports whatever SetType last
            // stored, or the enum's default value if SetType was never called.
            btnMobai.onClick = MobinOnClick;
            GameObject icon = NGUITools.FindChild(guildGameObejct, "wupinkuang");
            item = icon.AddMissingComponent<ItemContainer>();
            item.initContainer();
            Singleton<ItemManager>.Instance.InitItem(item,Singleton<ItemManager>.Instance.EMPTY_ICON,com.game.consts.ItemType.BaseGoods);
            UIAtlas litem = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Atlas and sprite are assigned after InitItem, so these are the last assignments made
            // to the icon here and override whatever InitItem set.
            item.spriteIcon.atlas = litem;
            item.spriteIcon.spriteName = "900004";

        }

        public void SetType(MobaiType type)
        {
            mobaiType = type;
            // A type that matches none of the three branches still updates mobaiType but leaves
            // the labels and item count as they were. Gold and Diam prices are fixed literals,
            // while Free shows a localized word instead of a number.
            if (mobaiType == MobaiType.TypeFree)
            {
                labReward.text = LanguageManager.GetWord("MobaiItem_100");
                labPrice.text = LanguageManager.GetWord("MobaiItem_200");
                item.setItemCount(15);
            }
            else if (mobaiType == MobaiType.TypeGold)
            {
                labReward.text = LanguageManager.GetWord("MobaiItem_300");
                labPrice.text = "30000";
                item.setItemCount(30);
            }
            else if (mobaiType == MobaiType.TypeDiam)
            {
                labReward.text = LanguageManager.GetWord("MobaiItem_400");
                labPrice.text = "150";
                item.setItemCount(100);
            }
            
        }

        private void MobinOnClick(GameObject go)
        {
            Singleton<MobaiAlertView>.Instance.chooseMobaiType(mobaiType);
        }

    }

}
