/*
 * Builds and evaluates trump records for the trump and pet system. Server PTrump data and static
 * config rows from BaseDataMgr become TrumpVo objects, and a main trump is combined with its
 * companions, suits and talent skills into one combat record. The code also computes an attribute
 * dictionary for each source and a fight rating. Shared state lives in static fields: SysTrumps
 * and its counts, filled by InitConfig, which must run before any lookup that scans SysTrumps, and
 * a lazily built list of experience items. Other helpers answer bag-based questions (own, evolve,
 * upgrade, fill an equip slot, combine an item), sort trumps, and format quality-colored NGUI
 * text, frames and dungeon-source rows.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Every member is static; config is read through BaseDataMgr.instance and runtime state
    /// through Singleton modes, so there is no instance state.
    /// </summary>
    class TrumpLogic
    {
        public const float MAXAPTITUDE = 1000f;
        public const byte MaxSkillPoint = 20;

        public const int Type_Pet = 1;
        public const int Type_Trump = 0;
        public const int Type_Rent = 2;

        /// <summary>What CheckEquip returns for a slot not yet filled; a filled slot returns its goods id.</summary>
        public enum EquipState
        {
            UNLOCK = 0,
            HAVE = 1,
            LESS_LV_HAVE = 2,
            LESS_COUNT = 3,
            LESS_LV_COUNT = 4
        }

        public static byte TrumpSkillMaxLv = 130;
        /// <summary>
        /// Upper bound for stars: CanEvolve reports an evolve only while a trump's star is below
        /// this.
        /// </summary>
        public static byte MaxStar=7;
        /// <summary>
        /// Highest key in QualityDic; CanUpgrade stops reporting upgrades once a trump's quality
        /// reaches it.
        /// </summary>
        public static byte MaxQuality = 44;
        /// <summary>
        /// In each key the tens digit is the color tier read by GetTrumpColor and the units digit
        /// is the step within that tier; the values number the keys 1 to 15 in order. Every quality
        /// stored on a PTrump must be a key, because callers index directly and a missing key
        /// throws KeyNotFoundException. Example: quality 32 maps to display level 9.
        /// </summary>
        public static Dictionary<byte, byte> QualityDic = new Dictionary<byte, byte>()
        {
            {0,1},
            {10,2 },{11,3 },
            {20,4 },{21,5 },{22,6},
            {30,7 },{31,8 },{32,9},{33,10},
            {40,11 },{41,12 },{42,13},{43 ,14},{44,15}
        };//颜色等级到显示等级的映射

        /// <summary>
        /// Set only by InitConfig, which splits the configs on SysTrumpVo.control, so AllNum equals
        /// ControlNum plus NoControlNum.
        /// </summary>
        public static int AllNum { get; private set; }
        public static int ControlNum { get; private set; }
        public static int NoControlNum { get; private set; }

        private static List<SysItemVo> _sysTrumpExpGoods;
        public static List<SysItemVo> SysTrumpExpGoods
        {
            get
            {
                // Built on the first read by scanning every SysItemVo and keeping those that
                // GoodsConst.isTrumpExpItem accepts; later reads return the same list, so items
                // loaded after the first read are not seen.
                if (_sysTrumpExpGoods == null)
                {
                    _sysTrumpExpGoods = new List<SysItemVo>();
                    Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysItemVo>();
                    foreach (SysItemVo item in dic.Values)
                    {
                        if (GoodsConst.isTrumpExpItem(item))
                        {
                            _sysTrumpExpGoods.Add(item);
                        }
                    }
                }
                return _sysTrumpExpGoods;
            }
        }
        
        /// <summary>所有灵宝配置定义</summary>
        public static List<SysTrumpVo> SysTrumps { get; private set; }

        /// <summary>
        /// 配置初始化
        /// </summary>
        public static void InitConfig()
        {
            // SysTrumps is replaced on each call, but the three counters are only incremented, so
            // a second call adds the same configs to the counts again.
            SysTrumps = new List<SysTrumpVo>();
            foreach (SysTrumpVo trump in BaseDataMgr.instance.GetDicByType<SysTrumpVo>().Values)
            {
                SysTrumps.Add(trump);
                ++AllNum;
                if (trump.control)
                {
                    ++ControlNum;
                }
                else
                {
                    ++NoControlNum;
                }
            }
        }
        /// <summary>测试数据用</summary>
        public static void AddOtherTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            // A null player or list is ignored. Each set info that holds trumps becomes one
            // combined TrumpVo in groupTrumpList at index group - 1, so group numbers start at 1
            // and must not exceed the number of lists.
            if (vo == null || pList == null) return;
            for (int i = 0; i < pList.Count; i++)
            {
                PCustomDataType.PTrumpSetInfo setInfo = pList[i];
                TrumpVo trumpVo = CreateTrumpVOByPTrumpSetInfo(setInfo);//创建阵组的TrumpVo
                if (trumpVo != null)//说明此阵组有内容
                {
                    // Replaces the hp copied from the set info, so these entries start at full
                    // health.
                    trumpVo.CurHp = trumpVo.Hp;
                    vo.groupTrumpList[(int)(setInfo.group - 1)].Add(trumpVo);
                }
            }
            // Only the first non-empty group is added to the player and made current;
            // currTrumpGroup is 1-based, matching setInfo.group.
            for (int i = 0; i < vo.groupTrumpList.Count; i++)
            {
                List<TrumpVo> list = vo.groupTrumpList[i];
                if (list.Count > 0)
                {
                    foreach (TrumpVo trumpVO in list)
                    {
                        vo.AddLingBaoVO(trumpVO);
                    }
                    vo.currTrumpGroup = i + 1;
                    break;//优先显示第一阵组
                }
            }
        }

	    /// <summary>测试数据用</summary>
        public static void AddPlayerVOTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            // Unlike AddOtherTrumpList, every non-empty set is added directly with no grouping,
            // and each keeps the hp taken from its set info.
            if (vo == null || pList == null) return;
            for (int i = 0; i < pList.Count; i++)
            {
                PCustomDataType.PTrumpSetInfo setInfo = pList[i];
                TrumpVo trumpVo = CreateTrumpVOByPTrumpSetInfo(setInfo);//创建阵组的TrumpVo
                if (trumpVo != null)//说明此阵组有内容
                {
                    vo.AddLingBaoVO(trumpVo);
                }
            }
        }

        /// <summary>通过PTrumpSetInfo对象创建灵宝组合Vo</summary>
        public static TrumpVo CreateTrumpVOByPTrumpSetInfo(PCustomDataType.PTrumpSetInfo setInfo)
        {
            // A null or empty list gives null. Otherwise the first PTrump leads and the rest are
            // added to it, and then group, set and hp are stamped on from the set info, with hp
            // replacing whatever GeneralActiveTrumpVo chose.
            if (setInfo.list != null && setInfo.list.Count > 0)//说明此阵组有内容
            {
                TrumpVo trumpVo = GeneralActiveTrumpVo(setInfo.list);
                trumpVo.group = setInfo.group;
                trumpVo.set = setInfo.set;
                trumpVo.CurHp = setInfo.hp;
                return trumpVo;
            }
            return null;
        }
        /// <summary>
        /// Linear scan of SysTrumps that returns the first config whose soul_id matches, or null;
        /// it needs InitConfig to have filled SysTrumps.
        /// </summary>
        public static SysTrumpVo GetSysTrumpVoBySoulId(uint soulId)
        {
            foreach (SysTrumpVo item in SysTrumps)
            {
                if (item.soul_id == soulId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Shortcut that always builds a new TrumpVo instead of reusing an existing one.
        /// </summary>
        public static TrumpVo GeneralActiveTrumpVo(List<PTrump> trumpList, uint petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            return GeneralActiveTrumpVo(null, trumpList, petHp, isMine, isDead, mapId);
        }

        /// <summary>
        /// trumpList must hold at least one entry. The first PTrump is the main trump; each further
        /// entry is a companion whose stats are summed in and whose talent skill may add a special
        /// effect. Bonuses then follow in a fixed order: active suits, then companion talents.
        /// AddTrumpPropertyByType scales the current value, so a later percentage bonus also
        /// multiplies earlier fixed bonuses, and reordering these loops changes the result.
        /// </summary>
        public static TrumpVo GeneralActiveTrumpVo(TrumpVo result, List<PTrump> trumpList, uint petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // A dead trump is dropped only on maps whose pet_revive is 0; on other maps it
            // continues and gets its hp set by the branches at the end.
            if (isDead && mapVo.pet_revive == 0)
            {//宠物死亡且地图不可以复活，则此宠物不参战
                return null;
            }
            // A result passed in is reused: SetTrumpVo overwrites its id, PTrump and name, but
            // fields already set on it are not cleared.
            if (result == null)
            {
                result = CreateTrumpVo(trumpList[0]);
            }
            else
            {
                SetTrumpVo(trumpList[0], result);
            }
            // Ids of every trump in the list, main trump first, used to decide which suits are
            // active.
            List<uint> trumpIdList = new List<uint>();
            trumpIdList.Add(trumpList[0].trumpId);
            for (int i = 1; i < trumpList.Count; i++)//灵皇宝座
            {
                TrumpVo item = CreateTrumpVo(trumpList[i]);
                // AddTrumpProperty also resets CurHp to the new Hp after each companion is added.
                AddTrumpProperty(result, item);
                trumpIdList.Add(trumpList[i].trumpId);
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(item.talentSkill);
                ParseSpecEffect(result, skill);
            }

            // Suits are judged against the whole team, including the main trump. A suit skill with
            // key 0 adds no attribute but can still add a special effect.
            List<SysTrumpSuit> activeSuits = Singleton<TrumpChoiceMode>.Instance.getActiveSuits(trumpIdList, true);
            for (int i = 0; i < activeSuits.Count; i++)//生机套装
            {
                SysTrumpSuit item = activeSuits[i];
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo((uint)item.effect_skill);
                if (skill.key != 0)
                {
                    AddTrumpPropertyByType(result, skill.key, skill.data_per, skill.data_fixed);
                }
                ParseSpecEffect(result, skill);
            }
            for (int i = 1; i < trumpList.Count; i++)//天赋技能
            {
                SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpList[i].trumpId);
                SysSkillBaseVo skill1 = BaseDataMgr.instance.GetSysSkillBaseVo(trumpList[i].talentSkill);
                // Only companion talents (index 1 onward) are read here, and only those with spcID
                // 11 and a nonzero key add an attribute; this method applies no attribute from the
                // main trump's talent.
                if (skill1.spcID == 11 && skill1.key != 0)
                {
                    AddTrumpPropertyByType(result, skill1.key, skill1.data_per, skill1.data_fixed);
                }
            }

            // On maps of type 3 and subtype 7 the stored hp from LingBaoGroupMode is a fraction in
            // ten-thousandths, capped at 10000. A stored 2500 with Hp 8000 gives CurHp 2000. This
            // branch takes precedence over isDead and petHp.
            if(mapVo != null && mapVo.type == 3 && mapVo.subtype == 7 )//风云榜特殊处理气血
            {
                uint hp = Singleton<LingBaoGroupMode>.Instance.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, TrumpVo.long2int(result.Id));
                hp = Math.Min(hp, 10000);
                result.CurHp = (uint)(hp * 0.0001f * result.Hp);
            }
            else if (isDead)
            {
                result.CurHp = 0;
            }
            else if (petHp != 0)
            {
                result.CurHp = petHp;
            }
            //记录PTrump中属性信息
            Singleton<Com.Game.Module.Buff.BuffMode>.Instance.SaveTrumpBaseAttr(result);
            return result;
        }

        /// <summary>
        /// Turns a skill's config into one TrumpSpecialEffectVo, choosing fields by spcID. The
        /// array guards only decide whether fields are filled; a too-short array still stores an
        /// effect with default fields. spcID 32 writes addMasterMpRecover straight onto the trump
        /// and stores nothing. A null skill or an unlisted spcID does nothing.
        /// </summary>
        private static void ParseSpecEffect(TrumpVo trumpVo, SysSkillBaseVo skill)
        {
            if (skill == null)
            {
                return;
            }
            TrumpSpecialEffectVo vo = new TrumpSpecialEffectVo();
            switch (skill.spcID)
            {
                // Rate comes from buff_condition and the two ids from buff_id; the skill name is
                // stored only when both ids exist.
                case 12:
                    vo.rate = skill.buff_condition;
                    int[] buffInfo = skill.buff_id;
                    if (buffInfo.Length > 1)
                    {
                        vo.intArg1 = skill.buff_id[0];
                        vo.intArg2 = skill.buff_id[1];
                        vo.strArg = skill.name;
                    }
                    vo.intArg3 = skill.buff_target;
                    break;
                case 13:
                    int[] spcArgs = skill.spcArg;
                    if (spcArgs.Length > 1)
                    {
                        vo.rate = skill.spcArg[0];
                        vo.intArg1 = skill.spcArg[1];
                    }
                    break;
                case 14:
                    int[] spcArgs1 = skill.spcArg;
                    if (spcArgs1.Length > 1)
                    {
                        vo.rate = skill.spcArg[0];
                        vo.intArg1 = skill.spcArg[1];
                    }
                    break;
                // Needs five arguments: the first three fill the argument slots and the last two
                // become the effects pair.
                case 15:
                    int[] spcArgs2 = skill.spcArg;
                    if (spcArgs2.Length > 4)
                    {
                        vo.intArg1 = skill.spcArg[0];
                        vo.intArg2 = skill.spcArg[1];
                        vo.intArg3 = skill.spcArg[2];
                        vo.effects = new int[] { spcArgs2[3], spcArgs2[4] };
                    }
                    break;
                // Mixes two sources: rate and two ids come from the buff fields, and the third
                // argument comes from spcArg[0].
                case 16:
                    vo.rate = skill.buff_condition;
                    int[] spcArgs4 = skill.buff_id;
                    if (spcArgs4.Length > 1)
                    {
                        vo.intArg1 = skill.buff_id[0];
                        vo.intArg2 = skill.buff_id[1];
                    }
                    spcArgs4 = skill.spcArg;
                    if (spcArgs4.Length > 0)
                    {
                        vo.intArg3 = skill.spcArg[0];
                    }
                    break;
                // Takes four arguments; the fourth goes to startEffect rather than to an argument
                // slot.
                case 17:
                    int[] spcArgs5 = skill.spcArg;
                    if (spcArgs5.Length > 3)
                    {
                        vo.intArg1 = spcArgs5[0];
                        vo.intArg2 = spcArgs5[1];
                        vo.intArg3 = spcArgs5[2];
                        vo.startEffect = spcArgs5[3];
                    }
                    break;
                case 18:
                    int[] spcArgs6 = skill.spcArg;
                    if (spcArgs6.Length > 2)
                    {
                        vo.intArg1 = spcArgs6[0];
                        vo.intArg2 = spcArgs6[1];
                        vo.intArg3 = spcArgs6[2];
                    }
                    break;
                case 30:
                    int[] spcArgs7 = skill.spcArg;
                    if (spcArgs7.Length > 2)
                    {
                        vo.intArg1 = spcArgs7[0];
                        vo.intArg2 = spcArgs7[1];
                        vo.intArg3 = spcArgs7[2];
                    }
                    break;
                case 31:
                    int[] spcArgs8 = skill.spcArg;
                    if (spcArgs8.Length > 2)
                    {
                        vo.intArg1 = spcArgs8[0];
                        vo.intArg2 = spcArgs8[1];
                        vo.intArg3 = spcArgs8[2];
                    }
                    break;
                case 19:
                    int[] spcArgs9 = skill.spcArg;
                    if (spcArgs9.Length > 3)
                    {
                        vo.rate = spcArgs9[0];
                        vo.intArg1 = spcArgs9[1];
                        vo.intArg2 = spcArgs9[2];
                        vo.intArg3 = spcArgs9[3];
                    }
                    break;
                case 20:
                    int[] spcArgs10 = skill.spcArg;
                    if (spcArgs10.Length > 1)
                    {
                        vo.intArg1 = spcArgs10[0];
                        vo.intArg2 = spcArgs10[1];
                    }
                    break;
                case 21:
                    int[] spcArgs11 = skill.spcArg;
                    if (spcArgs11.Length > 1)
                    {
                        vo.rate = spcArgs11[0];
                        vo.intArg1 = spcArgs11[1];
                    }
                    break;
                case 22:
                    int[] spcArgs12 = skill.spcArg;
                    if (spcArgs12.Length > 0)
                    {
                        vo.rate = spcArgs12[0];
                    }
                    break;
                case 23:
                    int[] spcArgs13 = skill.spcArg;
                    if (spcArgs13.Length > 1)
                    {
                        vo.intArg1 = spcArgs13[0];
                        vo.startEffect = spcArgs13[1];
                    }
                    break;
                case 24:
                    int[] spcArgs14 = skill.spcArg;
                    if (spcArgs14.Length > 0)
                    {
                        vo.intArg1 = spcArgs14[0];
                    }
                    break;
                case 26:
                    int[] spcArgs16 = skill.spcArg;
                    if (spcArgs16.Length > 0)
                    {
                        vo.intArg1 = spcArgs16[0];
                    }
                    break;
                case 27:
                    int[] spcArgs17 = skill.spcArg;
                    if (spcArgs17.Length > 1)
                    {
                        vo.intArg1 = spcArgs17[0];
                        vo.intArg2 = spcArgs17[1];
                    }
                    break;
                // Stores no numbers, only the skill id and a flag set to true.
                case 28:
                    vo.skillId = skill.id;
                    vo.rotationForMain = true;
                    break;
                case 25:
                    int[] spcArgs15 = skill.spcArg;
                    if (spcArgs15.Length > 1)
                    {
                        vo.rate = spcArgs15[0];
                        vo.intArg1 = spcArgs15[1];
                    }
                    break;
                // Uses data_fixed as the single argument instead of spcArg.
                case 29:
                    vo.intArg1 = skill.data_fixed;
                    break;
                case 32:
                    int[] spcArgs18 = skill.spcArg;
                    if (spcArgs18.Length > 0)
                    {
                        // spcArg[0] is divided by 10000 and truncated to uint: 25000 gives 2, and
                        // anything below 10000 gives 0.
                        trumpVo.addMasterMpRecover = (uint)(spcArgs18[0] / 10000f);
                    }
                    return;
                default:
                    return;
            }
            // Reached only by the cases that break, so each stored effect is filed under its own
            // spcID.
            SetSpecialEffect(trumpVo, vo, skill.spcID);
        }

        /// <summary>
        /// Appends the effect to the list for its type, creating the list on first use; several
        /// skills with the same spcID all stay, in the order they were parsed.
        /// </summary>
        private static void SetSpecialEffect(TrumpVo trumpVo, TrumpSpecialEffectVo specEff, int specType)
        {
            List<TrumpSpecialEffectVo> skillEffList;
            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                skillEffList = trumpVo.trumpSpecialEffects[specType];
            }
            else
            {
                skillEffList = new List<TrumpSpecialEffectVo>();
            }
            skillEffList.Add(specEff);

            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                trumpVo.trumpSpecialEffects[specType] = skillEffList;
            }
            else
            {
                trumpVo.trumpSpecialEffects.Add(specType, skillEffList);
            }
        }

        /// <summary>
        /// Applies one attribute bonus. data_fixed is added first, then data_per scales the new
        /// total in ten-thousandths. Example: Att 1000 with fixed 100 and per 500 gives (1000 +
        /// 100) × 1.05 = 1155. att_speed and types with no case change nothing.
        /// </summary>
        public static void AddTrumpPropertyByType(TrumpVo vo, int type, int data_per, int data_fixed)
        {
            PropertyConst pType = (PropertyConst)type;
            switch (pType)
            {
                // Hp and current hp share one stat, and after the change CurHp is set to the full
                // Hp; Mp below works the same way.
                case PropertyConst.hp:
                case PropertyConst.hp_cur:
                    vo.Hp += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Hp = (uint)(vo.Hp * (1.0f + data_per / 10000.0f));
                    }
                    vo.CurHp = vo.Hp;
                    break;
                case PropertyConst.mp:
                case PropertyConst.mp_cur:
                    vo.Mp += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Mp = (uint)(vo.Mp * (1.0f + data_per / 10000.0f));
                    }
                    vo.CurMp = vo.Mp;
                    break;
                case PropertyConst.att:
                    vo.Att += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Att = (uint)(vo.Att * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def:
                    vo.Def += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Def = (uint)(vo.Def * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.hit:
                    vo.Hit += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Hit = (uint)(vo.Hit * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.dodge:
                    // Dodge is a signed int, so the fixed value is added without a uint cast.
                    vo.Dodge += data_fixed;
                    if (data_per != 0)
                    {
                        vo.Dodge = (int)(vo.Dodge * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.crit:
                    vo.Crit += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Crit = (uint)(vo.Crit * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.flex:
                    vo.Flex += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Flex = (uint)(vo.Flex * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.hurt_re:
                    vo.HurtRe += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.HurtRe = (uint)(vo.HurtRe * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_re:
                    vo.DefRe += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefRe = (uint)(vo.DefRe * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.hurt:
                    vo.Hurt += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Hurt = (uint)(vo.Hurt * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_gold:
                    vo.AttGold += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.AttGold = (uint)(vo.AttGold * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_wood:
                    vo.AttWood += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.AttWood = (uint)(vo.AttWood * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_water:
                    vo.AttWater += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.AttWater = (uint)(vo.AttWater * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_fire:
                    vo.AttFire += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.AttFire = (uint)(vo.AttFire * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_earth:
                    vo.AttEarth += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.AttEarth = (uint)(vo.AttEarth * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_gold:
                    vo.DefGold += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefGold = (uint)(vo.DefGold * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_wood:
                    vo.DefWood += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefWood = (uint)(vo.DefWood * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_water:
                    vo.DefWater += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefWater = (uint)(vo.DefWater * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_fire:
                    vo.DefFire += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefFire = (uint)(vo.DefFire * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.def_earth:
                    vo.DefEarth += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefEarth = (uint)(vo.DefEarth * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.speed:
                    vo.Speed += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.Speed = (uint)(vo.Speed * (1.0f + data_per / 10000.0f));
                    }
                    break;
                case PropertyConst.att_speed:
                    break;
                case PropertyConst.hurt_ratio_gold:
                    // Damage ratios take only the fixed part; data_per is ignored for them.
                    vo.HurtRatioGold += (uint)data_fixed;
                    break;
                case PropertyConst.hurt_ratio_wood:
                    vo.HurtRatioWood += (uint)data_fixed;
                    break;
                case PropertyConst.hurt_ratio_water:
                    vo.HurtRatioWater += (uint)data_fixed;
                    break;
                case PropertyConst.hurt_ratio_fire:
                    vo.HurtRatioFire += (uint)data_fixed;
                    break;
                case PropertyConst.hurt_ratio_earth:
                    vo.HurtRatioEarth += (uint)data_fixed;
                    break;
                // Applies the same fixed and percentage bonus to each of the five elemental
                // defences separately.
                case PropertyConst.element_def:
                    vo.DefGold += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefGold = (uint)(vo.DefGold * (1.0f + data_per / 10000.0f));
                    }
                    vo.DefWood += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefWood = (uint)(vo.DefWood * (1.0f + data_per / 10000.0f));
                    }
                    vo.DefWater += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefWater = (uint)(vo.DefWater * (1.0f + data_per / 10000.0f));
                    }
                    vo.DefFire += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefFire = (uint)(vo.DefFire * (1.0f + data_per / 10000.0f));
                    }
                    vo.DefEarth += (uint)data_fixed;
                    if (data_per != 0)
                    {
                        vo.DefEarth = (uint)(vo.DefEarth * (1.0f + data_per / 10000.0f));
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds every stat of a companion into the result except Speed and CurMp, and sets CurHp to
        /// the new Hp, so any earlier hp damage on the result is lost.
        /// </summary>
        private static void AddTrumpProperty(TrumpVo result, TrumpVo item)
        {
            result.Hp += item.Hp;
            result.CurHp = result.Hp;
            result.Mp += item.Mp;
            result.Att += item.Att;
            result.Def += item.Def;
            result.Hit += item.Hit;
            result.Dodge += item.Dodge;
            result.Crit += item.Crit;
            result.Flex += item.Flex;
            result.DefRe += item.DefRe;
            result.HurtRe += item.HurtRe;
            result.Hurt += item.Hurt;
            result.AttFire += item.AttFire;
            result.AttGold += item.AttGold;
            result.AttWood += item.AttWood;
            result.AttWater += item.AttWater;
            result.AttEarth += item.AttEarth;
            result.DefFire += item.DefFire;
            result.DefGold += item.DefGold;
            result.DefWood += item.DefWood;
            result.DefWater += item.DefWater;
            result.DefEarth += item.DefEarth;
            result.HurtRatioGold += item.HurtRatioGold;
            result.HurtRatioWood += item.HurtRatioWood;
            result.HurtRatioWater += item.HurtRatioWater;
            result.HurtRatioFire += item.HurtRatioFire;
            result.HurtRatioEarth += item.HurtRatioEarth;
        }

        public static TrumpVo CreateTrumpVo(PTrump trump)
        {
            // Only identity fields are filled, through SetTrumpVo; no stat field is set directly
            // here.
            TrumpVo vo = new TrumpVo();
            SetTrumpVo(trump, vo);
            return vo;
        }

        /// <summary>
        /// Builds a level 1 trump at its config born star with the config talent skill and name;
        /// the trump id must exist in config.
        /// </summary>
        public static TrumpVo CreateTrumpVo(uint trumpId)
        {
            PTrump trump = new PTrump();
            SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            trump.trumpId = trumpId;
            trump.level = 1;
            trump.star = (uint)sysTrumpVo.born_star;
            trump.talentSkill = (uint)sysTrumpVo.talent_skill;
            trump.name = sysTrumpVo.name;
            return CreateTrumpVo(trump);
        }

        /// <summary>
        /// Like the builder above but returns the PTrump and takes a level and a star; a star of 0
        /// means the config born star. No name is set, so SetTrumpVo later fills it from config.
        /// </summary>
        public static PTrump CreatePTrump(uint trumpId, ushort level = 1, uint star = 0)
        {
            PTrump trump = new PTrump();
            SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            trump.trumpId = trumpId;
            trump.level = level;
            trump.star = star == 0 ? (uint)sysTrumpVo.born_star : star;
            trump.talentSkill = (uint)sysTrumpVo.talent_skill;
            return trump;
        }

        public static TrumpVo CreateTrumpVo(PTrumpSnapshot pTrumpShot)
        {
            PTrump trump = CreatePTrumpVo(pTrumpShot);
            return CreateTrumpVo(trump);
        }

        /// <summary>
        /// Copies level, star and quality from the snapshot; the talent skill always comes from
        /// config, not from the snapshot.
        /// </summary>
        public static PTrump CreatePTrumpVo(PTrumpSnapshot pTrumpShot)
        {
            PTrump trump = new PTrump();
            SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pTrumpShot.trumpId);
            trump.trumpId = pTrumpShot.trumpId;
            trump.level = pTrumpShot.level;
            trump.star = pTrumpShot.star;
            trump.quality = pTrumpShot.quality;
            trump.talentSkill = (uint)sysTrumpVo.talent_skill;
            return trump;
        }

        /// <summary>
        /// An empty name on the PTrump is replaced by the config name.
        /// </summary>
        public static void SetTrumpVo(PTrump trump, TrumpVo vo)
        {
            vo.Id = trump.id;
            vo.pTrump = trump;
            vo.Name = trump.name;
            if (string.IsNullOrEmpty(vo.Name))
            {
                SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
                vo.Name = sysTrumpVo.name;
            }
        }

        /// <summary>
        /// Makes one entry for each skill in the config normal_skill string. A slot is open when
        /// the PTrump's normalSkill list has an entry at the same index with a nonzero key, and
        /// that entry's key and value give its id and level. Otherwise the config id is shown at
        /// level 0 and locked. Example: the config lists three skills and the server sends keys 5
        /// and 0, so slot 0 opens and slots 1 and 2 stay locked.
        /// </summary>
        public static List<TrumpNormalSkillVo> CreateTrumpNormalSkillList(PTrump ptrump)
        {
            SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
            int[] baseSkills = StringUtils.GetStringToInt(sysTrump.normal_skill);
            List<TrumpNormalSkillVo> normalSkills = new List<TrumpNormalSkillVo>();
            for (int i = 0; i < baseSkills.Length; i++)
            {
                TrumpNormalSkillVo skill = new TrumpNormalSkillVo();
                skill.isPetSkill = sysTrump.control;
                if (i < ptrump.normalSkill.Count && ptrump.normalSkill[i].key != 0)
                {
                    skill.id = ptrump.normalSkill[i].key;
                    skill.lv = ptrump.normalSkill[i].val;
                    skill.isOpen = true;
                }
                else
                {
                    skill.id = (uint)StringUtils.GetStringToInt(sysTrump.normal_skill)[i];
                    skill.lv = 0;
                    skill.isOpen = false;
                }
                normalSkills.Add(skill);
            }
            return normalSkills;
        }

        /// <summary>
        /// Adds four sources onto the base dictionary, writes the totals into the trump's stat
        /// fields and returns the base dictionary holding those totals. Only keys already in the
        /// base dictionary are summed, so an equip, mark or skill attribute outside that set is
        /// dropped. The skill source reads normalSkillList, so that list must be filled first.
        /// </summary>
        public static Dictionary<PropertyConst, int> calcTrumpAllProperty(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> basePropertyDic = getTrumpBasePropertyDic(trump);
            Dictionary<PropertyConst, int> equipPropertyDic = getTrumpEquipPropertyDic(trump);
            Dictionary<PropertyConst, int> qualityPropertyDic = getTrumpQualityPropertyDic(trump);
            Dictionary<PropertyConst, int> skillPropertyDic = getTrumpSkillPropertyDic(trump);
            Dictionary<PropertyConst, int> markPropertyDic = getTrumpMarkPropertyDic(trump);

            for (int i = 0; i < basePropertyDic.Count; i++)
            {
                var kv = basePropertyDic.ElementAt(i);
                PropertyConst type = kv.Key;

                if (equipPropertyDic.ContainsKey(type))
                    basePropertyDic[type] += equipPropertyDic[type];

                if (qualityPropertyDic.ContainsKey(type))
                    basePropertyDic[type] += qualityPropertyDic[type];

                if (skillPropertyDic.ContainsKey(type))
                    basePropertyDic[type] += skillPropertyDic[type];

                if (markPropertyDic.ContainsKey(type))
                    basePropertyDic[type] += markPropertyDic[type];
            }

            // The current map's add_hp is split on commas and its second field is added to Hp
            // only; it is not written into the returned dictionary. An add_hp value without a
            // second field throws.
            uint addHp = 0;
            SysMapVo curMap = BaseDataMgr.instance.GetDataById<SysMapVo>(AppMap.Instance.mapParser.MapId);
            if (curMap != null)
            {
                 addHp = uint.Parse(StringUtils.GetValueListFromString(curMap.add_hp, ',')[1]);
            }

            // Every key read here is one that getTrumpBasePropertyDic always adds, so none of
            // these lookups can miss.
            trump.Hp = (uint)basePropertyDic[PropertyConst.hp] + addHp;
            trump.Mp = (uint)basePropertyDic[PropertyConst.mp];
            trump.Att = (uint)basePropertyDic[PropertyConst.att];
            trump.Def = (uint)basePropertyDic[PropertyConst.def];
            trump.Hit = (uint)basePropertyDic[PropertyConst.hit];
            trump.Dodge = basePropertyDic[PropertyConst.dodge];
            trump.Crit = (uint)basePropertyDic[PropertyConst.crit];
            trump.Flex = (uint)basePropertyDic[PropertyConst.flex];
            trump.DefRe = (uint)basePropertyDic[PropertyConst.def_re];
            trump.HurtRe = (uint)basePropertyDic[PropertyConst.hurt_re];
            trump.Hurt = (uint)basePropertyDic[PropertyConst.hurt];

            trump.AttFire = (uint)basePropertyDic[PropertyConst.att_fire];
            trump.AttGold = (uint)basePropertyDic[PropertyConst.att_gold];
            trump.AttWood = (uint)basePropertyDic[PropertyConst.att_wood];
            trump.AttWater = (uint)basePropertyDic[PropertyConst.att_water];
            trump.AttEarth = (uint)basePropertyDic[PropertyConst.att_earth];

            trump.DefFire = (uint)basePropertyDic[PropertyConst.def_fire];
            trump.DefGold = (uint)basePropertyDic[PropertyConst.def_gold];
            trump.DefWood = (uint)basePropertyDic[PropertyConst.def_wood];
            trump.DefWater = (uint)basePropertyDic[PropertyConst.def_water];
            trump.DefEarth = (uint)basePropertyDic[PropertyConst.def_earth];

            trump.HurtRatioGold = (uint)basePropertyDic[PropertyConst.hurt_ratio_gold];
            trump.HurtRatioWood = (uint)basePropertyDic[PropertyConst.hurt_ratio_wood];
            trump.HurtRatioWater = (uint)basePropertyDic[PropertyConst.hurt_ratio_water];
            trump.HurtRatioFire = (uint)basePropertyDic[PropertyConst.hurt_ratio_fire];
            trump.HurtRatioEarth = (uint)basePropertyDic[PropertyConst.hurt_ratio_earth];

            return basePropertyDic;
        }

        //灵宝基础属性
        public static Dictionary<PropertyConst, int> getTrumpBasePropertyDic(TrumpVo trump)
        {

            // Each stat string must parse to at least two ints: a base value and a growth for each
            // level past 1. Example: parsed values 100 and 20 at level 5 give 100 + 20 × 4 = 180.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            PTrump pTrump = trump.pTrump;
            SysTrumpVo sysTrumpVo = trump.SysTrump;

            int lvl = pTrump.level;
            int[] array;
            //hp
            array = StringUtils.GetStringToInt(sysTrumpVo.hp_full);
            dic.Add(PropertyConst.hp, array[0] + array[1] * (lvl - 1));

            //mp
            array = StringUtils.GetStringToInt(sysTrumpVo.mp_full);
            dic.Add(PropertyConst.mp, array[0] + array[1] * (lvl - 1));
            //att
            array = StringUtils.GetStringToInt(sysTrumpVo.att);
            dic.Add(PropertyConst.att, array[0] + array[1] * (lvl - 1));

            //def
            array = StringUtils.GetStringToInt(sysTrumpVo.def);
            dic.Add(PropertyConst.def, array[0] + array[1] * (lvl - 1));

            //hit
            array = StringUtils.GetStringToInt(sysTrumpVo.hit);
            dic.Add(PropertyConst.hit, array[0] + array[1] * (lvl - 1));

            //dodge
            array = StringUtils.GetStringToInt(sysTrumpVo.dodge);
            dic.Add(PropertyConst.dodge, array[0] + array[1] * (lvl - 1));

            //crit
            array = StringUtils.GetStringToInt(sysTrumpVo.crit);
            dic.Add(PropertyConst.crit, array[0] + array[1] * (lvl - 1));

            //flex
            array = StringUtils.GetStringToInt(sysTrumpVo.flex);
            dic.Add(PropertyConst.flex, array[0] + array[1] * (lvl - 1));

            //hurt_re
            array = StringUtils.GetStringToInt(sysTrumpVo.hurt_re);
            dic.Add(PropertyConst.hurt_re, array[0] + array[1] * (lvl - 1));

            //def_re
            array = StringUtils.GetStringToInt(sysTrumpVo.def_re);
            dic.Add(PropertyConst.def_re, array[0] + array[1] * (lvl - 1));

            //hurt
            array = StringUtils.GetStringToInt(sysTrumpVo.hurt);
            dic.Add(PropertyConst.hurt, array[0] + array[1] * (lvl - 1));
           
            //att_fire_wood_water_earth_gold
            array = StringUtils.GetStringToInt(sysTrumpVo.att_fire);
            dic.Add(PropertyConst.att_fire, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.att_gold);
            dic.Add(PropertyConst.att_gold, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.att_wood);
            dic.Add(PropertyConst.att_wood, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.att_water);
            dic.Add(PropertyConst.att_water, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.att_earth);
            dic.Add(PropertyConst.att_earth, array[0] + array[1] * (lvl - 1));

            //def_fire_gold_wood_water_earth
            array = StringUtils.GetStringToInt(sysTrumpVo.def_fire);
            dic.Add(PropertyConst.def_fire, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.def_gold);
            dic.Add(PropertyConst.def_gold, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.def_wood);
            dic.Add(PropertyConst.def_wood, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.def_water);
            dic.Add(PropertyConst.def_water, array[0] + array[1] * (lvl - 1));
            array = StringUtils.GetStringToInt(sysTrumpVo.def_earth);
            dic.Add(PropertyConst.def_earth, array[0] + array[1] * (lvl - 1));



            //hurt_ratio
            dic.Add(PropertyConst.hurt_ratio_gold, 0);
            dic.Add(PropertyConst.hurt_ratio_wood, 0);
            dic.Add(PropertyConst.hurt_ratio_water, 0);
            dic.Add(PropertyConst.hurt_ratio_fire, 0);
            dic.Add(PropertyConst.hurt_ratio_earth, 0);

            // The evolve string holds one comma-separated multiplier per star, read at index star
            // - 1, so star must be at least 1. Every stat is multiplied and rounded with
            // Mathf.RoundToInt, which sends halves to the even integer: 180 at a rate of 1.5
            // becomes 270.
            float rate = float.Parse(StringUtils.GetValueListFromString(sysTrumpVo.evolve, ',')[pTrump.star - 1], CultureInfo.InvariantCulture);
            for (int i = 0; i < dic.Count; i++)
            {
                PropertyConst type = dic.ElementAt(i).Key;
                dic[type] = Mathf.RoundToInt(dic[type] * rate);
            }

            return dic;
        }

        //灵宝装备属性
        public static Dictionary<PropertyConst, int> getTrumpEquipPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            int i, j;
            PTrump pTrump = trump.pTrump;
            SysTrumpVo sysTrumpVo = trump.SysTrump;
            List<uint> items = new List<uint>();

            // embed_item holds one group of item ids for each display quality level.
            string[] itemGroups = StringUtils.GetValueListFromString1(sysTrumpVo.embed_item);
            int showLv = QualityDic[pTrump.quality];
            // Every group below the current display level counts as fully fitted. Example: quality
            // 21 has display level 5, so groups 0 to 3 are added in full.
            for (i = 0; i < showLv - 1; i++)
            {
                string[] itemGroup = StringUtils.GetValueListFromString(itemGroups[i], ',');
                for (j = 0; j < itemGroup.Length; j++)
                {
                    items.Add(uint.Parse(itemGroup[j]));
                }
            }

            //自身装备
            for (i = 0; i < pTrump.embedItems.Count; i++)
            {
                // Then come the items fitted at this level; a value of 0 marks an empty slot.
                if(pTrump.embedItems[i].val > 0)
                {
                    items.Add(pTrump.embedItems[i].val);
                }
            }


            // Each item's attr parses to pairs of attribute type and value, and values of the same
            // type are summed.
            for (i = 0; i < items.Count; i++)
            {
                SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(items[i]);
                int[] array = StringUtils.GetArrayStringToInt(sysItemVo.attr);
                for (j = 0; j < array.Length; j += 2)
                {
                    PropertyConst type = (PropertyConst)array[j];
                    int val = array[j + 1];
                    if (dic.ContainsKey(type))
                    {
                        dic[type] += val;
                    }
                    else
                    {
                        dic.Add(type, val);
                    }
                }
            }

            return dic;
        }

        //灵宝品质属性
        public static Dictionary<PropertyConst, int> getTrumpQualityPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            PTrump pTrump = trump.pTrump;

            // The bonus grows with display level lv as 2 × lv × (lv + 1) and is given equally to
            // seven stats: quality 21 (lv 5) gives 60 each. Mp and the elemental stats get nothing
            // from quality.
            int lv = QualityDic[pTrump.quality];
            int num = 2 * lv * (lv + 1);
            dic.Add(PropertyConst.hp, num);
            dic.Add(PropertyConst.att, num);
            dic.Add(PropertyConst.def, num);
            dic.Add(PropertyConst.hit, num);
            dic.Add(PropertyConst.dodge, num);
            dic.Add(PropertyConst.crit, num);
            dic.Add(PropertyConst.flex, num);
            return dic;
        }

        //灵宝印记属性
        public static Dictionary<PropertyConst, int> getTrumpMarkPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            PTrump pTrump = trump.pTrump;
            // Each mark adds base + growth × (mark level − 1) to one attribute. Marks are added
            // with Dictionary.Add, so two marks on the same attribute throw ArgumentException.
            foreach (PTrumpMark info in pTrump.mark)
            {
                SysTrumpMarkVo sysTrumpMarkVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(info.markId);
                int[] array = StringUtils.GetStringToInt(sysTrumpMarkVo.value);
                dic.Add((PropertyConst)sysTrumpMarkVo.attr, array[0] + array[1] * (info.lvl - 1));
            }
            return dic;
        }

        //灵宝技能属性
        public static Dictionary<PropertyConst, int> getTrumpSkillPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            PTrump pTrump = trump.pTrump;
            SysTrumpVo sysTrumpVo = trump.SysTrump;

            // Only open normal skills count, and their attribute values are summed by type.
            for (int i = 0; i < trump.normalSkillList.Count; i++)
            {
                if (!trump.normalSkillList[i].isOpen) continue;
                PropertyConst type = (PropertyConst)trump.normalSkillList[i].attrType;
                int val = trump.normalSkillList[i].attrValue;

                if (dic.ContainsKey(type))
                {
                    dic[type] += val;
                }
                else
                {
                    dic.Add(type, val);
                }
            }

            return dic;
        }

        /// <summary>
        /// The fight rating has two parts, each rounded on its own and then added. Part one weights
        /// the main stats: Att 100, Def 50 and Hp 1000 give 100 + 50 + 100 = 250. Part two counts
        /// each elemental attack at 2 plus its damage ratio in ten-thousandths, and each elemental
        /// defence once: AttGold 10 with HurtRatioGold 5000 adds 10 × 2.5 = 25.
        /// </summary>
        public static uint GetFight(TrumpVo vo)
        {
            float result1 = 0;
            result1 = vo.Att + vo.Def + 0.1f * vo.Hp + 0.63f * (vo.Hit + vo.Dodge + vo.Flex)
               + 0.50f * (float)vo.Crit + 1.2f * vo.DefRe + 3 * vo.HurtRe + 2 * vo.Hurt;

            float result2 = 0;
            result2 = vo.AttGold * (2 + vo.HurtRatioGold / 10000f) + vo.DefGold
               + vo.AttWood * (2 + vo.HurtRatioWood / 10000f) + vo.DefWood
               + vo.AttWater * (2 + vo.HurtRatioWater / 10000f) + vo.DefWater
               + vo.AttFire * (2 + vo.HurtRatioFire / 10000f) + vo.DefFire
               + vo.AttEarth * (2 + vo.HurtRatioEarth / 10000f) + vo.DefEarth;


            return
                (uint)(Mathf.RoundToInt(result1) + Mathf.RoundToInt(result2));
        }

        /// <summary>是否已拥有</summary>
        public static bool IsOwn(SysTrumpVo trump)
        {
            // A trump is owned when TrumpMode holds one with this config id.
            return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) != null;
        }

        //本等级能否拥有此灵宝
        public static bool CanOwn(SysTrumpVo trump)
        {
            // An owned trump never qualifies. Otherwise the bag must hold at least the soul items
            // that compound_soul lists for the born star, at index born_star − 1, with a born star
            // of 0 read as 1.
            if (IsOwn(trump))
            {
                return false;
            }

            int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)trump.soul_id);
            int needNum = GetNeedStone(trump, (uint)trump.born_star, false);
            return (Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) == null && haveNum >= needNum);
        }

        public static bool CanEvolve(PTrump trump)
        {
            // Below MaxStar, the soul items in the bag must cover the cost of the next star,
            // compound_soul[star]. When compound_soul has no entry at that index the cost is 0, so
            // the check passes.
            if (trump.star < MaxStar)
            {
                SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
                int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysTrumpVo.soul_id);
                int needNum = GetNeedStone((object)trump.trumpId, trump.star, true);

                if (haveNum >= needNum)
                    return true;
            }

            return false;
        }

        public static bool CanUpgrade(PTrump trump)
        {
            // The length of embedItems is checked, not the values of its entries.
            if (trump.quality < MaxQuality && trump.embedItems.Count >= 5)
            {//满品质升级&& 装备了 5个装备
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each QualityDic key except 0 to a sprite name; any other grade gives null.
        /// </summary>
        public static string GetGradeIcn(int grade)
        {
            switch (grade)
            {
                case 10:
                    return "hslv";
                case 11:
                    return "hslv1";
                case 20:
                    return "hslan";
                case 21:
                    return "hslan1";
                case 22:
                    return "hslan2";
                case 30:
                    return "hszi";
                case 31:
                    return "hszi1";
                case 32:
                    return "hszi2";
                case 33:
                    return "hszi3";
                case 40:
                    return "hschen";
                case 41:
                    return "hschen1";
                case 42:
                    return "hschen2";
                case 43:
                    return "hschen3";
                case 44:
                    return "hschen4";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Wraps the name in an NGUI color tag chosen by the tens digit of quality and closes it
        /// with [-]. The units digit is appended as +n unless it is 0, quality is below 10, or
        /// showNum is false. Example: quality 32 gives the color for tier 3 and "name+2".
        /// </summary>
        public static string GetGradeDes(int quality, string name, bool showNum = true)
        {
            TrumpColor trumpQuality = GetTrumpColor(quality);
            string color = string.Empty;
            byte num;
            if (quality < 10)
            {
                num = 0;
            }
            else
            {
                num = (byte)(quality % 10);
            }
            switch (trumpQuality)
            {
                case TrumpColor.white:
                    {
                        color = "[FFFFFF]";
                        break;
                    }
                case TrumpColor.green:
                    {
                        color = "[03cc04]";
                        break;
                    }
                case TrumpColor.blue:
                    {
                        color = "[1094df]";
                        break;
                    }
                case TrumpColor.purple:
                    {
                        color = "[B258F7]";
                        break;
                    }
                case TrumpColor.orange:
                    {
                        color = "[ff7616]";
                        break;
                    }
                default:
                    {
                        color = "[FFFFFF]";
                        break;
                    }
            }
            if (num == 0 || !showNum)
            {
                return color + name + "[-]";
            }
            return color + name + "+" + num + "[-]";
        }

        
        /// <summary>
        /// Uses the same color and +n rule as GetGradeDes, but puts the name between a localized
        /// prefix and a closing bracket; the prefix key differs when a +n suffix is present.
        /// </summary>
        public static string GetTrumpToChatColor(int quality, string name)
        {
            TrumpColor trumpQuality = GetTrumpColor(quality);
            string color = string.Empty;
            byte num;
            if (quality < 10)
            {
                num = 0;
            }
            else
            {
                num = (byte)(quality % 10);
            }
            switch (trumpQuality)
            {
                case TrumpColor.white:
                    {
                        color = "[FFFFFF]";
                        break;
                    }
                case TrumpColor.green:
                    {
                        color = "[03cc04]";
                        break;
                    }
                case TrumpColor.blue:
                    {
                        color = "[1094df]";
                        break;
                    }
                case TrumpColor.purple:
                    {
                        color = "[B258F7]";
                        break;
                    }
                case TrumpColor.orange:
                    {
                        color = "[ff7616]";
                        break;
                    }
                default:
                    {
                        color = "[FFFFFF]";
                        break;
                    }
            }
            if (num == 0)
            {
                return color + LanguageManager.GetWord("TrumpLogic_100") + name + "][-]";
            }
            return color + LanguageManager.GetWord("TrumpLogic_200") + name + "+" + num + "][-]";
        }

        /// <summary>
        /// Returns a frame sprite for each color tier; an unknown tier gets the same frame as
        /// white.
        /// </summary>
        public static string GetTrumpColorBorder(int quality)
        {
            TrumpColor colorFlag = GetTrumpColor(quality);
            switch (colorFlag)
            {
                case TrumpColor.white:
                    {
                        return "frame_item_W";
                    }
                case TrumpColor.green:
                    {
                        return "frame_item_G";
                    }
                case TrumpColor.blue:
                    {
                        return "frame_item_B";
                    }
                case TrumpColor.purple:
                    {
                        return "frame_item_P";
                    }
                case TrumpColor.orange:
                    {
                        return "frame_item_O";
                    }
                default:
                    {
                        return "frame_item_W";
                    }
            }
        }



        /// <summary>
        /// The tier is quality / 10 with integer division, so qualities 0 to 9 give tier 0 and 44
        /// gives 4.
        /// </summary>
        public static TrumpColor GetTrumpColor(int quality)
        {
            int colorFlag = quality / 10;
            return (TrumpColor)colorFlag;
        }

        /// <summary>
        /// Pet skills return their skill description. Other skills show the base value and the
        /// current value; for attribute types 26 to 30 these are stored in ten-thousandths and
        /// shown as percentages, so 1500 reads as 15.
        /// </summary>
        public static string GetSkillDes(TrumpNormalSkillVo skillVo, int lvl)
        {
            if (skillVo.isPetSkill)
            {
                return skillVo.skillInfo.desc;
            }
            string attrStr = VoUtils.GetRoleAttr(skillVo.attrType);
            if (skillVo.attrType >= 26 && skillVo.attrType <= 30)

            {
                return string.Format(LanguageManager.GetWord("TrumpLogic_300"), skillVo.valueBase * 100f / 10000, attrStr) + "\n" + string.Format(LanguageManager.GetWord("TrumpLogic_400"),
               skillVo.attrValue * 100f / 10000, attrStr);
            }
            else
            {
                return string.Format(LanguageManager.GetWord("TrumpLogic_500"), skillVo.valueBase, attrStr) + "\n" + string.Format(LanguageManager.GetWord("TrumpLogic_600"),
                   skillVo.attrValue, attrStr);
            }

        }
        /// <summary>
        /// num is a 0-based index into normalSkillList, whose entries must be TrumpNormalSkillVo.
        /// </summary>
        public static string GetSkillAddDes(TrumpVo vo, int num)
        {
            TrumpNormalSkillVo skillVo = (TrumpNormalSkillVo)vo.normalSkillList[num];
            return GetPropertyDes(skillVo.attrType, skillVo.attrValue);
        }

        /// <summary>
        /// num is the 1-based slot. If the slot already holds the needed goods id, that id is
        /// returned; otherwise the result is an EquipState value. An item in the bag gives 1, or 2
        /// when its level is above the trump's. An item not in the bag but combinable from bag
        /// materials gives 3, or 4 above level. Neither case gives 0.
        /// </summary>
        public static int CheckEquip(PTrump pet, int num)
        {
            int goodsId = GetNeedEquip(pet, num);

            if (Singleton<TrumpMode>.Instance.GetPetEquipByPos(pet, (uint)num) == goodsId)
            {
                return goodsId;
            }

            SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodsId);
            int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsId);
            int petLevel = data.lvl;
            if (goodsCount > 0)
            {
                if (petLevel > pet.level)
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                int combineCnt = CanCombine((uint)data.id);
                if (combineCnt > 0)
                {
                    if (petLevel > pet.level)
                    {
                        return 4;
                    }
                    else
                    {
                        return 3;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Picks the group for the current display level, at index QualityDic[quality] − 1, and
        /// returns the id at position num − 1 in that comma-separated group. Example: quality 21
        /// with num 2 reads the second id of the fifth group.
        /// </summary>
        public static int GetNeedEquip(PTrump trump, int num)
        {
            SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
            string[] needItem = StringUtils.GetValueCost(sysTrumpVo.embed_item);
            string temp = needItem[QualityDic[trump.quality] - 1];
            return int.Parse(temp.Split(new Char[] { ',' })[num - 1]);
        }

        public static int[] GetPetNeedEquips(uint type, uint grade)
        {
            return null;
        }

        /// <summary>
        /// With exist false, this returns how many of equipId can be made from its formula, read as
        /// pairs of ingredient id and amount; the smallest count across ingredients wins, and "[]"
        /// means no formula, giving 0. With exist true, it returns how many batches of neednum the
        /// bag covers, counting combinable copies too, which recurses into sub-recipes. Example:
        /// formula A×2 and B×3, with 5 A and 7 B in the bag and neither having a formula, gives
        /// min(2, 2) = 2.
        /// </summary>
        public static int CanCombine(uint equipId, bool exist = false, int neednum = 0)
        {
            SysItemVo data = BaseDataMgr.instance.getGoodsVo(equipId);
            if (exist)
            {
                int goodsNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(equipId);
                int combineNum = CanCombine(equipId);
                return (goodsNum + combineNum) / neednum;
            }
            else
            {
                if (data.formula != "[]")
                {

                    int[] formula = StringUtils.GetArrayStringToInt(data.formula);
                    // -1 marks that no ingredient has been seen yet, so a formula that parses to
                    // no pairs returns -1.
                    int cnt = -1;
                    for (int i = 0; i < formula.Count(); i += 2)
                    {
                        int tempcnt = CanCombine((uint)formula[i], true, formula[i + 1]);
                        if (tempcnt < cnt || cnt == -1)
                        {
                            cnt = tempcnt;
                        }
                    }
                    return cnt;
                }
            }
            return 0;
        }

        /// <summary>
        /// trump is either a SysTrumpVo or a boxed uint id. compound_soul lists a soul cost for
        /// each star, and a star of 0 is read as 1. Without evolve the cost at index star − 1 is
        /// returned; with evolve the next entry is returned, or 0 past the end. Example: costs 10,
        /// 20, 40 at star 1 give 10, or 20 when evolving.
        /// </summary>
        public static int GetNeedStone(object trump, uint curStar, bool evolve = false)
        {
            if (curStar == 0)
            {
                curStar = 1;
            }
            SysTrumpVo sysTrumpVo = null;
            if (trump is SysTrumpVo) sysTrumpVo = (SysTrumpVo)trump;
            else if (trump is uint)
            {//默认为trumpId
                sysTrumpVo = BaseDataMgr.instance.GetSysTrump((uint)trump);
            }
            int[] needNum = StringUtils.GetStringToInt(sysTrumpVo.compound_soul);
            //evolve = true 进阶
            if (evolve)
            {
                if (needNum.Length <= curStar)
                {
                    return 0;
                }
                else
                {
                    return needNum[curStar];
                }
            }
            else
            {
                return needNum[curStar - 1];
            }
        }

        /// <summary>
        /// Comparison for List.Sort: higher level first, then higher quality, then more stars, then
        /// lower title and lower trumpId. The weights 1000 and 10 keep level ahead of quality and
        /// quality ahead of star while star differences stay under 10 and quality × 10 plus star
        /// differences stay under 1000, which holds for qualities up to 44 and stars up to 7.
        /// </summary>
        public static int SortTrump(TrumpVo a, TrumpVo b)
        {
            PTrump aTrump = a.pTrump as PTrump;
            PTrump bTrump = b.pTrump as PTrump;
            int result;
            result = (bTrump.level - aTrump.level) * 1000
                + (bTrump.quality - aTrump.quality) * 10
                + (int)(bTrump.star - aTrump.star);
            if (result == 0)
            {//最后按title排序
                return (a.SysTrump.title - b.SysTrump.title) * 10000 + (int)(a.trumpId - b.trumpId);
            }
            return result;
        }

        /// <summary>
        /// Returns the localized attribute name followed by + and the value.
        /// </summary>
        public static string GetPropertyDes(int attrbuteType, int attrbuteValue)
        {
            return VoUtils.GetRoleAttr(attrbuteType) + "+" + attrbuteValue;
        }


        #region 关于副本推荐的方法，自动更新，随时抽离

        /// <summary>
        /// Fills one row for each dungeon that drops goodsId, hiding every row first. With no
        /// source, the item's use_tips are shown in noneTips and the null or empty array is
        /// returned. Extra rows are cloned from fbList[0] under the same parent, so fbList must
        /// hold at least one row, and only the clones get onClickFunc.
        /// </summary>
        public static int[] SetFBInfo(List<GameObject> fbList, int goodsId, UILabel noneTips = null, UIWidgetContainer.VoidDelegate onClickFunc = null, List<int> removeCopySubType = null)
        {
            foreach (GameObject go in fbList)
            {
                go.SetActive(false);
            }
            int[] copySource = CopyMode.GetGoodsCopySource((uint)goodsId, Int32.MaxValue, removeCopySubType);
            if (copySource == null || copySource.Length == 0)
            {
                if (noneTips != null)
                {
                    noneTips.text = BaseDataMgr.instance.getGoodsVo((uint)goodsId).use_tips;
                    noneTips.gameObject.SetActive(true);
                }
                return copySource;
            }
            if (noneTips != null)
            {
                noneTips.gameObject.SetActive(false);
            }
            for (int i = 0; i < copySource.Length; i++)
            {
                if (i >= fbList.Count)
                {
                    fbList.Add(NGUITools.AddChild(fbList[0].transform.parent.gameObject, fbList[0].gameObject));
                    fbList[i].transform.localScale = fbList[0].transform.localScale;
                    fbList[i].name = (i + 1).ToString();
                    fbList[i].GetComponent<Button>().onClick = onClickFunc;
                }
                fbList[i].SetActive(true);
                // The row name is set to the dungeon id, replacing the numbered name given to a
                // clone.
                fbList[i].name = copySource[i].ToString();

                SysMapVo curFbVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)copySource[i]);
                // The dungeon tree is walked up two parents, and the num label shows that
                // ancestor's name.
                SysDungeonTreeVo parentFbVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)copySource[i]);
                parentFbVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)parentFbVo.parentId);
                parentFbVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)parentFbVo.parentId);

                NGUITools.FindInChild<UILabel>(fbList[i], "num").text = parentFbVo.name;
                NGUITools.FindInChild<UILabel>(fbList[i], "name").text = StringUtils.removeMiddleString(curFbVo.name, ']', '·');
                UISprite instance = NGUITools.FindInChild<UISprite>(fbList[i], "fbicn");
                instance.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                instance.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)copySource[i]).icon)).icon.ToString();
                UILabel tips = NGUITools.FindInChild<UILabel>(fbList[i], "tips");
                // A locked dungeon shows a red localized tip; an open one gets empty text, and its
                // tip object keeps its current active state.
                if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)copySource[i]))
                {
                    tips.text = LanguageManager.GetWord("TrumpLogic_700");
                    tips.color = ColorConst.FONT_RED;
                    tips.transform.gameObject.SetActive(true);
                }
                else
                {
                    tips.text = string.Empty;
                }
            }
            return copySource;
        }

        #endregion

        /// <summary>
        /// Returns the experience needed at a level from the growth table, or 0 when the level has
        /// no row.
        /// </summary>
        public static int GetMaxExp(uint level)
        {
            SysTrumpGropUp t = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(level);
            if (t != null)
            {
                return t.exp;
            }
            return 0;
        }

        /// <summary>
        /// Returns true when any hint applies. Owned trumps are checked first, for an equip slot
        /// that can be filled, an upgrade or an evolve; then unowned configs that can be obtained.
        /// Trumps whose config has control set to false are skipped unless CheckOpenState(48)
        /// returns true, while controlled ones are always checked. The search stops at the first
        /// match.
        /// </summary>
        public static bool checkNeedTips()
        {
            bool open = OpenLevelLimitManager.CheckOpenState(48, false);
            if (Singleton<TrumpMode>.Instance.AllTrumps == null)
            {
                return false;
            }
            foreach (TrumpVo item in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (!item.SysTrump.control && !open)
                {
                    continue;
                }
                if (checkEquipNeedTips(item.pTrump) || CanUpgrade(item.pTrump) || CanEvolve(item.pTrump))
                {
                    return true;
                }
            }

            if (TrumpLogic.SysTrumps == null)
            {
                return false;
            }
            foreach (SysTrumpVo item in TrumpLogic.SysTrumps)
            {
                if (!item.control && !open)
                {
                    continue;
                }

                if (CanOwn(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks slots 1 to 5; results 2 and 4, items above the trump's level, give no hint.
        /// </summary>
        private static bool checkEquipNeedTips(PTrump trump)
        {
            for (int i = 1; i <= 5; i++)
            {
                int result = TrumpLogic.CheckEquip(trump, i);
                if (result == 1 || result == 3)//拥有且低于或等于当前宠物等级 //不拥有但可合成且低于或等于当前宠物等级
                {
                    return true;
                }
            }
            return false;
        }
    }
}
