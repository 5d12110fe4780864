/*
 * Holds the player's medicine records and derives levels, attribute values and upgrade previews
 * from the growth table. UpdateMedicineList stores the full server list, sorts it by type and
 * fires UPDATE_MEDICINE_LIST. UpgradeMedicine swaps in changed records, keeps the replaced one in
 * oldMedicine and fires UPDATE_MEDICINE after a short delay. Both paths recompute the red-dot flag
 * by simulating how many levels the owned medicine goods would add to each medicine.
 * CheckUpgradeMedicine walks those goods through the per-level exp thresholds, capped at the
 * player level.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.Alchemy.Medicine
{
    class MedicineMode: BaseMode<MedicineMode>
    {
        public readonly int UPDATE_MEDICINE_LIST = 1;
        public readonly int UPDATE_MEDICINE = 2;
        public List<PCustomDataType.PMedicine> medicineInfos;
        /// <summary>
        /// Holds the record that the last UpgradeMedicine replaced; the view compares it with the
        /// new record to show the attribute gain.
        /// </summary>
        public PCustomDataType.PMedicine oldMedicine = null;
        /// <summary>
        /// Positions within a growth-table column: 0 is the attribute id and 1 is the attribute
        /// value.
        /// </summary>
        public const byte MEDICINE_INDEX_ATTRID = 0;
        public const byte MEDICINE_INDEX_ATTRVALUE = 1;
        public uint totalFightValue{private set;get; }
        private bool _ShowTips;
        public override bool ShowTips
        {
            get { return _ShowTips; }
        }
        /// <summary>
        /// Picks the growth-table column for the medicine type at the given level and returns the
        /// integer at the given index. It returns -1 when the level has no row, and 0 when the
        /// parsed array is too short. E.g. a column that parses to [5, 120] returns 5 for index 0
        /// and 120 for index 1.
        /// </summary>
        public int GetMedicineValueByIndex(uint level, byte type, int index)
        {
            SysMedicineGrowUpVo growUpVo = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (growUpVo == null)
            {
                return -1;
            }
            string str=string.Empty;
            // Types 1 to 7 map to the att, def, hp_full, hit, crit, dodge and flex columns; any
            // other type leaves the string empty.
            switch (type)
            {
                case 4:
                    str = growUpVo.hit;
                    break;
                case 2:
                   str = growUpVo.def;
                    break;
                case 3:
                    str = growUpVo.hp_full;
                    break;
                case 1:
                    str = growUpVo.att;
                    break;
                case 6:
                    str = growUpVo.crit;
                    break;
                case 5:
                    str = growUpVo.dodge;
                    break;
                case 7:
                    str = growUpVo.flex;
                    break;
            }
            int value = 0;
            int[] values = StringUtils.GetArrayStringToInt(str);
            if (values.Length > index)
            {
                value = values[index];
            }
            return value;
        }

        /// <summary>
        /// Returns the exp needed to finish the given level, or -1 when the growth table has no row
        /// for it; CheckUpgradeMedicine treats -1 as a stop.
        /// </summary>
        public int GetMedicineExp(uint level)
        {
            SysMedicineGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (vo == null)
            {
                return -1;
            }
            return vo.exp;
        }
        public void GetMedicineList()
        {
            Singleton<MedicineControl>.Instance.medicineList();

        }
        public void UpdateMedicineList(MedicineInfoMsg_39_1 msg)
        {
            this.totalFightValue = msg.fightPoint;
            this.medicineInfos = msg.list;
            // Sorts ascending by type, e.g. 3, 1, 2 become 1, 2, 3, so the view lists medicines in
            // a fixed order.
            medicineInfos.Sort((PCustomDataType.PMedicine right, PCustomDataType.PMedicine left)=>
            {
                return right.type.CompareTo(left.type);
            });
            checkMedicineTips();
            DataUpdate(UPDATE_MEDICINE_LIST);
        }
        public void checkMedicineTips()
        {
            if (this.medicineInfos == null) return;
            // Becomes true as soon as any medicine could gain at least one level;
            // CheckUpgradeMedicine runs with showTips false so that no messages pop up.
            _ShowTips = false;
            foreach (PCustomDataType.PMedicine medicine in medicineInfos)
            {
                int _exp;
                int _addLv;
                int _addAttr;
                CheckUpgradeMedicine(medicine, medicine.type,out _exp,out _addLv,out _addAttr,false);
                if (_addLv >= 1)
                {
                    _ShowTips = true;
                    break;
                }
            }
        }
        public void UpgradeMedicine(uint fightPoint, List<PCustomDataType.PMedicine> medicines)
        {
            this.totalFightValue = fightPoint;
            foreach (PCustomDataType.PMedicine newOne in medicines)
            {
                for (int i = 0; i < medicineInfos.Count; i++)
                {
                    if (newOne.type == medicineInfos[i].type)
                    {
                        // When several records change, only the last replaced one remains in
                        // oldMedicine, so UpdateOne animates just that one.
                        oldMedicine=this.medicineInfos[i];
                        medicineInfos[i] = newOne;
                    }
                }
            }
            // Cancels a pending refresh before scheduling a new one 0.1 s later, so upgrades
            // arriving close together produce a single refresh.
            vp_Timer.CancelAll("DelayUpdateView");
            vp_Timer.In(0.1f,DelayUpdateView,1,1,null);
        }

        private void DelayUpdateView()
        {
            checkMedicineTips();
            DataUpdate(UPDATE_MEDICINE);
        }

        public PCustomDataType.PMedicine GetMedicineByType(byte type)
        {
            foreach (PCustomDataType.PMedicine medicine in medicineInfos)
            {
                if (medicine.type == type)
                {
                    return medicine;
                }
            }
            return null;
        }

        /// <summary>
        /// Simulates absorbing all owned goods of the type. It returns false, with optional
        /// messages, when the medicine is already at the player level or no goods exist. Otherwise
        /// it fills in the exp used, the levels gained and the attribute value at the level
        /// reached. E.g. level 1 with 30 exp, 100 needed, player level 3, and one stack of 2 worth
        /// 50 each: 70 of the 100 finishes level 1, and the other 30 carries into level 2, giving
        /// exp 100 and addLevel 1.
        /// </summary>
        public bool CheckUpgradeMedicine(PCustomDataType.PMedicine pMedicine, byte type, out int exp,out int addLevel,out int addAttr,bool showTips=true)
        {
            exp =addLevel= addAttr = 0;
            // The player level, cast to byte, is the cap the simulated level may reach.
            byte level = (byte)MeVo.instance.Level;
            if (pMedicine.lvl >= MeVo.instance.Level)
            {
                if(showTips)MessageManager.Show(LanguageManager.GetWord("MedicineMode_100"), MessageManager.ShowType.NORMAL);
                return false;
            }
            List<PCustomDataType.PGoods> goods = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, type);
            if (goods.Count == 0)
            {
                if (showTips) MessageManager.Show(LanguageManager.GetWord("MedicineMode_200"), MessageManager.ShowType.NORMAL);
                return false;
            }

            byte lastLv = pMedicine.lvl;
            int lastExp = (int) pMedicine.exp;

            for (int j = 0; j < goods.Count; j++)
            {
                PCustomDataType.PGoods good = goods[j];
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(good.goodsId);
                // Each stack's exp is its count times the per-item exp held in the item's other
                // field.
                int goodExp = good.count*System.Convert.ToInt32(vo.other);
                int _exp = GetMedicineExp(lastLv);

                // Each pass finishes the current level: it spends what remains up to the
                // threshold, resets the carried exp and loads the next level's threshold.
                while (lastExp + goodExp >= _exp)
                {
                    if (lastLv >= level || _exp == -1)
                    {
                        break;
                    }
                    addLevel++;
                    lastLv++;
                    goodExp -= (_exp - lastExp);
                    exp += (_exp - lastExp);
                    lastExp = 0;
                    _exp = GetMedicineExp(lastLv);
                }
                // Once the level is capped or the table runs out of rows, the rest of this stack
                // and all later stacks are not counted.
                if (lastLv >= level || _exp == -1)
                {
                    break;
                }
                lastExp += goodExp;
                exp += goodExp;
            }
            // Recomputed from the final level, which overrides the increments made in the loop.
            addLevel = lastLv - pMedicine.lvl;
            addAttr = GetMedicineValueByIndex(lastLv, type, MEDICINE_INDEX_ATTRVALUE);
            return true;
        }
    }
}
