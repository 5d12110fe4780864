/*
 * Holds the config tables that SysDataRead.Read parses from the config data bundle, each named as
 * its record class and keyed by unikey, and answers the lookups of the modules. The start-up loads
 * DATA_URL and hands its bytes to Init before any lookup.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;

namespace com.game.manager
{
    /// <summary>
    /// Every lookup reads dataDic, which Init replaces whole. Id lookups take the table named after
    /// the record type and use the id as its key, while the other lookups copy a whole table into a
    /// list and scan it. Before Init, or for a type with no table, each lookup finds an empty table
    /// and returns null, an empty list, an empty array, an empty map or 0, and never throws for the
    /// missing table.
    /// </summary>
    public class BaseDataMgr
    {
        public const string DATA_URL = "Data/SysData.assetbundle";

        /// <summary>
        /// Created when the type is first used, so Init only has to fill it.
        /// </summary>
        public static BaseDataMgr instance = new BaseDataMgr();

        private Dictionary<string, Dictionary<uint, object>> dataDic = new Dictionary<string, Dictionary<uint, object>>();

        public void Init(byte[] data)
        {
            // Tables from an earlier Init are dropped; no merge is made.
            dataDic = SysDataRead.Read(data);
        }

        public Dictionary<uint, object> GetDicByType<T>()
        {
            Dictionary<uint, object> dic;
            // A table that is absent yields a new empty dictionary, so anything added to the
            // returned map never reaches dataDic.
            return dataDic.TryGetValue(typeof(T).Name, out dic) ? dic : new Dictionary<uint, object>();
        }

        public List<T> GetDataListByType<T>()
        {
            List<T> list = new List<T>();
            foreach (object vo in GetDicByType<T>().Values)
            {
                // Each record is cast to T, which throws InvalidCastException if the table named T
                // holds another type; the list follows the dictionary's enumeration order.
                list.Add((T)vo);
            }
            return list;
        }

        public T GetDataByTypeAndId<T>(string type, uint id) where T : class
        {
            Dictionary<uint, object> dic;
            object vo;
            if (dataDic.TryGetValue(type, out dic) && dic.TryGetValue(id, out vo))
            {
                // The as cast gives null when the record is not a T, the same as a missing id.
                return vo as T;
            }
            return null;
        }

        public T GetDataById<T>(ulong id) where T : class
        {
            // The table name is the class name of T, and the id is cast to uint before the key
            // lookup.
            return GetDataByTypeAndId<T>(typeof(T).Name, (uint)id);
        }

        private T Find<T>(Predicate<T> match) where T : class
        {
            // Returns the first record in enumeration order that matches, or null when none does;
            // each call copies the whole table.
            return GetDataListByType<T>().Find(match);
        }

        public SysErrorCodeVo GetErrorCodeVo(uint id)
        {
            return GetDataById<SysErrorCodeVo>(id);
        }

        public SysItemVo getGoodsVo(uint id)
        {
            return GetDataById<SysItemVo>(id);
        }

        public SysEquipVo getEquipVo(uint id)
        {
            return GetDataById<SysEquipVo>(id);
        }

        public SysMapVo GetMapVo(uint id)
        {
            return GetDataById<SysMapVo>(id);
        }

        public SysSkillBaseVo GetSysSkillBaseVo(uint id)
        {
            return GetDataById<SysSkillBaseVo>(id);
        }

        public SysSkillActionVo GetSysSkillActionVo(uint id)
        {
            return GetDataById<SysSkillActionVo>(id);
        }

        public SysDungeonTreeVo GetSysDungeonTree(uint id)
        {
            return GetDataById<SysDungeonTreeVo>(id);
        }

        public SysColorVo getColorVo(uint color)
        {
            return GetDataById<SysColorVo>(color);
        }

        public SysThroughVo GetTower(uint id)
        {
            return GetDataById<SysThroughVo>(id);
        }

        public List<SysThroughVo> GetTowerList()
        {
            return GetDataListByType<SysThroughVo>();
        }

        public SysBuffVo GetSysBuffVo(uint id, uint lvl)
        {
            // A buff is chosen by both id and level, which are record fields rather than the table
            // key, so the table is scanned.
            return Find<SysBuffVo>(vo => vo.id == id && vo.lvl == lvl);
        }

        public SysPriceVo GetSysPriceVos(uint id)
        {
            return GetDataById<SysPriceVo>(id);
        }

        public SysMonsterVo getSysMonsterVo(uint id)
        {
            return GetDataById<SysMonsterVo>(id);
        }

        public SysMonsterAiVo getMonsterAiVo(uint id)
        {
            return GetDataById<SysMonsterAiVo>(id);
        }

        public SysTrumpVo GetSysTrump(uint id)
        {
            return GetDataById<SysTrumpVo>(id);
        }

        public SysWingAwakeVo GetWingAwakenVo(uint id, uint star)
        {
            // The star is matched against the record's lvl field.
            return Find<SysWingAwakeVo>(vo => vo.id == id && vo.lvl == star);
        }

        public List<SysGiftVo> GetGiftListByID(int id)
        {
            // Every gift record with this id is returned; none gives an empty list.
            return GetDataListByType<SysGiftVo>().FindAll(vo => vo.id == id);
        }

        public SysVipInfoVo GetVIPInfoVo(uint vip)
        {
            return Find<SysVipInfoVo>(vo => vo.vip == vip);
        }

        /// <summary>
        /// The lowest VIP level whose right of this type has a value other than "0"; 0 when none has.
        /// </summary>
        public int GetVIPLowestGrade(int type)
        {
            int lowest = 0;
            foreach (SysVipDroitVo vo in GetDataListByType<SysVipDroitVo>())
            {
                // For type 3 with records vip 5 value "1", vip 2 value "1" and vip 1 value "0",
                // vip 1 is skipped for its "0", 5 is taken first, then 2 replaces it, giving 2.
                if (vo.type == type && vo.value != "0" && (lowest == 0 || vo.vip < lowest))
                {
                    lowest = vo.vip;
                }
            }
            return lowest;
        }

        public SysPurify GetSysPurifyVoByStar(uint star)
        {
            return Find<SysPurify>(vo => vo.star == star);
        }

        public int GetPurifyMaxLv()
        {
            int max = 0;
            foreach (SysPurify vo in GetDataListByType<SysPurify>())
            {
                // Starts at 0, so an empty table gives 0.
                max = Math.Max(max, vo.star);
            }
            return max;
        }

        /// <summary>
        /// Maps each material item id to the item that its formula ([material id, count]) makes.
        /// </summary>
        public Dictionary<uint, uint> getCompositeRelations()
        {
            Dictionary<uint, uint> relations = new Dictionary<uint, uint>();
            foreach (SysItemVo vo in GetDataListByType<SysItemVo>())
            {
                AddComposite(relations, vo.formula, vo.id);
            }
            return relations;
        }

        public Dictionary<uint, uint> getCompositeRelations_power()
        {
            Dictionary<uint, uint> relations = new Dictionary<uint, uint>();
            foreach (SysPower vo in GetDataListByType<SysPower>())
            {
                AddComposite(relations, vo.formula, vo.id);
            }
            return relations;
        }

        private static void AddComposite(Dictionary<uint, uint> relations, string formula, int id)
        {
            // Only the first number of the formula counts as the material; the count after it is
            // not read.
            int[] material = StringUtils.GetArrayStringToInt(formula);
            // An empty formula or a first number of 0 or less adds no entry.
            if (material.Length > 0 && material[0] > 0)
            {
                // When two records share a material, the one met later in enumeration overwrites
                // the earlier.
                relations[(uint)material[0]] = (uint)id;
            }
        }

        public List<SysTianGongSuitVo> GetTianGongSuitList()
        {
            return GetDataListByType<SysTianGongSuitVo>();
        }

        public List<SysTianGongVo> GetSysTianGongVoList()
        {
            return GetDataListByType<SysTianGongVo>();
        }

        public SysTianGongVo GetSysTianGongVo(uint id)
        {
            return GetDataById<SysTianGongVo>(id);
        }

        public SysTianGongGrowUpVo GetSysTiangongGrowUpVO(uint level)
        {
            return Find<SysTianGongGrowUpVo>(vo => vo.level == level);
        }

        public List<SysDailyGoalVo> GetDailyGoalVoList()
        {
            return GetDataListByType<SysDailyGoalVo>();
        }

        public SysDailyGoalVo GetDailyGoalVo(uint id)
        {
            return GetDataById<SysDailyGoalVo>(id);
        }

        /// <summary>
        /// Returns one record, looked up with type as its id.
        /// </summary>
        public SysMedicineVo getMedicineVoList(uint type)
        {
            return GetDataById<SysMedicineVo>(type);
        }

        public SysDungeonRewardVo GetSysDungeonReward(uint mapId)
        {
            return Find<SysDungeonRewardVo>(vo => vo.map_id == mapId);
        }

        public SysStoresVo GetStoreVo(byte type, int lvl)
        {
            return Find<SysStoresVo>(vo => vo.type == type && vo.lvl == lvl);
        }

        public SysNpcVo GetNpcVoById(ulong id)
        {
            return GetDataById<SysNpcVo>(id);
        }

        public uint[] GetMapMonList(uint mapId)
        {
            SysDungeonMon vo = Find<SysDungeonMon>(mon => mon.map_id == mapId);
            // A map with no monster record gives an empty array; otherwise each parsed number of
            // list is cast to uint.
            return vo == null ? new uint[0] : Array.ConvertAll(StringUtils.GetStringToInt(vo.list), id => (uint)id);
        }

        public SysAdventure GetAdventure(uint id)
        {
            return GetDataById<SysAdventure>(id);
        }
    }
}
