/*
 * Reads of the config and role records that many views share: an attribute's name and value by
 * its number (PropertyConst's numbering), a goods id's type and subtype, a currency's name.
 */
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;

namespace com.game.manager
{
    public class VoUtils
    {
        public static string GetRoleAttr(int attrId)
        {
            return LanguageManager.GetWord("Role.Attr" + attrId);
        }

        public static uint GetAttrValueById(BaseRoleVo roleVo, int attrId)
        {
            return roleVo.GetAttributeValue(attrId);
        }

        public static void SetAttrValueById(BaseRoleVo roleVo, int attrId, uint value)
        {
            roleVo.SetAttributeValue(attrId, (int)value);
        }

        public static GoodsMode.GoodsType GetGoodsType(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            return vo == null ? GoodsMode.GoodsType.Other : (GoodsMode.GoodsType)vo.type;
        }

        public static GoodsMode.GoodsType GetGoodsType(PCustomDataType.PGoods goods)
        {
            return GetGoodsType(goods.goodsId);
        }

        public static byte GetGoodsSubType(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            return vo == null ? (byte)0 : (byte)vo.subtype;
        }

        /// <summary>The name of a StoreShopConst.MoneyType.</summary>
        public static string GetMoneyType(int moneyType)
        {
            return LanguageManager.GetWord("VoUtils.MoneyType" + moneyType);
        }
    }
}
