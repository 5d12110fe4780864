/*
 * Shows an old-versus-new comparison popup for one piece of equipment. The caller first passes an
 * equipment id to setViweData, which keeps a serialized copy of that record as the old state. When
 * the view opens, HandleAfterOpenView looks the same id up again in RoleMode as the new state. It
 * then fills paired labels and item icons for power, name and attribute value. Init wires the mask
 * to close the view and requests a background effect, which BgEffectCreatedCallback parents,
 * enlarges and moves to the TopUI layer.
 */
using System;
using System.IO;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.sound;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.module.main;
using PCustomDataType;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class EquipmentUpAlert : BaseView<EquipmentUpAlert>
    {
        private UISprite bg;
        private UIWidgetContainer mask;

        private UILabel txtName1;
        private UILabel txtName2;

        /// <summary>
        /// Snapshot taken by setViweData; HandleAfterOpenView reads its id, so it must be set
        /// before the view opens.
        /// </summary>
        private PGoods equipmentOld;

        /// <summary>
        /// Chooses in HandleAfterOpenView between showing item names (Upgrade) and quality
        /// percentages (any other type).
        /// </summary>
        private EquipmentUpType viewType;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isShowTween
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            bg = this.FindInChild<UISprite>("info/background");
            mask = this.FindInChild<UIWidgetContainer>("mask");

            mask.onClick = (go) =>
            {
                CloseView();
            };

           // The effect is handed to BgEffectCreatedCallback; the name labels below are found
           // without waiting for it.
           AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);

           txtName1 = gameObject.FindInChild<UILabel>("info/name/label1");
           txtName2 = gameObject.FindInChild<UILabel>("info/name/label2");
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            // Skips adding the effect when the view has no gameObject by the time the asset
            // arrives.
            if (gameObject == null)
                return;

            GameObject effectObj = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(effectObj, UrlUtils.GetUIEffectUrl("30017"));

            effectObj.transform.localPosition = new Vector3(-12.5f, 200);

            // Passing true includes inactive children, so every particle system in the effect gets
            // a 20% larger start size and start speed.
            ParticleSystem[] particleSystems = effectObj.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem particleSystem in particleSystems)
            {
                particleSystem.startSize *= 1.2f;
                particleSystem.startSpeed *= 1.2f;
            }

            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
        }

        public void setViweData(uint id, EquipmentUpType type)
        {
            PGoods equipment = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipById(id);
            
            this.viewType = type;
            //复制（深复制）
            MemoryStream ms = new MemoryStream();
            // Writing then reading back through a stream builds a separate PGoods, so the old
            // values stay fixed while HandleAfterOpenView later reads the current record for the
            // same id.
            equipment.write(ms);

            // Rewinds to the start; reading from the end position left by write would find no
            // data.
            ms.Position = 0;

            equipmentOld = new PGoods();
            equipmentOld.read(ms);
        }

        /// <summary>
        /// 获取装备属性值
        /// </summary>
        /// <param name="info"></param>
        /// <param name="equip"></param>
        /// <returns></returns>
        private string getEquipmentAttrValue(SysEquipVo info, PGoods equip)
        {
            // Only the first parsed number of att, def and hp is used, and an empty parse counts
            // as 0 and is skipped. For example, if att gives [5] and def and hp give empty arrays,
            // the result is just the addition text for 5; with all three empty it is an empty
            // string. Convert.ToUInt32 throws OverflowException on a negative first number.
            int[] att = StringUtils.GetStringToInt(info.att);
            int[] def = StringUtils.GetStringToInt(info.def);
            int[] hp = StringUtils.GetStringToInt(info.hp);
            
            uint attValue = att.Length > 0 ? Convert.ToUInt32(att[0]) : 0;  //第一属性
            uint defValue = def.Length > 0 ? Convert.ToUInt32(def[0]) : 0;  //第二属性
            uint hpValue = hp.Length > 0 ? Convert.ToUInt32(hp[0]) : 0;     //第三属性

            string valueStr = string.Empty;

            if (attValue != 0)
            {
                // Each nonzero value is turned into text by GoodsConst using the first entry of
                // equip.equip, and the texts are appended one after another with no separator.
                valueStr = GoodsConst.getEquipAdditionProperty(attValue, info, equip.equip[0]).ToString();
            }
            if (defValue != 0)
            {
                valueStr += GoodsConst.getEquipAdditionProperty(defValue,info,equip.equip[0]).ToString();
            }
            if (hpValue != 0)
            {
                valueStr += GoodsConst.getEquipAdditionProperty(hpValue, info, equip.equip[0]).ToString();
            }

            return valueStr;
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3001");
            // The mask moves to the Viewport layer; when AlchemyView shows money and MoneyView's
            // object exists, the mask panel is given a depth one above MoneyView's panel so NGUI
            // draws it on top.
            NGUITools.SetLayer((mask).gameObject, LayerMask.NameToLayer("Viewport"));
            //增加判断，有可能没加载就显示了
            if (Singleton<AlchemyView>.Instance.IsShowMoney && Singleton<MoneyView>.Instance.gameObject != null)
                mask.GetComponent<UIPanel>().depth = Singleton<MoneyView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;

            // The new state is whatever RoleMode holds for the snapshot's id now. Old and new are
            // each matched to their own SysEquipVo row by goodsId, so a changed goodsId shows a
            // different base item.
            PGoods equipmentNew = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipById(equipmentOld.id);
            SysEquipVo equipOldInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipmentOld.goodsId);
            SysEquipVo equipNewInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipmentNew.goodsId);

            //战力
            gameObject.FindInChild<UILabel>("info/fightValue/label1").text = LanguageManager.GetWord("EquipmentUpAlert_100") + equipmentOld.equip[0].fightPoint;
            gameObject.FindInChild<UILabel>("info/fightValue/label2").text = equipmentNew.equip[0].fightPoint.ToString();

            //名称
            txtName1.color = GoodsConst.QUALITY_COLOR_STYLE[equipOldInfo.color - 1];
            // Quality colors are 1-based: a color of 3 picks QUALITY_COLOR_STYLE[2]. The same
            // offset applies to the old name label above.
            txtName2.color = GoodsConst.QUALITY_COLOR_STYLE[equipNewInfo.color - 1];
            
            if (viewType == EquipmentUpType.Upgrade)//升级
            {
                txtName1.text = ColorUtils.GetEquipColor(equipmentOld.equip[0].color, equipOldInfo.name);
                txtName2.text = ColorUtils.GetEquipColor(equipmentNew.equip[0].color, equipNewInfo.name);
            }
            else
            {
                // Shows the color row's effect minus 100 as a percentage, so an effect of 120
                // reads 20% followed by the localized suffix.
                txtName1.text = ColorUtils.GetEquipColor(equipmentOld.equip[0].color, (BaseDataMgr.instance.getColorVo(equipmentOld.equip[0].color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_200"));
                txtName2.text = ColorUtils.GetEquipColor(equipmentNew.equip[0].color, (BaseDataMgr.instance.getColorVo(equipmentNew.equip[0].color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_300"));
            }

            //图标
            ItemContainer box = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/1")).initContainer();
            // AddMissingComponent reuses an ItemContainer already on the slot, so reopening the
            // popup does not stack containers.
            box.setTipsActive(false);
            box.setGoods((uint)equipOldInfo.id, 0);
            box.updateGoodsSprite();
            // The frame sprite comes from this item's own equip color rather than from the goods
            // id set above.
            box.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipmentOld.equip[0].color);
            box.setItemCount(0, false, false);

            
            // Same setup as the old icon, but for the new state in slot 2.
            ItemContainer box1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/2")).initContainer();
            box1.setTipsActive(false);
            box1.setGoods((uint)equipNewInfo.id, 0);
            box1.updateGoodsSprite();
            box1.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipmentNew.equip[0].color);
            box1.setItemCount(0, false, false);

            //属性
            int statId = StringUtils.GetStringToInt(equipOldInfo.stren_type)[0];    //属性
            // The attribute name comes from the first number in the old item's stren_type, cast to
            // PropertyConst; both value labels use that one name.
            string text = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)statId); //属性名称

            gameObject.FindInChild<UILabel>("info/attrValue/label1").text = text + "：" + getEquipmentAttrValue(equipOldInfo, equipmentOld);
            gameObject.FindInChild<UILabel>("info/attrValue/label2").text = getEquipmentAttrValue(equipNewInfo, equipmentNew);
            // Toggling the object off and on runs OnDisable and OnEnable on it and its active
            // children after all labels and icons are filled.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
