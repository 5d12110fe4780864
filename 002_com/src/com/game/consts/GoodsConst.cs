/*
 * Holds item constants (storage locations, equip slots, quality colors and fixed item ids) and
 * static helpers. The helpers sort a goods id by the config table that holds it, and look up
 * names, colors and skills. They also score equipment as a single fight-point number. Table rows
 * come from BaseDataMgr.instance by id, and several helpers scan the current role's worn goods in
 * Singleton<RoleMode>.Instance.equipList, returning the first match or null. The scoring helpers
 * read integer lists parsed from table strings, either base-and-grow pairs or per-star values.
 * They apply strengthen level and a percentage from the color table, then gather per-property
 * totals in a Dictionary<PropertyConst, int> for CalcFightPoint to weigh and round. The gold and
 * diamond checks open a guide or a confirm view when the player is short.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using PCustomDataType;
using com.game.vo;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.utils;

using com.game.module.test;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using System.Linq;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using UnityEngine;


namespace com.game.consts {
	
	/// <summary>
	/// Every member is const or static, so the class is used without instances; the static arrays
	/// below are built once, when the class's static fields first initialize.
	/// </summary>
	public class GoodsConst {

		//所属背包找到对应物品数据 1，背包 2，装备  7神格 8时装 9光翼 
		public const int REPOS_BAG = 1;
		public const int REPOS_EQUIP = 2;
		public const int REPOS_STORE = 3;
		public const int REPOS_LIGHT_WEAPON = 7;
		public const int REPOS_FASHION = 8;
		// 物品类型

		// 道具物品兑换
		public const int SUBTYPE_EXPIRE_EXCHANGE = 2;
		// 一般物品
		public const int TYPE_COMMON = 0;
		// 宠物蛋
		public const int TYPE_PET = 3;
		//一般物品子类型
		public const int SUBTYPE_COMMON = 0;
		
		//装备位置
		public const int POS_WEAPON = 1;		//武器
		public const int POS_RING = 2;			//戒指
		public const int POS_HELMET = 3;		//头盔
		public const int POS_NECKLACE = 4;		//项链
		public const int POS_ARMOUR = 5;		//护甲
		public const int POS_WAIST = 6;			//腰带
		// 神兵 武器
		public const int POS_GOD = 7;
        //时装位置 时装
        public const int POS_FASHION = 8;
		//幻翅
		public const int POS_WING = 9;
		//结婚戒指
		public const int POS_MARRY_RING = 10;
        //装备类型
        public enum EquipType
        {
            /// <summary>
            /// Common = 1 is the value that GetAllEquipPolishFightPoint and
            /// GetAllEquipMarkFightPoint compare vo.type against, so only ordinary equipment is
            /// counted there.
            /// </summary>
            Common = 1, //普通装备
            Fashion = 2,//时装
            GodWeapon = 3,//神兵
            Wing = 4,//光翼
            Marry_Ring = 5,//结婚戒指
        }

        
		#region 物品品阶颜色
		 // 颜色
       // 白
        public const int WHITE = 1;
        // 绿
        public const int GREEN = 2;
        // 蓝
        public const int BLUE = 3;
        // 紫
        public const int PURPLE = 4;
        // 橙
        public const int ORANGE = 5;
        // 红
        public const int RED = 6;
        // 金
        public const int YGOLD = 7;

        // 装备id跳转类型
        public const int PET_EQUIP = 3;

        public const int ROLE_EQUIP = 0;
        // 强化的物品
        public const int SMELT_GOODS = 3;

        public const int TYPE_TRUMP = 5;
        public const int TYPE_TRUMP_TRUMP = 6;
        public const int ITEM_TYPE_POWER = 8;

        public static List<int> equipSortList = new List<int> { 1,2,5,6,3,4,7,8 };//显示顺序白绿橙红蓝紫金（套装暂时没添加）
        /// <summary>
        /// Indexed by quality minus one: quality 1 (WHITE) reads slot 0 and quality 7 (YGOLD) reads
        /// slot 6, so the seven entries must stay in the same order as the WHITE..YGOLD constants.
        /// </summary>
        public static Color[] QUALITY_COLOR_STYLE = new Color[] { ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.YGOLD_COLOR };
        /// <summary>
        /// Format strings in the same quality order, meant for string.Format with the text as {0};
        /// each wraps the text in a colored markup tag that ends with [-].
        /// </summary>
        public static string[] QUALITY_COLOR_FORMAT = new string[] { "[FFFFFF]{0}[-]", "[03cc04]{0}[-]", "[1094df]{0}[-]", "[B258F7]{0}[-]", "[ff7616]{0}[-]", "[db0d0d]{0}[-]", "[ffd800]{0}[-]", };
        /// <summary>
        /// The localized names are fetched through LanguageManager only once, when the static
        /// fields initialize, so the language data must already be loaded by the time GoodsConst is
        /// first touched.
        /// </summary>
        public static string[] EQUIP_QUALITY_NAME = new string[] { LanguageManager.GetWord("GoodsConst_100"), LanguageManager.GetWord("GoodsConst_200"), LanguageManager.GetWord("GoodsConst_300"), LanguageManager.GetWord("GoodsConst_400"), LanguageManager.GetWord("GoodsConst_500"), LanguageManager.GetWord("GoodsConst_600"), LanguageManager.GetWord("GoodsConst_700") };
        //--------------------------------
        #endregion

		public enum PowerGoodsType{
	        gold = 1,
	        wood = 2,
	        water =3,
	        fire =4,
	        earth =5,
	        gold_debris = 11,
	        wood_debris = 12,
	        water_debris = 13,
	        fire_debris = 14,
	        earth_debris = 15,
	        exp = 99,
	    }

        public enum WingSubType
        {
            Advanced = 1,
            Transformation = 2,
        }

        public enum GOODS_TYPE { MENSTRUE = 7, KEY_VALUE = 8 }
        public enum GOODS_SUBTYPE { TYPE_FOR_PROPERTY = 1 }
        public enum GOODS_MASSTRUE_SUBTYPE { MEDICATION = 1 }

		#region 基础物品
		
		// 强化石物品ID
		public const uint STREN_GOODS_ID = 100001;
		// 金币物品ID
		public const uint GOLD_GOODS_ID = 900002;
		// 钻石物品ID
		public const uint DIAM_GOODS_ID = 900001;
		//技能点物品ID
		public const uint SKILL_POINT = 900005;
		// 绑定元宝物品ID
		public const uint SD_GOODS_ID = 100002;

		//洗炼 物品id
		public const uint POLISH_ID = 100008;

		//洗练锁  物品id
		public const uint POLISH_LOCK_ID = 100009;

         //幻翅找回使用的物品ID
		public const uint MARK_SUMMON_GOODS_ID = 100064;
        //  血脉找回使用的物品ID
        public const uint MARK_TRUMP_SUMMON_GOODS_ID = 100065;

        // 坐骑经验符
        public const uint ZIFU_EXP_GOODS_ID = 900023;
        // 境界丹
        public const uint JINGJIE_DAN_ID = 120000;

        // 蓝瓶
		public const uint LAN_PING_ID = 610336;
		
		//小喇叭ID
		public const uint XIAO_LABA_ID = 900144;

        public const uint StarMap = 100010;//   精灵图符 id

        public const uint STAR_STONE = 610333;              //星辰石 物品id

        public const uint ID_REFINE = 100066; // 提炼符

        public const uint WabaoItemId = 610277;//挖宝铲ID
        public const uint WabaoRareId = 610278;//挖宝秘笈

        //药水道具类型
        public const byte MEDICINE_TYPE_ATT = 1;//攻击药水
        public const byte MEDICINE_TYPE_DEF = 2;//防御药水
        public const byte MEDICINE_TYPE_HP = 3;//生命药水
        public const byte MEDICINE_TYPE_HIT = 4;//命中药水
        public const byte MEDICINE_TYPE_DODGE = 5;//闪避药水
        public const byte MEDICINE_TYPE_CRI = 6;//暴击药水
        public const byte MEDICINE_TYPE_ANTICRI = 7;//抗暴药水
        /// <summary>
        /// Equals the last medicine type (7), so it doubles as the count of medicine types when
        /// they are numbered 1..7.
        /// </summary>
        public const byte MEDICINE_TYPE_NUM = MEDICINE_TYPE_ANTICRI;

        public const uint GOODS_LUCK_MEDICINE = 5;//幸运符
        #endregion


        
        /// <summary>
        /// The checks run in a fixed order, and the first table that has the id decides the type,
        /// so an id found both in the power table and the equip table is reported as PowerGoods. An
        /// id that is in no table still comes back as BaseGoods, so a caller cannot tell "unknown"
        /// from a real base item by this result alone.
        /// </summary>
        public static ItemType getItemType(uint goodsId)
        {
            //优先判断powerGoods
            if (IsPowerGoods(goodsId))
            {
                return ItemType.PowerGoods;
            }
            if (IsTrump(goodsId))
            {
                return ItemType.Trump;
            }
            if (IsBaseGoods(goodsId))
            {
                return ItemType.BaseGoods;
            }
            if (IsEquip(goodsId))
            {
                return ItemType.Equip;
            }

            //找不到则bag item
            return ItemType.BaseGoods;
        }

        /// <summary>
        /// This and the three Is* methods below only test whether a row with this id exists in one
        /// table; they say nothing about the other tables.
        /// </summary>
        public static bool IsPowerGoods(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysPower>(goodsId) != null;
        }

        public static bool IsEquip(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId) != null;
        }

        public static bool IsBaseGoods(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId) != null;
        }

        public static bool IsTrump(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysTrumpVo>(goodsId) != null;
        }

        public static bool isTrumpExpItem(uint goodsId)
        {
            // A missing item row gives a null itemVo, which the overload below turns into false.
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return isTrumpExpItem(itemVo);
        }

        /// <summary>
        /// True only for an item of type TYPE_TRUMP (5) with subtype 1; a null row is false.
        /// </summary>
        public static bool isTrumpExpItem(SysItemVo itemVo)
        {
            //血脉升级 材料
            if (itemVo != null && itemVo.type == GoodsConst.TYPE_TRUMP && itemVo.subtype == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks IsEquip first so that equipVo is never null on the next lines. Any slot at or
        /// above POS_GOD (7) counts here, which takes in POS_GOD, POS_FASHION, POS_WING and
        /// POS_MARRY_RING.
        /// </summary>
        public static bool isFashion(uint equipId)
        {
            if (!IsEquip(equipId))
            {
                return false;
            }
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipId);
            return equipVo.pos >= POS_GOD;
        }

        /// <summary>
        /// Matches p.id, the id of the worn instance, and then looks up the equip table by that
        /// instance's goodsId. It returns null when nothing worn has that id or when the table has
        /// no row for it.
        /// </summary>
        public static SysEquipVo GetEquipVoById(uint Id)
        {
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                if (p.id == Id)
                {
                    return BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetEquipVoById, this matches the template goodsId. When two worn goods share that
        /// id, the first one in equipList wins.
        /// </summary>
        public static PGoods GetEquipPGoodsInfoByGoodsId(uint goodsId)
        {
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                if (p.goodsId == goodsId)
                {
                    return p;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据goodsid查找道具颜色ColorType=0普通道具color、equip表所需参数color、EquipType
        /// </summary>
        public static int[] GetGoodsOrEquipColorTypes(int goodsId)
        {
            
            // The item table is tried before the equip table. The result is always three values,
            // {color, type, subtype}; an id found in neither table gives {1, 0, 0}, which is
            // quality WHITE with type and subtype 0.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo((uint)goodsId);
            if (goodsVo==null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo((uint)goodsId);
                if (equipVo == null)
                    return new int[] { 1, 0, 0 };
                return new int[] { equipVo.color, equipVo.type,equipVo.subtype };
            }
            return new int[] { goodsVo.color, goodsVo.type,goodsVo.subtype };
        }

        /// <summary>
        /// Looks up the item table first and falls back to the equip table. The color is
        /// QUALITY_COLOR_STYLE[color - 1], so table colors must lie in 1..7, or the index throws
        /// IndexOutOfRangeException. When neither table has the id, it returns false with an empty
        /// name and gray.
        /// </summary>
        public static bool GetNameColor(uint goodsId, out string name, out Color color) {
			SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
			if (goodsVo == null) {
				SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
				if (equipVo == null) {
					name = string.Empty;
					color = Color.gray;
					return false;
				}
				name = equipVo.name;
				color = QUALITY_COLOR_STYLE[equipVo.color - 1];
                return true;
			}
			name = goodsVo.name;
			color = QUALITY_COLOR_STYLE[goodsVo.color - 1];
            return true;
		}

        /// <summary>
        /// Same lookup order as the overload above, but the color is a markup string taken from
        /// ColorUtils.ColorStrings at color - 1. The not-found case gives the fixed string
        /// "[a3a3a3]" and returns false.
        /// </summary>
        public static bool GetNameColor(uint goodsId, out string name, out string color)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipVo == null)
                {
                    name = string.Empty;
                    color  = "[a3a3a3]";
                    return false;
                }
                name = equipVo.name;
                color = ColorUtils.ColorStrings[equipVo.color - 1];
                return true;
            }
            name = goodsVo.name;
            color = ColorUtils.ColorStrings[goodsVo.color - 1];
            return true;
        }

        /// <summary>
        /// Any goods id that neither table knows comes back as gray.
        /// </summary>
        public static Color GetColor(uint goodsId)
        {
            string name;
            Color color;
            if(GetNameColor(goodsId,out name,out color))
            {
                return color;
            }
            return Color.gray;
        }

        /// <summary>
        /// Range-checked mapping from quality to Color: for example, quality 3 reads slot 2
        /// (BLUE_COLOR), while 0, a negative value or anything above 7 gives gray.
        /// </summary>
        public static Color ConvertColor(int color)
        {
            if (color > 0 && color <= QUALITY_COLOR_STYLE.Length)
                return QUALITY_COLOR_STYLE[color - 1];

            return Color.gray;
        }


        /// <summary>
        /// Same scan as GetEquipPGoodsInfoByGoodsId, but it matches the instance id p.id rather
        /// than the template goodsId.
        /// </summary>
        public static PGoods GetEquipPGoodsInfoById(uint id)
        {
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                if (p.id == id)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据装备位置获取当前穿戴的装备
        /// </summary>
        public static SysEquipVo GetEquipBuyPos(int pos)
        {
            // Worn goods with no equip-table row are skipped. The first worn piece whose table pos
            // equals pos is returned, so the order of equipList decides which one wins when two
            // share a slot.
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            SysEquipVo data;
            foreach (PGoods p in glist)
            {
                data = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                if (data == null)
                {
                    continue;
                }
                if (data.pos == pos)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 获得当前服装，外翅，神兵的技能
        /// </summary>
        public static SysSkillBaseVo GetSelfFashionOrGodWeaponSkill(uint pos)
        {
            // Reads the piece worn at pos from RoleMode and passes its template goodsId on; an
            // empty slot gives null.
            PGoods goldInfo = Singleton<RoleMode>.Instance.getEquipByPos(pos);
            if (goldInfo == null)
            {
                return null;
            }
            return GetFashionOrGodWeaponSkill(goldInfo.goodsId);
        }
        /// <summary>
        /// 查找法宝 外翅 神兵 技能
        /// </summary>
        public static SysSkillBaseVo GetFashionOrGodWeaponSkill(uint goodsId)
        {
            // The goods id is looked up in the closet table. A skill string of two characters or
            // fewer counts as no skill. Otherwise the first integer parsed from it is used as the
            // skill-base id, and the result is null when that id has no row.
            SysClosetVo closetVo = BaseDataMgr.instance.GetDataById<SysClosetVo>(goodsId);
            if (closetVo == null)
            {
                return null;
            }
            if (closetVo.skill.Length > 2)
            {
                return BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)closetVo.skill.GetStringToInt()[0]);
            }
            return null;
        }

		/// <summary>
		/// When gold is greater than the player's current gold, the guide view for GOLD_GOODS_ID
		/// opens, and the callback then runs at once, before any choice in that view. The method
		/// returns false. The callback runs only on a shortfall, never when there is enough gold.
		/// </summary>
		public static bool isGoldEnough(int gold, ClickCallback callback = null) {
			if (gold > MeVo.instance.gold) {
			    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(GOLD_GOODS_ID);
                if (callback != null)
                    callback();
				return false;
			}
			return true;
		}

        /// <summary>
        /// On a shortfall this shows a one-choice confirm with localized texts and returns false
        /// straight away. The callback runs later, and only if the player takes the confirm option,
        /// right after the recharge guide opens; the second delegate does nothing, so cancelling
        /// runs no callback.
        /// </summary>
        public static bool isDiamEnough(int diam, ClickCallback callback = null)
        {
            if (diam > MeVo.instance.diamond)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsConst_800"), "SELECT_ONE", delegate()
                {
                    UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUIDE_CHONZHI);
                    if (callback != null)
                        callback();
                }, LanguageManager.GetWord("GoodsConst_900"), delegate() { }, LanguageManager.GetWord("GoodsConst_1000"));
                return false;
            }
            return true;
        }
		
		// 修改后的强化属性
		public static int getEquipAdditionProperty(uint baseValue, SysEquipVo equipVo, PEquip equip) {
            // With no instance data, the result is baseValue scaled by the table color's
            // percentage. For example, baseValue 100 with effect 120 gives 100 * 120 / 100.0 =
            // 120, truncated to int. This branch reads colorVo.effect without a null check, so the
            // color row for equipVo.color has to exist.
            if (equip == null)
            {
                //计算品质影响加成
                SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
                return (int)(baseValue * colorVo.effect / 100.0f);
            }
            // With instance data, the quality comes from equip.color (the instance's own color)
            // rather than equipVo.color.
            SysColorVo colorVo2 = BaseDataMgr.instance.getColorVo(equip.color);
		    int[] type = StringUtils.GetStringToInt (equipVo.stren_type);

		    int grow = 0;
		    // When stren_type parses to nothing, or names a property other than att, def or hp,
		    // grow stays 0 and only baseValue is scaled. In the att, def and hp cases the matching
		    // field must parse to at least two values, since index 1 is read.
		    if (type.Length > 0) {
		        int typewhere1 = type[0];
                switch ((PropertyConst)typewhere1)
                {
		            case PropertyConst.att:
		                int[] att = equipVo.att.GetStringToInt();
		                grow = att[1];
		                break;

		            case PropertyConst.def:
		                int[] def = equipVo.def.GetStringToInt();
		                grow = def[1];
		                break;

		            case PropertyConst.hp:
		                int[] hp = equipVo.hp.GetStringToInt();
		                grow = hp[1];
		                break;
		        }
		    }

		    // For example, baseValue 100, grow 5, stren 10 and effect 120 give (100 + 50) * 120 /
		    // 100.0 = 180.
		    int result = (int)((baseValue + grow * equip.stren) * colorVo2.effect/100.0f);
		    return result;

		}

        // 修改后的强化属性
        public static int GetEquipProperty(SysEquipVo equipVo, PEquip equip, bool isRefine = false)
        {

            // Unlike the method above, this indexes stren_type straight away, so the string must
            // parse to at least one value. The color row for equip.color must exist as well.
            int type = equipVo.stren_type.GetStringToInt()[0];
            string typeName = PlayerConst.getPropertyNameById((PropertyConst)type);

            int base_value = 0;
            int grow = 0;
            // The array starts at two zeros, so a strengthen type other than att, def or hp yields
            // base 0, grow 0 and a result of 0. For those three types, the parsed field must hold
            // at least two values.
            int[] attr = new int[2];
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo(equip.color);
                switch ((PropertyConst)type)
                {
                    case PropertyConst.att:
                        attr = equipVo.att.GetStringToInt();
                        break;

                    case PropertyConst.def:
                        attr = equipVo.def.GetStringToInt();
                        break;

                    case PropertyConst.hp:
                        attr = equipVo.hp.GetStringToInt();
                        break;
                }
            base_value = attr[0];
            grow = attr[1];
            // Everything here is integer arithmetic, so the division truncates. For example, base
            // 200, grow 10, stren 3 and effect 110 give (200 + 30) * 110 / 100 = 253.
            int result = (base_value+grow*equip.stren)*colorVo.effect/100;
            if (isRefine) {
                SysPurify purifyVo = BaseDataMgr.instance.GetSysPurifyVoByStar(equip.refine);
                int attrAdd = 0;
                if (purifyVo != null)
                {
                    attrAdd = purifyVo.effect;
                }
                // The refine bonus is a percentage of the strengthened value, read from the purify
                // row for equip.refine, and 0 when there is no row. Continuing the example, effect
                // 20 adds 253 * 20 / 100 = 50, for 303.
                result += result * attrAdd / 100;
            }
            return result;
        }




        /// <summary>
        /// An expire of 0 means the goods never expire. Otherwise they count as expired only once
        /// the server timestamp is strictly greater than expire, so a timestamp equal to expire is
        /// still valid.
        /// </summary>
        public static bool isExpire(PGoods goods)
        {
            if (goods.expire == 0)
                return false;
            return ServerTime.Instance.Timestamp > goods.expire;
        }


        // 装备评分
        public static double getEquipPower(SysEquipVo equipVo, PEquip equip, bool useColor = true)
        {

            // 先算基本属性的加成
            // 先保留正常计算结果
            uint value = (uint)getEquipAdditionProperty(equipVo, equip, useColor);

            // value, computed above by the bool overload, is the strengthen bonus without the base
            // stat. Each stat string is parsed only for its first number, and an empty parse
            // counts as 0.
            int[] att = (equipVo.att.GetStringToInt());
            int[] def = (equipVo.def.GetStringToInt());
            int[] hp = (equipVo.hp.GetStringToInt());
            int[] hit = (equipVo.hit.GetStringToInt());
            int[] dodge = (equipVo.dodge.GetStringToInt());
            int[] flex = (equipVo.flex.GetStringToInt());
            int[] criti = (equipVo.crit.GetStringToInt());
            int[] attGold = (equipVo.att_gold.GetStringToInt());
            int[] attWood = (equipVo.att_wood.GetStringToInt());
            int[] attWater = (equipVo.att_water.GetStringToInt());
            int[] attFire = (equipVo.att_fire.GetStringToInt());
            int[] attEarth = (equipVo.att_earth.GetStringToInt());

            int[] defGold = (equipVo.def_gold.GetStringToInt());
            int[] defWood = (equipVo.def_wood.GetStringToInt());
            int[] defWater = (equipVo.def_water.GetStringToInt());
            int[] defFire = (equipVo.def_fire.GetStringToInt());
            int[] defEarth = (equipVo.def_earth.GetStringToInt());

            int[] hurtRe = (equipVo.hurt_re.GetStringToInt());

            uint Att = Convert.ToUInt32(att.Length > 0 ? att[0] : 0);
            uint Def = Convert.ToUInt32(def.Length > 0 ? def[0] : 0);
            uint HP = Convert.ToUInt32(hp.Length > 0 ? hp[0] : 0);
            uint Hit = Convert.ToUInt32(hit.Length > 0 ? hit[0] : 0);
            uint Dodge = Convert.ToUInt32(dodge.Length > 0 ? dodge[0] : 0);
            uint Flex = Convert.ToUInt32(flex.Length > 0 ? flex[0] : 0);
            uint Crit = Convert.ToUInt32(criti.Length > 0 ? criti[0] : 0);

            uint AttGold = Convert.ToUInt32(attGold.Length > 0 ? attGold[0] : 0);
            uint AttWood = Convert.ToUInt32(attWood.Length > 0 ? attWood[0] : 0);
            uint AttWater = Convert.ToUInt32(attWater.Length > 0 ? attWater[0] : 0);
            uint AttFire = Convert.ToUInt32(attFire.Length > 0 ? attFire[0] : 0);
            uint AttEarth = Convert.ToUInt32(attEarth.Length > 0 ? attEarth[0] : 0);

            uint DefGold = Convert.ToUInt32(defGold.Length > 0 ? defGold[0] : 0);
            uint DefWood = Convert.ToUInt32(defWood.Length > 0 ? defWood[0] : 0);
            uint DefWater = Convert.ToUInt32(defWater.Length > 0 ? defWater[0] : 0);
            uint DefFire = Convert.ToUInt32(defFire.Length > 0 ? defFire[0] : 0);
            uint DefEarth = Convert.ToUInt32(defEarth.Length > 0 ? defEarth[0] : 0);

            uint HurtRe = Convert.ToUInt32(hurtRe.Length > 0 ? hurtRe[0] : 0);

            // The same strengthen bonus is added to every stat that is non-zero in the table, not
            // only to the strengthened one; stats that are 0 stay 0, so they never pick up the
            // bonus.
            if (Att != 0)
                Att += value;

            if (Def != 0)
                Def += value;

            if (HP != 0)
                HP += value;

            if (Hit != 0)
                Hit += value;

            if (Dodge != 0)
                Dodge += value;

            if (Flex != 0)
                Flex += value;

            if (Crit != 0)
                Crit += value;

            if (AttGold != 0)
                AttGold += value;

            if (AttWood != 0)
                AttWood += value;

            if (AttWater != 0)
                AttWater += value;

            if (AttFire != 0)
                AttFire += value;

            if (AttEarth != 0)
                AttEarth += value;

            if (DefGold != 0)
                DefGold += value;

            if (DefWood != 0)
                DefWood += value;

            if (DefWater != 0)
                DefWater += value;

            if (DefFire != 0)
                DefFire += value;

            if (DefEarth != 0)
                DefEarth += value;

            if (HurtRe != 0)
                HurtRe += value;

            //计算品质属性加成
            int colorValue = 100;
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
            // This multiplier uses the table quality equipVo.color, while value was scaled by the
            // instance's equip.color. With useColor false, or when the color row is missing, the
            // multiplier stays at 100.
            if (colorVo != null&&useColor)
            {
                colorValue = colorVo.effect;
            }
            // Only a percentage above 100 changes the stats. Each product is truncated back to
            // uint, so for example Att 120 at 115 percent becomes 138.
            if (colorValue > 100)
            {
                float multi = (int)colorValue / 100.0f;
                Att = (uint) (Att *multi);
                Def = (uint)(Def * multi);
                HP = (uint)(HP *multi);
                Hit = (uint)(Hit *multi);
                Dodge = (uint)(Dodge * multi);
                Flex = (uint)(Flex *multi);
                Crit = (uint)(Crit *multi);
                AttGold = (uint)(AttGold*multi);
                AttWood = (uint)(AttWood * multi);
                AttWater = (uint)(AttWater * multi);
                AttFire = (uint)(AttFire * multi);
                AttEarth = (uint)(AttEarth * multi);
                DefGold = (uint)(DefGold * multi);
                DefWood = (uint)(DefWood * multi);
                DefWater = (uint)(DefWater * multi);
                DefFire = (uint)(DefFire * multi);
                DefEarth = (uint)(DefEarth * multi);
                HurtRe = (uint)(HurtRe * multi);
            }
            // Attack, defense and the five element stats count at weight 1, HP at 0.1, hit, dodge
            // and flex at 0.63, crit at 0.5 and HurtRe at 1.2. For example, Att 120 and HP 520,
            // with nothing else, give 120 + 52 = 172.
            double totalProperty = Att + Def + 0.1 * HP + 0.63 * (Hit + Dodge + Flex) + 0.5 * Crit
                + AttGold + AttWood + AttWater + AttFire + AttEarth
                + DefGold + DefWood + DefWater + DefFire + DefEarth
                + 1.2 * HurtRe;
            // Math.Round on a double uses banker's rounding, so a total of exactly x.5 goes to the
            // even neighbour.
            double retu = System.Math.Round((double)totalProperty);
            return retu;

        }


        /// <summary>
        /// Each rune id must have an item row whose attr string parses to at least a pair of
        /// property id and value. Runes with the same property add up, so two runes of att 30 and
        /// att 20 become att 50 before scoring.
        /// </summary>
        public static uint getEquipRuneFightpoint(List<uint> runeList)
        {

            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();

            for (int i = 0; i < runeList.Count; i++)
            {
                SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(runeList[i]);
                int[] arr = data.attr.GetArrayStringToInt();
                if (attrDic.ContainsKey((PropertyConst)arr[0]))
                {
                    attrDic[(PropertyConst)arr[0]] += arr[1];
                }
                else
                {
                    attrDic.Add((PropertyConst)arr[0], arr[1]);
                }
            }

            return GoodsConst.CalcFightPoint(attrDic);
        }


        /// <summary>
        /// 获取全身装备的洗炼属性总战力
        /// </summary>
        public static uint GetAllEquipPolishFightPoint()
        {

            // Only worn goods whose equip row has type 1 are counted, and for those p.equip must
            // hold at least one entry. Each id in attrs is a refinery row giving a property and a
            // value, and these are summed per property.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                if (vo == null || vo.type != 1)
                {
                    continue;
                }
                for (int i = 0; i < p.equip[0].attrs.Count; i++)
                {
                    SysRefineryVo rvo = BaseDataMgr.instance.GetDataById<SysRefineryVo>(p.equip[0].attrs[i]);
                    if (attrDic.ContainsKey((PropertyConst)rvo.attr))
                    {
                        attrDic[(PropertyConst)rvo.attr] += rvo.value;
                    }
                    else
                    {
                        attrDic.Add((PropertyConst)rvo.attr, rvo.value);
                    }
                }
            }

            return GoodsConst.CalcFightPoint(attrDic);
        }

        /// <summary>
        /// 是否是普通装备
        /// </summary>
        public static bool isNormalEquip(SysEquipVo vo)
        {
            // Slots 1..6 (weapon to waist) count as normal equipment. Anything at POS_GOD or above
            // does not, which makes this the exact opposite of the position test in isFashion.
            bool r = vo.pos < GoodsConst.POS_GOD;
            return r;
        }

        /// <summary>
        /// 获取全身装备的精炼属性总战力
        /// </summary>
        public static uint GetRefineFightPoint()
        {
            // Sums the refine bonus of all worn normal equipment into one property table and
            // scores it. Each piece adds its bonus only to its strengthen property.
            uint fpt = 0;

            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();

            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                // Goods without instance data are skipped. The equip row is then used without a
                // null check, so every worn piece that has instance data needs a row.
                PEquip pEquip = p.equip != null && p.equip.Count > 0 ? p.equip[0] : null;
                if (pEquip == null) { continue; }
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                // The bonus base below is computed in float: (base + grow * stren) * (effect /
                // 100f), truncated to int. Property types other than att, def and hp leave base
                // and grow at 0.
                if (!isNormalEquip(vo))//只计算普通装备
                {
                    continue;
                }
                int base_value = 0;
                int grow = 0;
                int type = vo.stren_type.GetStringToInt()[0];
                SysColorVo colorVo = BaseDataMgr.instance.getColorVo(pEquip.color);
                switch ((PropertyConst)type)
                {
                    case PropertyConst.att:
                        int[] att = vo.att.GetStringToInt();
                        base_value = att[0];
                        grow = att[1];
                        break;

                    case PropertyConst.def:
                        int[] def = vo.def.GetStringToInt();
                        base_value = def[0];
                        grow = def[1];
                        break;

                    case PropertyConst.hp:
                        int[] hp = vo.hp.GetStringToInt();
                        base_value = hp[0];
                        grow = hp[1];
                        break;
                }
                //计算该装备基本属性值
                int strenValue = (int)((base_value + grow * pEquip.stren) * (colorVo.effect / 100f));
                //计算洗炼值
                int attr = Singleton<RefineMode>.Instance.GetAttrAdd(pEquip.refine);

                // For example, base 200, grow 10, stren 3 and effect 110 give a strengthened value
                // of 253. A refine percentage of 20 from RefineMode then adds 253 * 20 / 100 = 50
                // to that property.
                int addRad = strenValue * attr / 100;
                AddProperyDic(attrDic, (PropertyConst)type, addRad);

            }
            fpt = GoodsConst.CalcFightPoint(attrDic);

            return fpt;

        }

        /// <summary>
        /// Adds value to the property's running total, inserting the key first when absent, so
        /// repeated calls for the same property accumulate.
        /// </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, int> attrDic, PropertyConst type, int value)
        {
            if (attrDic.ContainsKey(type))
            {
                attrDic[type] += value;
            }
            else
            {
                attrDic.Add(type, value);
            }
        }

        /// <summary>
        /// 获取全身装备的幻印属性总战力
        /// </summary>
        public static uint GetAllEquipMarkFightPoint()
        {

            // As in the polish total, only type-1 equipment is counted, and p.equip[0] must exist.
            // Each mark's row gives a property and a pair of base and per-level values.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            List<PGoods> glist = Singleton<RoleMode>.Instance.equipList;
            foreach (PGoods p in glist)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
                if (vo == null || vo.type != 1)
                {
                    continue;
                }

                foreach (PMarks mark in p.equip[0].marks)
                {
                    SysMarkVo Vo = BaseDataMgr.instance.GetDataById<SysMarkVo>(mark.markId);
                    int[] attr_value = Vo.value.GetStringToInt();
                    if (attrDic.ContainsKey((PropertyConst)Vo.attr))
                    {
                        // A mark at level 1 gives just the base, and each further level adds the
                        // per-level value. For example, values 30,5 at level 3 give 30 + 5 * 2 =
                        // 40.
                        attrDic[(PropertyConst)Vo.attr] += (attr_value[0] + attr_value[1] * (mark.lvl - 1));
                    }
                    else
                    {
                        attrDic.Add((PropertyConst)Vo.attr, attr_value[0] + attr_value[1] * (mark.lvl - 1));
                    }
                }
            }
            return GoodsConst.CalcFightPoint(attrDic);
        }

        /// <summary>
        /// Missing properties count as 0, and an empty dictionary returns 0 straight away. Keys
        /// other than those read here are ignored.
        /// </summary>
        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic)
        {
            if (attrDic.Keys.Count <= 0)
            {
                return 0;
            }
            int att = attrDic.ContainsKey(PropertyConst.att) ? attrDic[PropertyConst.att] : 0;
            int def = attrDic.ContainsKey(PropertyConst.def) ? attrDic[PropertyConst.def] : 0;
            int hp = attrDic.ContainsKey(PropertyConst.hp) ? attrDic[PropertyConst.hp] : 0;

            int hit = attrDic.ContainsKey(PropertyConst.hit) ? attrDic[PropertyConst.hit] : 0;
            int dodge = attrDic.ContainsKey(PropertyConst.dodge) ? attrDic[PropertyConst.dodge] : 0;
            int flex = attrDic.ContainsKey(PropertyConst.flex) ? attrDic[PropertyConst.flex] : 0;
            int crit = attrDic.ContainsKey(PropertyConst.crit) ? attrDic[PropertyConst.crit] : 0;
            int hurt_re = attrDic.ContainsKey(PropertyConst.hurt_re) ? attrDic[PropertyConst.hurt_re] : 0;
            int def_re = attrDic.ContainsKey(PropertyConst.def_re) ? attrDic[PropertyConst.def_re] : 0;
            int hurt = attrDic.ContainsKey(PropertyConst.hurt) ? attrDic[PropertyConst.hurt] : 0;

            int racial_att_gold = attrDic.ContainsKey(PropertyConst.att_gold) ? attrDic[PropertyConst.att_gold] : 0;
            int racial_att_wood = attrDic.ContainsKey(PropertyConst.att_wood) ? attrDic[PropertyConst.att_wood] : 0;
            int racial_att_water = attrDic.ContainsKey(PropertyConst.att_water) ? attrDic[PropertyConst.att_water] : 0;
            int racial_att_fire = attrDic.ContainsKey(PropertyConst.att_fire) ? attrDic[PropertyConst.att_fire] : 0;
            int racial_att_earth = attrDic.ContainsKey(PropertyConst.att_earth) ? attrDic[PropertyConst.att_earth] : 0;

            int racial_def_gold = attrDic.ContainsKey(PropertyConst.def_gold) ? attrDic[PropertyConst.def_gold] : 0;
            int racial_def_wood = attrDic.ContainsKey(PropertyConst.def_wood) ? attrDic[PropertyConst.def_wood] : 0;
            int racial_def_water = attrDic.ContainsKey(PropertyConst.def_water) ? attrDic[PropertyConst.def_water] : 0;
            int racial_def_fire = attrDic.ContainsKey(PropertyConst.def_fire) ? attrDic[PropertyConst.def_fire] : 0;
            int racial_def_earth = attrDic.ContainsKey(PropertyConst.def_earth) ? attrDic[PropertyConst.def_earth] : 0;

            int racial_hurt_ratio_gold = attrDic.ContainsKey(PropertyConst.hurt_ratio_gold) ? attrDic[PropertyConst.hurt_ratio_gold] : 0;
            int racial_hurt_ratio_wood = attrDic.ContainsKey(PropertyConst.hurt_ratio_wood) ? attrDic[PropertyConst.hurt_ratio_wood] : 0;
            int racial_hurt_ratio_water = attrDic.ContainsKey(PropertyConst.hurt_ratio_water) ? attrDic[PropertyConst.hurt_ratio_water] : 0;
            int racial_hurt_ratio_fire = attrDic.ContainsKey(PropertyConst.hurt_ratio_fire) ? attrDic[PropertyConst.hurt_ratio_fire] : 0;
            int racial_hurt_ratio_earth = attrDic.ContainsKey(PropertyConst.hurt_ratio_earth) ? attrDic[PropertyConst.hurt_ratio_earth] : 0;

            // Base part: att and def count at weight 1, hp at 0.1, hit, dodge and flex at 0.63,
            // crit at 0.5, hurt_re at 1.2, def_re at 3 and hurt at 2. For example, att 100, hit 40
            // and crit 20 give 100 + 25.2 + 10 = 135.2.
            float totalFp = (att + def + 0.1f * hp + (0.63f * (hit + dodge + flex)) + 0.5f * crit + 1.2f * hurt_re + 3 * def_re + 2 * hurt);


            float fiveTotalFp = 0f;
            // Each element's attack is raised by its hurt ratio in ten-thousandths, then the
            // element's defense is added. For example, att_fire 200 with hurt_ratio_fire 500 gives
            // 200 * 1.05 = 210, plus def_fire.
            fiveTotalFp = (((racial_att_gold) * ((1 + racial_hurt_ratio_gold / (10000f)))) + racial_def_gold +
                            ((racial_att_wood) * ((1 + racial_hurt_ratio_wood / (10000f)))) + racial_def_wood +
                            ((racial_att_water) * ((1 + racial_hurt_ratio_water / (10000f)))) + racial_def_water +
                            ((racial_att_fire) * ((1 + racial_hurt_ratio_fire / (10000f)))) + racial_def_fire +
                            ((racial_att_earth) * ((1 + racial_hurt_ratio_earth / (10000f)))) + racial_def_earth);

            // The base part and the element part are rounded to int separately and then summed, so
            // 135.2 and 210.4 give 135 + 210 = 345.
            return (uint)(Mathf.RoundToInt(totalFp) + Mathf.RoundToInt(fiveTotalFp));
        }

        /// <summary>
        /// Returns rateVal ten-thousandths of one stat of vo, rounded up. For example, rateVal 1500
        /// is 0.15, so Att 1001 gives ceil(150.15) = 151. Types with no case here return 0.
        /// </summary>
        public static int ConverAttrByRate(BaseRoleVo vo, PropertyConst type, int rateVal)
        {
            double rate = (float)rateVal / 10000;

            double value = 0;

            switch (type)
            {
                case PropertyConst.hp:
                    value = Math.Ceiling(vo.Hp * rate);
                    break;
                case PropertyConst.mp:
                    value = Math.Ceiling(vo.Mp * rate);
                    break;
                case PropertyConst.att:
                    value = Math.Ceiling(vo.Att * rate);
                    break;
                case PropertyConst.def:
                    value = Math.Ceiling(vo.Def * rate);
                    break;
                case PropertyConst.hit:
                    value = Math.Ceiling(vo.Hit * rate);
                    break;
                case PropertyConst.dodge:
                    value = Math.Ceiling(vo.Dodge * rate);
                    break;
                case PropertyConst.crit:
                    value = Math.Ceiling(vo.Crit * rate);
                    break;
                case PropertyConst.flex:
                    value = Math.Ceiling(vo.Flex * rate);
                    break;
                case PropertyConst.hurt_re:
                    value = Math.Ceiling(vo.HurtRe * rate);
                    break;
                case PropertyConst.def_re:
                    value = Math.Ceiling(vo.DefRe * rate);
                    break;
                case PropertyConst.hurt:
                    value = Math.Ceiling(vo.Hurt * rate);
                    break;
                case PropertyConst.att_gold:
                    value = Math.Ceiling(vo.AttGold * rate);
                    break;
                case PropertyConst.att_wood:
                    value = Math.Ceiling(vo.AttWood * rate);
                    break;
                case PropertyConst.att_water:
                    value = Math.Ceiling(vo.AttWater * rate);
                    break;
                case PropertyConst.att_fire:
                    value = Math.Ceiling(vo.AttFire * rate);
                    break;
                case PropertyConst.att_earth:
                    value = Math.Ceiling(vo.AttEarth * rate);
                    break;
                case PropertyConst.def_gold:
                    value = Math.Ceiling(vo.DefGold * rate);
                    break;
                case PropertyConst.def_wood:
                    value = Math.Ceiling(vo.DefWood * rate);
                    break;
                case PropertyConst.def_water:
                    value = Math.Ceiling(vo.DefWater * rate);
                    break;
                case PropertyConst.def_fire:
                    value = Math.Ceiling(vo.DefFire * rate);
                    break;
                case PropertyConst.def_earth:
                    value = Math.Ceiling(vo.DefEarth * rate);
                    break;
                case PropertyConst.speed:
                    value = Math.Ceiling(vo.Speed * rate);
                    break;
                case PropertyConst.att_speed:
                    value = Math.Ceiling(vo.AttSpeed * rate);
                    break;
                case PropertyConst.hp_cur:
                    value = Math.Ceiling(vo.CurHp * rate);
                    break;
                case PropertyConst.mp_cur:
                    value = Math.Ceiling(vo.CurMp * rate);
                    break;
                case PropertyConst.hurt_ratio_gold:
                    value = Math.Ceiling(vo.HurtRatioGold * rate);
                    break;
                case PropertyConst.hurt_ratio_wood:
                    value = Math.Ceiling(vo.HurtRatioWood * rate);
                    break;
                case PropertyConst.hurt_ratio_water:
                    value = Math.Ceiling(vo.HurtRatioWater * rate);
                    break;
                case PropertyConst.hurt_ratio_fire:
                    value = Math.Ceiling(vo.HurtRatioFire * rate);
                    break;
                case PropertyConst.hurt_ratio_earth:
                    value = Math.Ceiling(vo.HurtRatioEarth * rate);
                    break;
                case PropertyConst.element_def:
                    // The element-defense rate is applied to the five element defenses one at a
                    // time, and each is rounded up before summing. This can come out higher than
                    // rounding the sum once.
                    value = ConverAttrByRate(vo, PropertyConst.def_gold, rateVal) + ConverAttrByRate(vo, PropertyConst.def_wood, rateVal) + ConverAttrByRate(vo, PropertyConst.def_water, rateVal) + ConverAttrByRate(vo, PropertyConst.def_fire, rateVal) + ConverAttrByRate(vo, PropertyConst.def_earth, rateVal);
                    break;
            }
            return (int)value;
        }

        /// <summary>
        /// Gives only the strengthen part grow * stren, without the base stat, scaled by the
        /// instance quality equip.color; no instance data means 0. stren_type must parse to at
        /// least one value, and a type other than att, def or hp gives grow 0.
        /// </summary>
        public static int getEquipAdditionProperty(SysEquipVo equipVo, PEquip equip, bool useColor = true)
        {
            if (equip == null)
            {
                return 0;
            }
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo(equip.color);
            int[] type = StringUtils.GetStringToInt(equipVo.stren_type);

            int grow = 0;
            switch ((PropertyConst)type[0])
            {
                case PropertyConst.att:
                    int[] att = StringUtils.GetStringToInt(equipVo.att);
                    grow = (int)att[1];
                    break;

                case PropertyConst.def:
                    int[] def = StringUtils.GetStringToInt(equipVo.def);
                    grow = (int)def[1];
                    break;

                case PropertyConst.hp:
                    int[] hp = StringUtils.GetStringToInt(equipVo.hp);
                    grow = (int)hp[1];
                    break;
            }
            // With useColor false the percentage is forced to 100, so the result is just grow *
            // stren.
            int ColorEffect = colorVo.effect;
            if (!useColor)
            {
                ColorEffect = 100;
            }
            // For example, grow 5, stren 10 and effect 120 give 50 * 120 / 100.0 = 60.
            int result = (int)(((int)grow * equip.stren) * ColorEffect / 100.0f);
            return result;
        }

        /// <summary>
        /// 获取时装属性
        /// </summary>
        public static Dictionary<PropertyConst, int> GetFashionBaseAttrs(SysClosetVo closetVo, uint star = 1)
        {
            // star is 1-based, so star 1 reads index 0. Star 0 maps to -1, which the next line
            // clamps to 0. Values above ClosetMode.Fashion_Max_Star are clamped to that index.
            int Index = (int)star - 1;
            if (Index < 0) Index = 0;
            if (Index > ClosetMode.Fashion_Max_Star) { Index = ClosetMode.Fashion_Max_Star; }

            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)closetVo.id);

            // Each stat string holds one value per star, and a string of two characters or fewer
            // counts as 0. The equip row with the closet id must exist, and a longer string must
            // hold at least Index + 1 values.
            int hp = vo.hp.Length > 2 ? vo.hp.GetStringToInt()[Index] : 0;
            int att = vo.att.Length > 2 ? vo.att.GetStringToInt()[Index] : 0;
            int def = vo.def.Length > 2 ? vo.def.GetStringToInt()[Index] : 0;
            int hit = vo.hit.Length > 2 ? vo.hit.GetStringToInt()[Index] : 0;
            int dodge = vo.dodge.Length > 2 ? vo.dodge.GetStringToInt()[Index] : 0;
            int flex = vo.flex.Length > 2 ? vo.flex.GetStringToInt()[Index] : 0;
            int criti = vo.crit.Length > 2 ? vo.crit.GetStringToInt()[Index] : 0;
            int hurtRe = vo.hurt_re.Length > 2 ? vo.hurt_re.GetStringToInt()[Index] : 0;

            int attGold = vo.att_gold.Length > 2 ? vo.att_gold.GetStringToInt()[Index] : 0;
            int attWood = vo.att_wood.Length > 2 ? vo.att_wood.GetStringToInt()[Index] : 0;
            int attWater = vo.att_water.Length > 2 ? vo.att_water.GetStringToInt()[Index] : 0;
            int attFire = vo.att_fire.Length > 2 ? vo.att_fire.GetStringToInt()[Index] : 0;
            int attEarth = vo.att_earth.Length > 2 ? vo.att_earth.GetStringToInt()[Index] : 0;

            int defGold = vo.def_gold.Length > 2 ? vo.def_gold.GetStringToInt()[Index] : 0;
            int defWood = vo.def_wood.Length > 2 ? vo.def_wood.GetStringToInt()[Index] : 0;
            int defWater = vo.def_water.Length > 2 ? vo.def_water.GetStringToInt()[Index] : 0;
            int defFire = vo.def_fire.Length > 2 ? vo.def_fire.GetStringToInt()[Index] : 0;
            int defEarth = vo.def_earth.Length > 2 ? vo.def_earth.GetStringToInt()[Index] : 0;

            // All eighteen keys are always added, even when their value is 0, so callers can read
            // any of them without a ContainsKey check.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            attrDic.Add(PropertyConst.hp, hp);
            attrDic.Add(PropertyConst.att, att);
            attrDic.Add(PropertyConst.def, def);
            attrDic.Add(PropertyConst.hit, hit);
            attrDic.Add(PropertyConst.dodge, dodge);
            attrDic.Add(PropertyConst.flex, flex);
            attrDic.Add(PropertyConst.crit, criti);
            attrDic.Add(PropertyConst.hurt_re, hurtRe);

            attrDic.Add(PropertyConst.att_gold, attGold);
            attrDic.Add(PropertyConst.att_wood, attWood);
            attrDic.Add(PropertyConst.att_water, attWater);
            attrDic.Add(PropertyConst.att_fire, attFire);
            attrDic.Add(PropertyConst.att_earth, attEarth);

            attrDic.Add(PropertyConst.def_gold, defGold);
            attrDic.Add(PropertyConst.def_wood, defWood);
            attrDic.Add(PropertyConst.def_water, defWater);
            attrDic.Add(PropertyConst.def_fire, defFire);
            attrDic.Add(PropertyConst.def_earth, defEarth);

            return attrDic;
        }

        /// <summary>
        /// 获取真实的时装属性
        /// </summary>
        public static Dictionary<PropertyConst, int> GetFashionRealAttrs(SysClosetVo closetVo, uint star = 1, bool equiped = false)
        {
            // Equipped fashion always keeps the stats of its star. Unequipped fashion at star 0
            // has every value set to 0, while the keys stay in place. Without that step, star 0
            // would show the star-1 stats through the clamp in GetFashionBaseAttrs.
            Dictionary<PropertyConst, int> attrDic = GetFashionBaseAttrs(closetVo, star);
            if (equiped) return attrDic;

            if (star == 0)
            {
                for (int i = 0; i < attrDic.Count; i++)
                {
                    PropertyConst key = attrDic.ElementAt(i).Key;
                    attrDic[key] = 0;
                }
            }
            return attrDic;
        }



        /// <summary>
        /// 获得职业的武器
        /// </summary>
        public static uint getJobGoodWeapon(int job)
        {
            // Jobs 1, 2 and 3 each map to a fixed weapon goods id, and any other job returns 0.
            if (job == 1)
            {
                return 20000;
            }
            else if (job == 2)
            {
                return 20001;
            }
            else if (job == 3)
            {
                return 20002;
            }
            return 0;
        }

        /// <summary>
        /// 获得职业的光翼
        /// </summary>
        public static uint getJobGoodWing(int job)
        {
            // Jobs 1, 2 and 3 each map to a fixed wing id. Unlike the weapon and fashion lookups,
            // any other job falls back to a fixed id rather than 0.
            if (job == 1)
            {
                return 50011;
            }
            else if (job == 2)
            {
                return 50013;
            }
            else if (job == 3)
            {
                return 50012;
            }
            return 50009;
        }
        /// <summary>
        /// 查找对应职业的时装
        /// </summary>
        public static uint getJobGoodFashion(int job)
        {
            // Jobs 1, 2 and 3 each map to a fixed fashion goods id, and any other job returns 0.
            if (job == 1)
            {
                return 40001;
            }
            else if (job == 2)
            {
                return 40002;
            }
            else if (job == 3)
            {
                return 40003;
            }
            return 0;
        }


    }
}
