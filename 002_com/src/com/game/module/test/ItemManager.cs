/*
 * Dresses an item slot (a GameObject with the ItemContainer children: background, pzk, icon,
 * num ...) as a goods, equipment, pet, power item or monster of a given id: the icon from the
 * icon atlas and the frame of the item's colour. EMPTY_ICON shows an empty slot. GetItemContainer
 * makes a fresh set of those children, from which ItemContainer completes a slot.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.Public.UICommon;
using com.game.vo;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Fills an item slot's icon, colour frame and count label from the config record of an id,
    /// chosen by item type, and builds the bare set of children a slot needs. InitItem finds the
    /// slot's children by name and asks GetIcon for an icon number and a colour. It then sets only
    /// the children it found. InitItemByUId first turns a unique id into a config id through the
    /// owned pets or goods. An id equal to EMPTY_ICON skips the lookup, so the icon is hidden and
    /// the frame takes colour 1.
    /// </summary>
    public class ItemManager : Singleton<ItemManager>
    {
        /// <summary>
        /// Config ids equal to this count as no item; InitItemByUId also falls back to it when the
        /// unique id is not found.
        /// </summary>
        public readonly uint EMPTY_ICON = 0;

        public GameObject GetItemContainer()
        {
            GameObject container = new GameObject("ItemContainer");
            // Each child is named after an ItemContainer constant because InitItem finds children
            // only by those names; these six are sprites, and the count below is a label.
            foreach (string name in new string[] { ItemContainer.IC_BACKGROUND, ItemContainer.IC_EFFECT_BACKGROUND, ItemContainer.IC_COLOR_BORDER, ItemContainer.IC_ICON, ItemContainer.IC_LV_TAG, ItemContainer.IC_HIGHTLIGHT })
            {
                new GameObject(name, typeof(UISprite)).transform.parent = container.transform;
            }
            new GameObject(ItemContainer.IC_NUM, typeof(UILabel)).transform.parent = container.transform;
            return container;
        }

        public void InitItem(Component slot, uint id, ItemType type, Action<GameObject> callback = null)
        {
            // The Component overload works on the component's GameObject, and the callback also
            // receives that GameObject.
            InitItem(slot.gameObject, id, type, callback);
        }

        public void InitItem(GameObject slot, uint id, ItemType type, Action<GameObject> callback = null)
        {
            // Any of the three children may be missing, and a missing one is then left alone
            // below.
            UISprite icon = NGUITools.FindInChild<UISprite>(slot, ItemContainer.IC_ICON);
            UISprite frame = NGUITools.FindInChild<UISprite>(slot, ItemContainer.IC_COLOR_BORDER);
            UILabel num = NGUITools.FindInChild<UILabel>(slot, ItemContainer.IC_NUM);
            // Defaults for an empty slot: icon 0 and colour 1.
            int iconId = 0;
            int color = 1;
            if (id != EMPTY_ICON)
            {
                GetIcon(id, type, out iconId, out color);
            }
            else if (num != null)
            {
                // Only an empty slot clears the count; for a real item the label keeps the text it
                // had, so callers set the number themselves.
                num.text = string.Empty;
            }
            if (icon != null)
            {
                // An icon number of 0, from an empty slot or a record not found, hides the icon;
                // the atlas and sprite name are still set.
                icon.gameObject.SetActive(iconId != 0);
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas(type == ItemType.Monster ? AtlasUrl.MonsterHeadIcon : AtlasUrl.CommonIconNormal);
                // The sprite name is the icon number as text, so icon 20101 picks sprite "20101"
                // in the chosen atlas.
                icon.spriteName = iconId.ToString();
            }
            if (frame != null)
            {
                frame.spriteName = UIUtils.getItemFrameNameByColor(color);
            }
            if (callback != null)
            {
                // The callback runs last, once the icon and frame are set.
                callback(slot);
            }
        }

        /// <summary>Dresses the slot as the pet (or goods) with that unique id.</summary>
        public void InitItemByUId(GameObject slot, uint uid, ItemType type)
        {
            // A unique id that matches no owned pet or goods leaves the slot empty.
            uint id = EMPTY_ICON;
            if (type == ItemType.Trump)
            {
                TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(uid);
                id = trump != null ? trump.trumpId : EMPTY_ICON;
            }
            else
            {
                // Every type other than Trump, equipment included, is looked up among the goods.
                PCustomDataType.PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsById(uid);
                id = goods != null ? goods.goodsId : EMPTY_ICON;
            }
            InitItem(slot, id, type);
        }

        private static void GetIcon(uint id, ItemType type, out int icon, out int color)
        {
            // Icon 0 and colour 1 stay when no record is found.
            icon = 0;
            color = 1;
            switch (type)
            {
                case ItemType.Equip:
                    SysEquipVo equip = BaseDataMgr.instance.getEquipVo(id);
                    if (equip != null)
                    {
                        icon = equip.icon;
                        color = equip.color;
                        break;
                    }
                    // An id with no equipment record is tried again as a plain goods id by falling
                    // through to default.
                    goto default;
                case ItemType.Trump:
                    SysTrumpVo trump = BaseDataMgr.instance.GetSysTrump(id);
                    // Pet records give no colour here, so pets keep colour 1; monsters below do
                    // the same.
                    icon = trump != null ? trump.icon : 0;
                    break;
                case ItemType.PowerGoods:
                    SysPower power = BaseDataMgr.instance.GetDataById<SysPower>(id);
                    if (power != null)
                    {
                        icon = power.icon;
                        color = power.color;
                    }
                    break;
                case ItemType.Monster:
                    SysMonsterVo monster = BaseDataMgr.instance.getSysMonsterVo(id);
                    icon = monster != null ? monster.icon : 0;
                    break;
                default:
                    SysItemVo item = BaseDataMgr.instance.getGoodsVo(id);
                    if (item != null)
                    {
                        icon = item.icon;
                        color = item.color;
                    }
                    break;
            }
        }
    }
}
