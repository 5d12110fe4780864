/*
 * Rebuilds a role's combat attributes from a base snapshot plus its active buffs. CalcAttr first
 * resets the base values by role type: monsters and trumps through their modes, players from a
 * per-map snapshot in GetPlayerBaseAttr. It then sums the buff deltas per attribute id, adds them
 * to the reset values with a floor of zero, and replaces StateFlag with the state bits gathered
 * from buffs whose attribute id is 100 or more. If no base could be reset, the role is left
 * untouched.
 */
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using Com.Game.Module.GuardShengZong;
using Proto;
using Assets.Scripts.com.game.module.StateLevel;
using com.game.module.ShenMoDian;

namespace Com.Game.Module.Buff
{
    public class BuffAttr : Singleton<BuffAttr>
    {
        public void CalcAttr(BaseRoleVo roleVo)
        {
            // True only when base attributes were restored. Buff deltas are added to those fresh
            // base values, so without a reset nothing is applied.
            bool exit = false;

            // Type 400 is cast to MonsterVo, 402 to TrumpVo, and anything else to PlayerVo. If the
            // cast fails, GetPlayerBaseAttr gets null and returns false.
            if (roleVo.Type == 400)
            {
                exit = Singleton<MapMode>.Instance.GetMonsterBaseAttr(roleVo as MonsterVo);
            }
            else if (roleVo.Type == 402)
            {
                exit = Singleton<BuffMode>.Instance.GetTrumpBaseAttr(roleVo as TrumpVo);
            }
            else
            {
                exit = GetPlayerBaseAttr(roleVo as PlayerVo);
            }

            if (!exit)
            {
                return;
            }

            List<PCustomDataType.PBuff> list = roleVo.MeBuff;
            Dictionary<int, int> addAttrs = new Dictionary<int, int>();
            uint stateFlag = 0;
            foreach (PCustomDataType.PBuff buff in list)
            {
                int[] valueArray = Singleton<BuffMode>.Instance.GetBuffValues(buff.id, buff.lvl);

                // Value layout is [attribute id, mode, amount]. Entries with fewer than three
                // values are skipped.
                if (valueArray == null || valueArray.Count() < 3)
                {
                    continue;
                }

                int attrId = valueArray[0];

                // Ids of 100 or more are state buffs: their flag bits are OR-ed into stateFlag and
                // no attribute changes.
                if (attrId >= 100)
                {
                    uint flag = Singleton<BuffMode>.Instance.GetBuffStateFlag(attrId);
                    if (flag > 0)
                    {
                        stateFlag |= flag;
                    }
                    continue;
                }

                SysBuffVo sysBuffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.lvl);
                // Only buff rows of type 1 change attributes.
                if (sysBuffVo.type != 1)
                {
                    continue;
                }
                int value = valueArray[2];
                // Mode 1 is a ratio in ten-thousandths of the reset base value, since deltas are
                // applied only after the loop. Example: base 2000 and amount 1500 give 300.
                if (valueArray[1] == 1)
                {
                    int attrValue = (int) VoUtils.GetAttrValueById(roleVo, attrId);
                    value = (int) ((float)attrValue/10000.0f*valueArray[2]);
                }

                if (buff.isDebuff == 1)
                {
                    value = -value;
                }
                ChangeAttrDic(addAttrs, attrId, value);
            }
            // Deltas for the same attribute are summed first, then applied once with a floor of
            // zero. Example: 100 with a total of -150 becomes 0.
            foreach (KeyValuePair<int, int> keyValue in addAttrs)
            {
                int curValue = (int) VoUtils.GetAttrValueById(roleVo, keyValue.Key);
                uint newValue = (uint) System.Math.Max(curValue + keyValue.Value, 0);
                VoUtils.SetAttrValueById(roleVo, keyValue.Key, newValue);
            }
            // Holds only the flags of the current buffs, so flags from buffs no longer present are
            // cleared. The value is written only when it changes.
            if (roleVo.StateFlag != stateFlag)
                roleVo.StateFlag = stateFlag;
        }

        void ChangeAttrDic(Dictionary<int, int> addAttrs, int attrId, int value)
        {
            if (addAttrs.ContainsKey(attrId))
            {
                addAttrs[attrId] = addAttrs[attrId] + value;
            }
            else
            {
                addAttrs.Add(attrId, value);
            }
        }

        private bool GetPlayerBaseAttr(PlayerVo playerVo)
        {
            if (playerVo == null)
            {
                return false;
            }

            PlayerVo vo = null;
            // The first matching map rule chooses the base snapshot. On other maps, or with no
            // snapshot, the method returns false and the player keeps its current values.
            if (AppMap.Instance.mapParser.MapVo.subtype == 7)
            {
                vo = Singleton<AdventureMode>.Instance.baseVsPlayerAttr;
            }
            else if (AppMap.Instance.mapParser.MapId == 60001)
            {
                vo = Singleton<ArenaMode>.Instance.baseVsPlayerAttr;
            }
            else if (AppMap.Instance.mapParser.IsShenMoDian)
            {
                vo = Singleton<ShenMoDianMode>.Instance.baseVsPlayerAttr;
            }
            else if (AppMap.Instance.mapParser.MapVo.type == 2 && AppMap.Instance.mapParser.MapVo.subtype == 18)
            {
                vo = Singleton<StateLevelModel>.Instance.DevilMeBaseAttrVo;
            }
            else if (Singleton<GuardMode>.Instance.bGuardMap)
            {
                vo = Singleton<GuardMode>.Instance.GetBaseAttr(playerVo.Id);
            }
            //如果有新玩法可以在这里加入PlayerVo类型当做基础
            if (vo == null)
            {
                return false;
            }

            // Only the fields listed here are reset; other PlayerVo fields keep their values.
            playerVo.Hp = vo.Hp;
            playerVo.Mp = vo.Mp;
            playerVo.Att = vo.Att;
            playerVo.Def = vo.Def;
            playerVo.Hit = vo.Hit;
            playerVo.Dodge = vo.Dodge;
            playerVo.Crit = vo.Crit;
            playerVo.Flex = vo.Flex;
            playerVo.HurtRe = vo.HurtRe;
            playerVo.Speed = vo.Speed;

            playerVo.AttFire = vo.AttFire;
            playerVo.AttGold = vo.AttGold;
            playerVo.AttWood = vo.AttWood;
            playerVo.AttWater = vo.AttWater;
            playerVo.AttEarth = vo.AttEarth;

            playerVo.DefFire = vo.DefFire;
            playerVo.DefGold = vo.DefGold;
            playerVo.DefWood = vo.DefWood;
            playerVo.DefWater = vo.DefWater;
            playerVo.DefEarth = vo.DefEarth;
            return true;
        }
    }
}
