/*
 * Keeps the player's skill state. Learned skill ids live in MeVo.instance.skills and the four
 * equipped slots in usedSkill. SkillControl's handlers fill both through SetSkills and
 * ReplaceSkill, which then raise UPDATE_SKILL. Skill levels and upgrade requirements come from
 * SysSkillBaseVo config rows looked up by id. The Send and shield methods only write their fields
 * into a stream and send it to module 6.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能数据(协议模块 6)：已学技能在 MeVo.skills，出战技能 4 个；更新码 1 技能变化、3 出战位置变化。
    /// </summary>
    public class SkillMode : BaseMode<SkillMode>
    {
        public readonly int UPDATE_SKILL = 1;
        public readonly int UPDATE_SKILL_POS = 3;
        /// <summary>
        /// A fixed array of four slots, where 0 marks an empty slot. The handlers overwrite its
        /// entries but never resize it.
        /// </summary>
        public uint[] usedSkill = new uint[4];

        public override bool ShowTips
        {
            get
            {
                // Returns true as soon as any learned skill has a next level whose need_value is
                // at most the player's level; e.g. need_value 30 at level 30 shows the tip. A next
                // of 0, or an id without a config row, counts as no upgrade.
                foreach (uint id in MeVo.instance.skills)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                    SysSkillBaseVo next = vo == null || vo.next == 0 ? null : BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next);
                    if (next != null && next.need_value <= MeVo.instance.Level)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void SetSkills(List<uint> skills, List<uint> used)
        {
            MeVo.instance.SetSkillList(skills);
            for (int i = 0; i < usedSkill.Length; i++)
            {
                usedSkill[i] = i < used.Count ? used[i] : 0;
            }
            DataUpdate(UPDATE_SKILL);
        }

        public void ReplaceSkill(uint oldId, uint newId)
        {
            List<uint> skills = MeVo.instance.skills;
            // Keeps the skill's position when the old id is found; otherwise the new id is
            // appended.
            int index = skills.IndexOf(oldId);
            if (index >= 0)
            {
                skills[index] = newId;
            }
            else
            {
                skills.Add(newId);
            }
            // Equipped slots that hold the old id switch to the new one, so the slot keeps the
            // upgraded skill.
            for (int i = 0; i < usedSkill.Length; i++)
            {
                if (usedSkill[i] == oldId)
                {
                    usedSkill[i] = newId;
                }
            }
            DataUpdate(UPDATE_SKILL);
        }

        public uint[] GetUsedSkill()
        {
            // Returns a copy so that callers cannot change the slots.
            return (uint[])usedSkill.Clone();
        }

        public uint getSkillTotalLv()
        {
            uint total = 0;
            foreach (uint id in MeVo.instance.skills)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                // Ids without a config row add nothing; e.g. two known skills at levels 3 and 5
                // give 8.
                if (vo != null)
                {
                    total += (uint)vo.lvl;
                }
            }
            return total;
        }

        public void SendAbsorbHp(ulong id, byte synType, uint val)
        {
            MemoryStream ms = new MemoryStream();
            // Fields are written in wire order: target id, sync type, then value.
            proto_util.writeULong(ms, id);
            proto_util.writeUByte(ms, synType);
            proto_util.writeUInt(ms, val);
            AppNet.gameNet.send(ms, 6, 4);
        }

        public void SendChangeOtherMp(ulong id, ushort val)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeULong(ms, id);
            proto_util.writeUShort(ms, val);
            AppNet.gameNet.send(ms, 6, 5);
        }

        public void SendHeroSkillDamageList(List<PHurt> damageList)
        {
            MemoryStream ms = new MemoryStream();
            PHurt.writeLoop(ms, damageList);
            AppNet.gameNet.send(ms, 6, 6);
        }

        public void AddCrystalShield(uint skillId, uint trumpId, ushort x, ushort y, uint maxHp)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, skillId);
            proto_util.writeUInt(ms, trumpId);
            proto_util.writeUShort(ms, x);
            proto_util.writeUShort(ms, y);
            proto_util.writeUInt(ms, maxHp);
            AppNet.gameNet.send(ms, 6, 7);
        }

        public void RemoveCrystalShield()
        {
            AppNet.gameNet.send(new MemoryStream(), 6, 8);
        }
    }
}
