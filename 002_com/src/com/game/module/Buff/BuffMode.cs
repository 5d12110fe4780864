/*
 * Keeps buff state for the local player and for the monsters, other players and pets on the map.
 * It adds, replaces and removes PBuff entries on each role's MeBuff list and mirrors the ids
 * through AddBuffID and removeBuffID. Once SetMeBuff has set BuffInit, Update runs CheckBuffs
 * every half second; each pass counts timed buffs down by 500 and fires periodic effects through
 * BuffEffect. Changes to the local player are sent to the server through BuffControl, while other
 * roles get their attributes recomputed locally by BuffAttr. InitConfig must run first, as it
 * fills the value and state-flag tables that GetBuffValues and GetBuffStateFlag read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PCustomDataType;
using com.game;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.module.map;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Buff
{
    /**
     * buff总控制
     * */
    public class BuffMode : BaseMode<BuffMode>
    {
        /// <summary>
        /// Stays false until SetMeBuff runs, so Update does nothing before the local player's buff
        /// list has arrived.
        /// </summary>
        private bool BuffInit = false;

        public readonly int UPDATE_SYS_BUFF = 1;
        /// <summary>
        /// Notification code passed to DataUpdate when the local player's buffs are set.
        /// </summary>
        public readonly int UPDATE_ME_BUFF = 1;

        /// <summary>
        /// removeType values accepted by RemoveAllBuff: every buff, only non-debuffs, or only
        /// debuffs.
        /// </summary>
        public readonly int BUFF_ALL = 1;
        public readonly int BUFF_ALL_BUFF = 2;
        public readonly int BUFF_ALL_DEBUFF = 3;

        //战神被动
        private readonly int BUFFID_UNBEAT = 100011;
        /// <summary>
        /// For this buff id, AddBuff records the attacker on the target as the charm target.
        /// </summary>
        private readonly int BUFFID_CHARM = 100033;
        /// <summary>
        /// The buff that AwakeAfterBeAttack removes when the role is asleep.
        /// </summary>
        private const uint BUFFID_SLEEP = 100007;
        /// <summary>
        /// First valueArray entry that marks a reflect buff in CheckReflectBuff.
        /// </summary>
        private const int BUFF_ATTR_REFLECT = 104;

        /// <summary>
        /// Object type codes passed to BuffControl and UpdateStateFlag to say which kind of role a
        /// buff belongs to.
        /// </summary>
        private const byte OBJTYPE_MONSTER = 1;
        private const byte OBJTYPE_PLAYER = 2;
        private const byte OBJTYPE_PET = 3;

        /// <summary>
        /// Values of ActionDisplay.Type that decide whether buff changes are sent to the server and
        /// whether RemoveBuff edits the MeBuff list.
        /// </summary>
        private const int DISPLAY_TYPE_OTHER_PLAYER = 100;
        private const int DISPLAY_TYPE_MONSTER = 400;
        private const int DISPLAY_TYPE_PET = 402;

        //数据库配置转换
        private Dictionary<int, int[]> BuffValues = new Dictionary<int, int[]>();

        //buff状态标记
        private Dictionary<int, uint> BuffStateFlags = new Dictionary<int, uint>();

        /// <summary>
        /// Base-attribute snapshots of pets keyed by pet id, written by SaveTrumpBaseAttr and read
        /// back by GetTrumpBaseAttr.
        /// </summary>
        public Dictionary<ulong, TrumpVo> BaseTrumpAttrs = new Dictionary<ulong, TrumpVo>();

        /// <summary>
        /// Time.time at or after which Update runs the next check.
        /// </summary>
        private float nextTime = 0.0f;

        public BuffMode()
        {
        }

        /// <summary>
        /// 记录战宠基础属性
        /// </summary>
        public void SaveTrumpBaseAttr(TrumpVo vo)
        {
            // A new object is stored, so later changes to vo's fields do not reach the snapshot.
            TrumpVo tmepVo = new TrumpVo();

            tmepVo.Hp = vo.Hp;
            tmepVo.Mp = vo.Mp;
            tmepVo.Att = vo.Att;
            tmepVo.Def = vo.Def;
            tmepVo.Hit = vo.Hit;
            tmepVo.Dodge = vo.Dodge;
            tmepVo.Crit = vo.Crit;
            tmepVo.Flex = vo.Flex;
            tmepVo.DefRe = vo.DefRe;
            tmepVo.HurtRe = vo.HurtRe;
            tmepVo.Hurt = vo.Hurt;
            tmepVo.AttFire = vo.AttFire;
            tmepVo.AttGold = vo.AttGold;
            tmepVo.AttWood = vo.AttWood;
            tmepVo.AttWater = vo.AttWater;
            tmepVo.AttEarth = vo.AttEarth;
            tmepVo.DefFire = vo.DefFire;
            tmepVo.DefGold = vo.DefGold;
            tmepVo.DefWood = vo.DefWood;
            tmepVo.DefWater = vo.DefWater;
            tmepVo.DefEarth = vo.DefEarth;
            // Saving again for the same id replaces the earlier snapshot.
            if (BaseTrumpAttrs.ContainsKey(vo.Id))
            {
                BaseTrumpAttrs[vo.Id] = tmepVo;
            }
            else
            {
                BaseTrumpAttrs.Add(vo.Id, tmepVo);
            }
        }

        /// <summary>
        /// 获取战宠基础属性
        /// </summary>
        public bool GetTrumpBaseAttr(TrumpVo vo)
        {
            ulong id = vo.Id;

            // Returns false and leaves vo unchanged when no snapshot was saved for its id.
            if (BaseTrumpAttrs.ContainsKey(id))
            {
                TrumpVo tmepVo = BaseTrumpAttrs[id];
                vo.Hp = tmepVo.Hp;
                vo.Mp = tmepVo.Mp;
                vo.Att = tmepVo.Att + (uint)tmepVo.attackByHurt;
                vo.Def = tmepVo.Def;
                vo.Hit = tmepVo.Hit;
                vo.Dodge = tmepVo.Dodge;
                vo.Crit = tmepVo.Crit;
                vo.Flex = tmepVo.Flex;
                vo.DefRe = tmepVo.DefRe;
                vo.HurtRe = tmepVo.HurtRe;
                vo.Hurt = tmepVo.Hurt;
                vo.AttFire = tmepVo.AttFire;
                vo.AttGold = tmepVo.AttGold;
                vo.AttWood = tmepVo.AttWood;
                vo.AttWater = tmepVo.AttWater;
                vo.AttEarth = tmepVo.AttEarth;
                vo.DefFire = tmepVo.DefFire;
                vo.DefGold = tmepVo.DefGold;
                vo.DefWood = tmepVo.DefWood;
                vo.DefWater = tmepVo.DefWater;
                vo.DefEarth = tmepVo.DefEarth;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查所有的buff
        /// </summary>
        public void CheckBuffs()
        {
            // No checks run while the scene is changing.
            if (MapMode.Instance.IsChangingScene) return;
            // Order: the local player first, then every monster, then other players that have an
            // AI controller, then every pet.
            CheckBuffsOne(MeVo.instance, AppMap.Instance.me, OBJTYPE_PLAYER);
            // ToList copies the map list, so roles added or removed while effects fire do not
            // disturb this loop.
            IList<ActionDisplay> monsList = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actionDisplayM in monsList)
            {
                BaseRoleVo monsterVo = actionDisplayM.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(monsterVo, actionDisplayM, OBJTYPE_MONSTER);
            }

            IList<ActionDisplay> playList = AppMap.Instance.playerList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actionDisplay in playList)
            {
                BaseRoleVo playerVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
                // Other players are checked only when AI-driven; the local player is excluded here
                // because it was handled above.
                if (actionDisplay.Controller != null && actionDisplay.Controller.AiController != null && playerVo.Id != MeVo.instance.Id)
                {
                    CheckBuffsOne(playerVo, actionDisplay, OBJTYPE_PLAYER);
                }
            }

            IList<ActionDisplay> petList = AppMap.Instance.petList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actionDisplayP in petList)
            {
                BaseRoleVo tmp = actionDisplayP.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(tmp, actionDisplayP, OBJTYPE_PET);
            }
        }

        /// <summary>
        /// Handles one role per half-second tick. Timed buffs lose 500 from val and are dropped
        /// when they run out; periodic buffs add 500 to lastEffectTime and fire once it reaches
        /// last_interval.
        /// </summary>
        private void CheckBuffsOne(BaseRoleVo roleVo, ActionDisplay actionDisplay, byte objType)
        {
            if (roleVo == null)
            {
                return;
            }
            List<PBuff> meBuff = roleVo.MeBuff;
            bool buffChg = false;
            // Walks backward so RemoveAt does not shift the entries not yet visited.
            for (int i = meBuff.Count - 1; i >= 0; i--)
            {
                PBuff buff = meBuff[i];
                bool expire = CheckExpire(buff);
                if (expire)
                {
                    buffChg = true;
                    meBuff.RemoveAt(i);
                    roleVo.removeBuffID(buff.id);
                    // Only the local player's expiry is reported to the server.
                    if (roleVo == MeVo.instance)
                    {
                        BuffControl.Instance.RemoveBuff(objType, roleVo.Id, buff.id);
                    }
                }
                else
                {
                    SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.lvl);
                    if (buffVo != null && buffVo.last_interval > 0)
                    {
                        // Example: with last_interval 2000 and lastEffectTime starting at 2000
                        // from MakePBuff, the effect fires on tick 1 (2500, leaving 500) and next
                        // on tick 4 (2000), so every 2000. Subtracting keeps the remainder, so the
                        // period does not drift.
                        buff.lastEffectTime += 500;
                        if (buff.lastEffectTime >= buffVo.last_interval)
                        {
                            Singleton<BuffEffect>.Instance.TriggerEvent(buff, buffVo, roleVo, actionDisplay);
                            buff.lastEffectTime -= (uint)buffVo.last_interval;
                        }
                    }
                }
            }
            // The local player is not recomputed here; any other role gets one recompute after all
            // of its expiries.
            if (buffChg && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        /// <summary>
        /// 检查类型改变不能自动消失的buff
        /// </summary>
        private bool CheckExpire(PBuff buff)
        {
            bool expire = false;
            // Only types 2 and 5 count down; every other type never expires here.
            switch (buff.type)
            {
                case 2 /*限时属性buffer*/:
                case 5 /*限时属性debuffer*/:
                    // Example: val 1200 becomes 700, then 200, and expires on the third tick
                    // because 200 ≤ 500, with val then set to 0.
                    expire = buff.val <= 500;
                    buff.val = (uint)(expire ? 0 : buff.val - 500);
                    break;
            }
            return expire;
        }

        /// <summary>
        /// Stores a state flag on a monster or player found by id; pets and ids with no match are
        /// ignored.
        /// </summary>
        public void UpdateStateFlag(byte type, ulong objId, uint flag)
        {
            switch (type)
            {
                case OBJTYPE_MONSTER:
                    // Monsters are looked up by the id as a string.
                    MonsterVo monsterVo = Singleton<MonsterMgr>.Instance.GetMonster(objId.ToString());
                    if (monsterVo != null)
                    {
                        monsterVo.StateFlag = flag;
                    }
                    break;
                case OBJTYPE_PLAYER:
                    if (MeVo.instance.Id == objId)
                    {
                        MeVo.instance.StateFlag = flag;
                    }
                    else
                    {
                        PlayerVo playerVo = PlayerMgr.instance.getPlayer(objId);
                        if (playerVo != null)
                        {
                            playerVo.StateFlag = flag;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills BuffValues for every config entry with a non-empty valueArray and sets the fixed
        /// state-flag table. Dictionary.Add throws on a repeated key, so this runs once and each
        /// id/level pair must be unique.
        /// </summary>
        public void InitConfig()
        {
            Dictionary<uint, object>.ValueCollection collection = BaseDataMgr.instance.GetDicByType<SysBuffVo>().Values;
            foreach (SysBuffVo vo in collection)
            {
                if (vo.valueArray.Length > 0)
                {
                    // Key is id*100+lvl; e.g. id 1001 at level 3 gives 100103. Keys stay distinct
                    // only while levels are below 100.
                    int key = vo.id * 100 + vo.lvl;
                    BuffValues.Add(key, vo.valueArray);
                }
            }

            //buff标记位
            BuffStateFlags[100] = 3;
            //101定身
            BuffStateFlags[101] = 2;
            //102减速
            BuffStateFlags[102] = 7;
            //103加速
            BuffStateFlags[103] = 19;
            //105混乱
            BuffStateFlags[105] = 8;
            //106眩晕
            BuffStateFlags[106] = 16;
            //107昏睡
            BuffStateFlags[107] = 1;
            //110浮空
            BuffStateFlags[110] = 32;
            // Ids with no entry here get 0 from GetBuffStateFlag.
            BuffStateFlags[111] = 64;
        }

        /**
         * 获得buff的状态量
         * */
        public uint GetBuffStateFlag(int buffAttrId)
        {
            if (BuffStateFlags.ContainsKey(buffAttrId))
            {
                return BuffStateFlags[buffAttrId];
            }
            return 0;
        }

        /**
         * 获得buff属性
         * */
        public int[] GetBuffValues(uint buffID, uint level)
        {
            // Same key as InitConfig; returns null when the pair has no values, so callers must
            // check.
            int key = (int)buffID * 100 + (int)level;
            if (BuffValues.ContainsKey(key))
            {
                return BuffValues[key];
            }
            return null;
        }

        /**
         * buff检查
         * */
        public void Update()
        {
            // The 0.5 s interval matches the 500 steps used by CheckBuffsOne and CheckExpire.
            if (BuffInit && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                CheckBuffs();
            }
        }

        /**
         * 自己buff初始化
         * */
        public void SetMeBuff(List<PBuff> mebuff)
        {
            // The incoming list is adopted as is and then edited in place below.
            MeVo.instance.MeBuff = mebuff;
            // Listeners are notified and checks are enabled before the loop below scales the timed
            // values.
            this.DataUpdate(UPDATE_ME_BUFF);
            BuffInit = true;
            for (int i = 0; i < mebuff.Count; i++)
            {
                PBuff pbuff = MeVo.instance.MeBuff[i];
                if (pbuff.type == 2 || pbuff.type == 5)
                {
                    // Timed values are scaled by 1000 to the units CheckExpire counts down in 500
                    // steps; e.g. 30 becomes 30000, lasting 60 ticks.
                    pbuff.val = pbuff.val * 1000;
                }
                SysBuffVo vo = BaseDataMgr.instance.GetSysBuffVo(pbuff.id, pbuff.lvl);
                CheckReflectBuff(MeVo.instance, vo, pbuff);
            }
            // The Buffer id list is refreshed only when the local player's display exists.
            if (AppMap.Instance.me != null)
            {
                List<uint> list = new List<uint>();
                for (int i = 0; i < mebuff.Count; i++)
                {
                    list.Add(MeVo.instance.MeBuff[i].id);
                }
                MeVo.instance.Buffer = list;
            }
        }

        /** 生成PBuff */
        public void MakePBuff(SysBuffVo buffVo, PBuff addBuff)
        {
            addBuff.id = (uint)buffVo.id;
            addBuff.lvl = (byte)buffVo.lvl;
            // Starting at last_interval makes a periodic effect fire on the first tick.
            addBuff.lastEffectTime = (uint)buffVo.last_interval;
            if (buffVo.is_debuff)
            {
                addBuff.isDebuff = 1;
            }
            else
            {
                addBuff.isDebuff = 0;
            }
            // last_type 1 to 4 maps to type 2 to 5; types 2 and 5 are the ones CheckExpire counts
            // down. Any other last_type leaves type as it was.
            switch (buffVo.last_type)
            {
                case 1:
                    addBuff.type = 2;
                    break;
                case 2:
                    addBuff.type = 3;
                    break;
                case 3:
                    addBuff.type = 4;
                    break;
                case 4:
                    addBuff.type = 5;
                    break;
            }
            // val takes last_val as is, with no scaling.
            addBuff.val = (uint)buffVo.last_val;
        }

        //有变化才激活Display的buff效果
        public void BuffListChange(ActionDisplay actionDisplay, List<uint> buffList)
        {
            // buffList is a flat sequence of id, level pairs and must have even length.
            BaseRoleVo meVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            List<PBuff> olds = meVo.MeBuff;
            List<uint> news = new List<uint>();
            List<uint> bufIdList = new List<uint>();
            // Example: old buffs A lvl1 and B lvl1 with list [A,2,C,1] drop and rebuild A at level
            // 2 and add C; the second loop then removes B.
            for (int i = 0; i < buffList.Count; i += 2)
            {
                uint buffId = buffList[i];
                uint lvl = buffList[i + 1];
                bool isNew = true;
                bufIdList.Add(buffId);
                for (int j = 0; j < olds.Count; j++)
                {
                    if (olds[j].id == buffId)
                    {
                        // Only the first old entry with this id is checked; a level change drops
                        // it so that a fresh PBuff is built below.
                        if (olds[j].lvl != lvl)
                        {
                            olds.RemoveAt(j);
                        }
                        else
                        {
                            isNew = false;
                        }
                        break;
                    }
                }
                if (isNew)
                {
                    PBuff addBuff = new PBuff();
                    SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);
                    MakePBuff(buffVo, addBuff);          //生成PBuff
                    olds.Add(addBuff);
                    meVo.AddBuffID((uint)buffVo.id);
                    CheckReflectBuff(meVo, buffVo, addBuff);
                }
            }
            // Walks backward so removals do not skip entries.
            for (int i = olds.Count - 1; i >= 0; i--)
            {
                if (!bufIdList.Contains(olds[i].id))
                {
                    meVo.removeBuffID(olds[i].id);
                    olds.RemoveAt(i);
                }
            }

            // Attributes are recomputed even when nothing changed.
            Singleton<BuffAttr>.Instance.CalcAttr(meVo);
        }

        /** 添加Buff */
        public void AddBuff(uint buffId, uint level, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId = 0)
        {
            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, level);
            AddBuff(buffVo, actionDisplay, needSyn, attDisplay, skillId);
        }

        /** 添加Buff */
        public void AddBuff(SysBuffVo buffVo, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId)
        {
            // Follow displays never take buffs.
            if (actionDisplay is FollowDisplay)
            {
                return;
            }

            // These monster ids are exempt: the first only from this buff, the second from every
            // buff.
            if (buffVo.id == 100004 && actionDisplay is MonsterDisplay && actionDisplay.GetMeVoByType<MonsterVo>().monsterId == 910000)
            {
                return;
            }
            if (actionDisplay is MonsterDisplay && actionDisplay.GetMeVoByType<MonsterVo>().monsterId == 710091)
            {
                return;
            }

            // A debuff can be dodged through the target's top skill controller, which checks it
            // against the attacker.
            if (buffVo.is_debuff && actionDisplay.Controller != null && actionDisplay.Controller.topSkillController != null)
            {
                if (actionDisplay.Controller.topSkillController.CheckDeBuffMiss(buffVo, attDisplay))
                {
                    return;
                }
            }
            BaseRoleVo meVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            List<PBuff> meBuff = meVo.MeBuff;

            // An existing buff with the same id is replaced, so reapplying resets its level and
            // duration.
            for (int j = 0; j < meBuff.Count; j++)
            {
                if (meBuff[j].id == buffVo.id)
                {
                    meBuff.RemoveAt(j);
                    break;
                }
            }
            PBuff addBuff = new PBuff();

            //生成PBuff
            MakePBuff(buffVo, addBuff);
            meBuff.Add(addBuff);
            meVo.AddBuffID((uint)buffVo.id);

            // Sent to the server for the local player, or when needSyn is set and the target is a
            // monster or another player.
            if (meVo == MeVo.instance || ((needSyn) && (actionDisplay.Type == DISPLAY_TYPE_MONSTER || actionDisplay.Type == DISPLAY_TYPE_OTHER_PLAYER)))
            {
                byte objType = (byte)GameConst.GetObjType(actionDisplay.Type);
                byte attObjType = 0;
                ulong aId = 0;
                // Without an attacker, its type and id are sent as 0.
                if (attDisplay != null)
                {
                    attObjType = (byte)GameConst.GetObjType(attDisplay.Type);
                    aId = attDisplay.GetVo().Id;
                }
                BuffControl.Instance.AddBuff(objType, meVo.Id, (uint)buffVo.id, buffVo.lvl, skillId, attObjType, aId);
            }
            // Roles other than the local player recompute their attributes locally.
            if (meVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(meVo);
            }

            if (buffVo.id == BUFFID_UNBEAT)
            {
                meVo.SetUnbeatFlag();
            }
            //魅惑状态记录
            if (buffVo.id == BUFFID_CHARM && attDisplay != null)
            {
                // The charm target is the attacker, stored by id and display type.
                meVo.CharmTargetID = attDisplay.GetVo().Id;
                meVo.CharmTargetType = attDisplay.Type;
            }

            // Reflect settings are refreshed after the buff has been added to the list.
            CheckReflectBuff(meVo, buffVo, addBuff);

            //战宠额外处理
            if ((needSyn) && (actionDisplay.Type == DISPLAY_TYPE_PET))
            {
                // Pets with needSyn also go through SendPetBuff; masterID stays 0 when the pet has
                // no master.
                TrumpVo tMeVo = actionDisplay.GetMeVoByType<TrumpVo>();
                ulong masterID = 0;
                if (tMeVo != null && tMeVo.MasterVo != null)
                    masterID = tMeVo.MasterVo.Id;
                BuffControl.Instance.SendPetBuff((uint)actionDisplay.GetVo().Id, masterID, (uint)buffVo.id, buffVo.lvl, attDisplay);
            }
        }

        /**
         * 删除buff
         * */
        public void RemoveBuff(uint buffID, ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo meVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            List<PBuff> meBuff = meVo.MeBuff;
            // The MeBuff list is edited only for the local player, monsters and pets; for other
            // players only the id record below changes.
            if (MeVo.instance.Id == meVo.Id || actionDisplay.Type == DISPLAY_TYPE_MONSTER || actionDisplay.Type == DISPLAY_TYPE_PET)
            {
                for (int j = 0; j < meBuff.Count; j++)
                {
                    if (meBuff[j].id == buffID)
                    {
                        meBuff.RemoveAt(j);
                        break;
                    }
                }
            }
            // removeBuffID reports whether the id was present; when it was not, nothing else
            // happens.
            bool change = meVo.removeBuffID(buffID);

            if (change && meVo == MeVo.instance)
            {
                byte objType = OBJTYPE_PLAYER;
                if (actionDisplay.Type == DISPLAY_TYPE_MONSTER)
                {
                    objType = OBJTYPE_MONSTER;
                }
                BuffControl.Instance.RemoveBuff(objType, meVo.Id, buffID);
            }

            if (change && meVo != MeVo.instance)
            {
                //计算buff增减属性
                Singleton<BuffAttr>.Instance.CalcAttr(meVo);
            }
        }

        /**
         * 清除一个角色上的buff
         * removeType:1--所有buff 2--增益buff 3--减益buff
         * rate:0-10000
         * */
        public void RemoveAllBuff(ActionDisplay actionDisplay, int removeType, int rate)
        {
            BaseRoleVo meVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            // Only the local player's removals are flagged for sync.
            bool needSyn = (meVo.Id == MeVo.instance.Id);
            List<PBuff> sourceMeBuff = meVo.MeBuff;
            // Walks backward because RemoveBuff removes from this same list.
            for (int i = sourceMeBuff.Count - 1; i >= 0; i--)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(sourceMeBuff[i].id, sourceMeBuff[i].lvl);
                bool isAdd = false;
                // Each matching buff gets its own independent roll, so any number of the matching
                // buffs may be removed in one call.
                if (removeType == BUFF_ALL)
                {
                    isAdd = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_BUFF && !buffVo.is_debuff)
                {
                    isAdd = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_DEBUFF && buffVo.is_debuff)
                {
                    isAdd = CheckRate(rate);
                }
                if (isAdd)
                {
                    RemoveBuff(sourceMeBuff[i].id, actionDisplay, needSyn);
                }
            }
        }

        /// <summary>
        /// Passes when MathUtils.Random() is at most rate, so larger rates remove buffs more often.
        /// </summary>
        private bool CheckRate(int rate)
        {
            int random = com.game.utils.MathUtils.Random();
            return random <= rate;
        }

        //睡眠被攻击时唤醒！此外还可以运用于其他类型的buff攻击唤醒
        public void AwakeAfterBeAttack(ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo meVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            if (meVo.isSleep())
            {
                RemoveBuff(BUFFID_SLEEP, actionDisplay, needSyn);
            }
        }

        //检查是否是buff反射攻击类buff
        private void CheckReflectBuff(BaseRoleVo roleVo, SysBuffVo buffVo, PBuff buff)
        {
            // A reflect buff has at least three values with 104 first; the second equal to 1
            // selects percent mode, and the third is the amount.
            if (buffVo.valueArray.Length > 2 && buffVo.valueArray[0] == BUFF_ATTR_REFLECT)
            {
                // Ends val/1000 seconds from now; e.g. val 5000 lasts 5 s.
                roleVo.BuffReflectEndTime = Time.time + (float)buff.val / 1000.0f;
                int[] vals = buffVo.valueArray;
                roleVo.BuffReflectHurtPercent = vals[1] == 1;
                roleVo.BuffReflectHurtValue = vals[2];
            }
        }
    }
}
