/*
 * Holds a role's combat data: base, elemental and damage stats kept in IntMixer and UintMixer
 * wrappers behind plain properties, a bitmask of status states, and the list of active buff ids.
 * Writing StateFlag makes the attached ActionControler re-check hiding, raise a data update and
 * stop walking when movement is blocked. Changing buffs through Buffer, AddBuffID or removeBuffID
 * starts or stops buff effects through the same controller. Listeners subscribe to
 * DataUpdatedHandler and receive an int code from DataUpdate. SetAttributeValue and
 * GetAttributeValue map AttributeType numbers onto the stat properties, and setAttrByPBaseAttr
 * copies a whole PBaseAttr in one pass.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using com.game.Public.Message;
using UnityEngine;
using com.u3d.bases.display;
using com.net;
using com.game.manager;
using PCustomDataType;
using com.u3d.bases.debug;
using com.game.utils;
using com.game.Public.core;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.vo;

namespace com.game.vo
{
	public class BaseRoleVo : DisplayVo
	{
		/// <summary>
		/// Code that CheckFlagLimit passes to DataUpdate after every StateFlag write, as opposed to
		/// DataUpdate's default code of 0.
		/// </summary>
		public static readonly int DATA_HP_UPDATE = 1;

		public delegate void MeMonsterDataUpateHandler(int code);

		/// <summary>
		/// Raised only through DataUpdate, which calls each subscriber once with the code it was
		/// given.
		/// </summary>
		public event MeMonsterDataUpateHandler DataUpdatedHandler;

		public uint mapId;

		public float attackTime;

		public float attackDistance;

		public float damage_per = 1;

		public bool isDie;

		public uint lastHp;

        public float MoveRatio = 1;

		private bool _isVertigo;

		private bool _isSilent;

		private int _interferenceNumber1;

		private int _interferenceNumber2;

		private int _interferenceNumber3;

		private uint _hurtResist;

        private bool _isUnbeatable;

        public bool NeedKeep = false;

        /// <summary>
        /// Not read by IsCharm, which tests only the ChaosBit of stateFlag; both fields stay 0
        /// until they are set from outside this class.
        /// </summary>
        public ulong CharmTargetID = 0;

        public int CharmTargetType = 0;

        /// <summary>
        /// Every stat below is read and written through its mixer's Value by the matching property,
        /// and no other code in this class touches the mixers.
        /// </summary>
        private UintMixer _curMp = new UintMixer();

        private UintMixer _curHp = new UintMixer();

        private IntMixer _level = new IntMixer();

        private UintMixer _hp = new UintMixer();

        private UintMixer _mp = new UintMixer();

        private UintMixer _att = new UintMixer();

        private UintMixer _def = new UintMixer();

        private UintMixer _hit = new UintMixer();

        private IntMixer _dodge = new IntMixer();

        private UintMixer _crit = new UintMixer();

        private UintMixer _flex = new UintMixer();

        private UintMixer _hurtRe = new UintMixer();

        private UintMixer _defRe = new UintMixer();

        private UintMixer _hurt = new UintMixer();

        private UintMixer _attFire = new UintMixer();

        private UintMixer _attGold = new UintMixer();

        private UintMixer _attWood = new UintMixer();

        private UintMixer _attWater = new UintMixer();

        private UintMixer _attEarth = new UintMixer();

        private UintMixer _defFire = new UintMixer();

        private UintMixer _defGold = new UintMixer();

        private UintMixer _defWood = new UintMixer();

        private UintMixer _defWater = new UintMixer();

        private UintMixer _defEarth = new UintMixer();

        private UintMixer _speed = new UintMixer();

        private UintMixer _attSpeed = new UintMixer();

        private UintMixer _hurtRatioFire = new UintMixer();

        private UintMixer _hurtRatioGold = new UintMixer();

        private UintMixer _hurtRatioWood = new UintMixer();

        private UintMixer _hurtRatioWater = new UintMixer();

        private UintMixer _hurtRatioEarth = new UintMixer();

        private UintMixer _fightPoint = new UintMixer();

        private UintMixer _hurtAdd = new UintMixer();

        private UintMixer _hurtAdd_LD = new UintMixer();

        private UintMixer _hurtAdd_GW = new UintMixer();

        /// <summary>
        /// Bitmask of StatusBitType bits tested by the IsCharm, IsNoCri, IsNoMove, isNoUseSkill,
        /// isSleep, isHide and isNoBeAttack methods. Write it through StateFlag so that
        /// CheckFlagLimit runs. SetUnbeatFlag is the only code here that changes it without that
        /// step.
        /// </summary>
        private uint stateFlag = 0;

        public uint stiffOpp = 6000;

		public CacheDamageVo CacheDamageVo { get; set; }

		/// <summary>
		/// When this is null, the buff effects, hide checks and walk stopping in this class are all
		/// skipped, but the flags and the buff list still change.
		/// </summary>
		public virtual ActionControler Controller { get; set; }

        /// <summary>
        /// Separate from buffer: the effect logic in this class works only on the uint ids in
        /// buffer and never reads these records.
        /// </summary>
        public List<PCustomDataType.PBuff> MeBuff = new List<PCustomDataType.PBuff>();
        
        public uint HurtDownResist = 0;

        public float BuffReflectEndTime;

        public int BuffReflectHurtValue;

        public bool BuffReflectHurtPercent;

        /// <summary>
        /// Unlike buffer, this list is not created here and stays null until it is assigned.
        /// </summary>
        public List<uint> InitBuffList;

        /// <summary>
        /// The setter stores the new mask before calling CheckFlagLimit, so those checks already
        /// see the new bits; assigning an unchanged value still runs them.
        /// </summary>
        public uint StateFlag
        {
            get
            {
                return stateFlag;
            }
            set
            {
                stateFlag = value;

                CheckFlagLimit();
            }
        }

        public List<uint> Buffer
        {
            get
            {
                // Returns the live list, so a caller that edits it in place skips the effect start
                // and stop done by the setter and by AddBuffID or removeBuffID.
                return buffer;
            }
            set
            {
                // 在这里求两个集合差集，得到差集里都有哪些技能被add和remove，add时播放特效，remove时停止播放相关特效
                var old = buffer;
                buffer = value;
                // SetBuffStatus compares against the previous list reference. Passing back the
                // same list object after editing it finds no difference and changes no effects.
                // With a Controller attached, a null value throws there.
                SetBuffStatus(old);
            }
        }

        /// <summary>
        /// AddBuffID keeps this list free of duplicates, but a list assigned through Buffer is
        /// stored exactly as given.
        /// </summary>
        private List<uint> buffer = new List<uint>();

		/// <summary>
		/// Invokes each subscriber from a snapshot of the invocation list, so handlers added or
		/// removed during the loop only count from the next call. An exception in one handler stops
		/// the rest.
		/// </summary>
		public void DataUpdate(int code = 0)
		{
			if (DataUpdatedHandler != null) {
                foreach (var handle in DataUpdatedHandler.GetInvocationList())
                {
                    ((MeMonsterDataUpateHandler)handle).Invoke(code);
                }
			}
		}

        /// <summary>
        /// Virtual so a derived role can override it; the base version just forwards to _curHp, and
        /// the same holds for CurMp.
        /// </summary>
        public virtual uint CurHp
        {
            get
            {
                return _curHp.Value;
            }
            set
            {
                _curHp.Value = value;
            }
        }

        public virtual uint CurMp
        {
            get
            {
                return _curMp.Value;
            }
            set
            {
                _curMp.Value = value;
            }
        }

        /// <summary>
        /// Signed and stored in an IntMixer, like Dodge. Unlike most stats, it can't be reached
        /// through SetAttributeValue or GetAttributeValue.
        /// </summary>
        public int Level
        {
            get
            {
                return _level.Value;
            }
            set
            {
                _level.Value = value;
            }
        }

        public uint Hp
        {
            get
            {
                return _hp.Value;
            }
            set
            {
                _hp.Value = value;
            }
        }

        public uint Mp
        {
            get
            {
                return _mp.Value;
            }
            set
            {
                _mp.Value = value;
            }
        }

        public uint Att
        {
            get
            {
                return _att.Value;
            }
            set
            {
                _att.Value = value;
            }
        }

        public uint Def
        {
            get
            {
                return _def.Value;
            }
            set
            {
                _def.Value = value;
            }
        }

        public uint Hit
        {
            get
            {
                return _hit.Value;
            }
            set
            {
                _hit.Value = value;
            }
        }

        public int Dodge
        {
            get
            {
                return _dodge.Value;
            }
            set
            {
                _dodge.Value = value;
            }
        }

        public uint Crit
        {
            get
            {
                return _crit.Value;
            }
            set
            {
                _crit.Value = value;
            }
        }

        public uint Flex
        {
            get
            {
                return _flex.Value;
            }
            set
            {
                _flex.Value = value;
            }
        }

        public uint HurtRe
        {
            get
            {
                return _hurtRe.Value;
            }
            set
            {
                _hurtRe.Value = value;
            }
        }

        public uint DefRe
        {
            get
            {
                return _defRe.Value;
            }
            set
            {
                _defRe.Value = value;
            }
        }

        public uint Hurt
        {
            get
            {
                return _hurt.Value;
            }
            set
            {
                _hurt.Value = value;
            }
        }

        public uint AttFire
        {
            get
            {
                return _attFire.Value;
            }
            set
            {
                _attFire.Value = value;
            }
        }

        public uint AttGold
        {
            get
            {
                return _attGold.Value;
            }
            set
            {
                _attGold.Value = value;
            }
        }

        public uint AttWood
        {
            get
            {
                return _attWood.Value;
            }
            set
            {
                _attWood.Value = value;
            }
        }

        public uint AttWater
        {
            get
            {
                return _attWater.Value;
            }
            set
            {
                _attWater.Value = value;
            }
        }

        public uint AttEarth
        {
            get
            {
                return _attEarth.Value;
            }
            set
            {
                _attEarth.Value = value;
            }
        }

        public uint DefFire
        {
            get
            {
                return _defFire.Value;
            }
            set
            {
                _defFire.Value = value;
            }
        }

        public uint DefGold
        {
            get
            {
                return _defGold.Value;
            }
            set
            {
                _defGold.Value = value;
            }
        }

        public uint DefWood
        {
            get
            {
                return _defWood.Value;
            }
            set
            {
                _defWood.Value = value;
            }
        }

        public uint DefWater
        {
            get
            {
                return _defWater.Value;
            }
            set
            {
                _defWater.Value = value;
            }
        }

        public uint DefEarth
        {
            get
            {
                return _defEarth.Value;
            }
            set
            {
                _defEarth.Value = value;
            }
        }

        public uint Speed
        {
            get
            {
                return _speed.Value;
            }
            set
            {
                _speed.Value = value;
            }
        }

        public uint AttSpeed
        {
            get
            {
                return _attSpeed.Value;
            }
            set
            {
                _attSpeed.Value = value;
            }
        }

        public uint HurtRatioGold
        {
            get
            {
                return _hurtRatioGold.Value;
            }
            set
            {
                _hurtRatioGold.Value = value;
            }
        }

        public uint HurtRatioWood
        {
            get
            {
                return _hurtRatioWood.Value;
            }
            set
            {
                _hurtRatioWood.Value = value;
            }
        }

        public uint HurtRatioWater
        {
            get
            {
                return _hurtRatioWater.Value;
            }
            set
            {
                _hurtRatioWater.Value = value;
            }
        }

        public uint HurtRatioFire
        {
            get
            {
                return _hurtRatioFire.Value;
            }
            set
            {
                _hurtRatioFire.Value = value;
            }
        }

        public uint HurtRatioEarth
        {
            get
            {
                return _hurtRatioEarth.Value;
            }
            set
            {
                _hurtRatioEarth.Value = value;
            }
        }

        public uint FightPoint
        {
            get
            {
                return _fightPoint.Value;
            }
            set
            {
                _fightPoint.Value = value;
            }
        }

        public uint HurtAdd
        {
            get
            {
                return _hurtAdd.Value;
            }
            set
            {
                _hurtAdd.Value = value;
            }
        }

        public uint HurtAdd_LD
        {
            get
            {
                return _hurtAdd_LD.Value;
            }
            set
            {
                _hurtAdd_LD.Value = value;
            }
        }

        public uint HurtAdd_GW
        {
            get
            {
                return _hurtAdd_GW.Value;
            }
            set
            {
                _hurtAdd_GW.Value = value;
            }
        }

        /// <summary>
        /// Writes one stat chosen by its AttributeType number, casting to uint for every stat but
        /// Dodge. In an unchecked context a negative input wraps, so -1 is stored as 4294967295.
        /// Numbers with no case here, including Level, the elemental hurt ratios, FightPoint and
        /// the HurtAdd values, are ignored without error.
        /// </summary>
        public void SetAttributeValue(int type, int value)
        {
            switch (type)
            {
                case (int)AttributeType.CurHp:
                    CurHp = (uint)value;
                    break;
                case (int)AttributeType.Hp:
                    Hp = (uint)value;
                    break;
                case (int)AttributeType.CurMp:
                    CurMp = (uint)value;
                    break;
                case (int)AttributeType.Mp:
                    Mp = (uint)value;
                    break;
                case (int)AttributeType.Att:
                    Att = (uint)value;
                    break;
                case (int)AttributeType.Def:
                    Def = (uint)value;
                    break;
                case (int)AttributeType.Hit:
                    Hit = (uint)value;
                    break;
                case (int)AttributeType.Dodge:
                    Dodge = value;
                    break;
                case (int)AttributeType.Crit:
                    Crit = (uint)value;
                    break;
                case (int)AttributeType.Flex:
                    Flex = (uint)value;
                    break;
                case (int)AttributeType.HurtRe:
                    HurtRe = (uint)value;
                    break;
                case (int)AttributeType.DefRe:
                    DefRe = (uint)value;
                    break;
                case (int)AttributeType.Hurt:
                    Hurt = (uint)value;
                    break;
                case (int)AttributeType.AttFire:
                    AttFire = (uint)value;
                    break;
                case (int)AttributeType.AttGold:
                    AttGold = (uint)value;
                    break;
                case (int)AttributeType.AttWood:
                    AttWood = (uint)value;
                    break;
                case (int)AttributeType.AttWater:
                    AttWater = (uint)value;
                    break;
                case (int)AttributeType.AttEarth:
                    AttEarth = (uint)value;
                    break;
                case (int)AttributeType.DefFire:
                    DefFire = (uint)value;
                    break;
                case (int)AttributeType.DefGold:
                    DefGold = (uint)value;
                    break;
                case (int)AttributeType.DefWood:
                    DefWood = (uint)value;
                    break;
                case (int)AttributeType.DefWater:
                    DefWater = (uint)value;
                    break;
                case (int)AttributeType.DefEarth:
                    DefEarth = (uint)value;
                    break;
                case (int)AttributeType.Speed:
                    Speed = (uint)value;
                    break;
                case (int)AttributeType.AttSpeed:
                    AttSpeed = (uint)value;
                    break;
            }
        }

        /// <summary>
        /// Reads one stat by its AttributeType number. An unmatched number returns 0, which looks
        /// the same as a stat that really is 0. Dodge is cast to uint, so a dodge of -5 comes back
        /// as 4294967291 in an unchecked context.
        /// </summary>
        public uint GetAttributeValue(int type)
        {
            uint value = 0;
            switch (type)
            {
                case (int)AttributeType.CurHp:
                    value = CurHp;
                    break;
                case (int)AttributeType.Hp:
                    value = Hp;
                    break;
                case (int)AttributeType.CurMp:
                    value = CurMp;
                    break;
                case (int)AttributeType.Mp:
                    value = Mp;
                    break;
                case (int)AttributeType.Att:
                    value = Att;
                    break;
                case (int)AttributeType.Def:
                    value = Def;
                    break;
                case (int)AttributeType.Hit:
                    value = Hit;
                    break;
                case (int)AttributeType.Dodge:
                    value = (uint)Dodge;
                    break;
                case (int)AttributeType.Crit:
                    value = Crit;
                    break;
                case (int)AttributeType.Flex:
                    value = Flex;
                    break;
                case (int)AttributeType.HurtRe:
                    value = HurtRe;
                    break;
                case (int)AttributeType.DefRe:
                    value = DefRe;
                    break;
                case (int)AttributeType.Hurt:
                    value = Hurt;
                    break;
                case (int)AttributeType.AttFire:
                    value = AttFire;
                    break;
                case (int)AttributeType.AttGold:
                    value = AttGold;
                    break;
                case (int)AttributeType.AttWood:
                    value = AttWood;
                    break;
                case (int)AttributeType.AttWater:
                    value = AttWater;
                    break;
                case (int)AttributeType.AttEarth:
                    value = AttEarth;
                    break;
                case (int)AttributeType.DefFire:
                    value = DefFire;
                    break;
                case (int)AttributeType.DefGold:
                    value = DefGold;
                    break;
                case (int)AttributeType.DefWood:
                    value = DefWood;
                    break;
                case (int)AttributeType.DefWater:
                    value = DefWater;
                    break;
                case (int)AttributeType.DefEarth:
                    value = DefEarth;
                    break;
                case (int)AttributeType.Speed:
                    value = Speed;
                    break;
                case (int)AttributeType.AttSpeed:
                    value = AttSpeed;
                    break;
            }
            return value;
        }

		/// <summary>
		/// Kept in a plain uint field, not in a mixer like the other stats.
		/// </summary>
		public uint HurtResist
		{
			get
			{
				return _hurtResist;
			}

			set
			{
				_hurtResist = value;
			}
		}

		/// <summary>
		/// Reads true when either the stored flag or the NoBeAttack bit of stateFlag is set.
		/// Setting false clears only the stored flag, so after SetUnbeatFlag the role stays
		/// unbeatable until StateFlag is rewritten without that bit.
		/// </summary>
		public bool IsUnbeatable
		{
			get
			{
				return _isUnbeatable || isNoBeAttack();
			}
			set
			{
				_isUnbeatable = value;
			}
		}
        
        public bool IsVertigo
        {
            get
            {
                return _isVertigo;
            }
            set
            {
                if (value != _isVertigo)
                {
                    _isVertigo = value;
                }
            }
        }

        /// <summary>
        /// Each of these tests ANDs stateFlag with a single StatusBitType bit, so any other bits
        /// set at the same time do not change the result.
        /// </summary>
        public bool IsCharm()
        {
            return (this.stateFlag & (uint)StatusBitType.ChaosBit) != 0;
        }

        public bool IsNoCri()
        {
            return (this.stateFlag & (uint)StatusBitType.NoCriBit) != 0;
        }


        /// <summary>
        /// For the local player (Id equals MeVo.instance.Id) while MapMode.DisableInput is on, this
        /// always reports that the role can move, whatever the NoMove bit says. That also keeps
        /// CheckFlagLimit from stopping its walk.
        /// </summary>
        public bool IsNoMove()
        {
            if ( Id == MeVo.instance.Id && MapMode.DisableInput) 
            {
                return false;
            }
            return (this.stateFlag & (uint)StatusBitType.NoMove) != 0;
        }

        public bool isNoUseSkill()
        {
            return (this.stateFlag & (uint)StatusBitType.NoUseSkill) != 0;
        }

        public bool isSleep()
        {
            return (this.stateFlag & (uint)StatusBitType.SleepBit) != 0;
        }

        public bool isHide()
        {
            return (this.stateFlag & (uint)StatusBitType.HideBit) != 0;
        }
        /// <summary>
        /// Also feeds the IsUnbeatable getter, so this bit alone makes a role unbeatable.
        /// </summary>
        public bool isNoBeAttack()
        {
            return (this.stateFlag & (uint)StatusBitType.NoBeAttack) != 0;
        }

        /// <summary>
        /// ORs NoBeAttack straight into the field and bypasses the StateFlag setter, so no hide
        /// check, no DATA_HP_UPDATE and no StopWalk follow.
        /// </summary>
        public void SetUnbeatFlag()
        {
            stateFlag = stateFlag | (uint)StatusBitType.NoBeAttack;
        }

        /// <summary>
        /// Starts effects for ids that are in the new list but not in oldBuffers, and stops effects
        /// for ids that have left; ids in both lists are untouched. Example: old {1,2} and new
        /// {2,3} start 3 and stop 1. Each Contains scans a whole list, so the cost grows with the
        /// product of both sizes. With no Controller the new list is kept, but no effect is
        /// touched.
        /// </summary>
        private void SetBuffStatus(List<uint> oldBuffers)
        {
            if (Controller == null) return;

            foreach (var id in buffer)
            {
                if (!oldBuffers.Contains(id))
                {
                    Controller.SetBuffEffect(id, true, true);
                }
            }

            foreach (var id in oldBuffers)
            {
                if (!buffer.Contains(id))
                {
                    Controller.SetBuffEffect(id, false, true);
                }
            }
        }

        /// <summary>
        /// Runs after every StateFlag write. If a controller and its Me exist, it re-evaluates
        /// hiding and raises DATA_HP_UPDATE on the controller's vo. Separately, if IsNoMove now
        /// holds and a controller exists, walking stops at once.
        /// </summary>
        private void CheckFlagLimit ()
        {
            if(Controller != null && Controller.Me != null)
            {
                Controller.Me.CheckHide();

                Controller.GetMeVo().DataUpdate(DATA_HP_UPDATE);
            }
            if (IsNoMove()&&Controller!=null)
            {
                Controller.StopWalk(true);
            }
        }

    	/// <summary>
    	/// Adds the id only once; a repeated id changes nothing and does not restart its effect.
    	/// The effect starts only if a Controller is attached at that moment.
    	/// </summary>
    	public void AddBuffID(uint buffID)
	    {
		    if (!buffer.Contains(buffID))
		    {
				buffer.Add(buffID);
                if (Controller != null)
                {
                    Controller.SetBuffEffect(buffID, true, true);
                }
		    }
	    }

	    /// <summary>
	    /// Returns whether the id was present. List.Remove drops only its first occurrence, which
	    /// matters if a list with duplicates was assigned through Buffer.
	    /// </summary>
	    public bool removeBuffID(uint buffID)
	    {
            if (buffer.Contains(buffID))
		    {
			    buffer.Remove(buffID);
                if (Controller != null)
                {
                    Controller.SetBuffEffect(buffID, false, true);
                    // For this one buff id on a role whose Type is 400, the attack controller is
                    // cast to MonsterAttackController; any other attack controller type there
                    // throws InvalidCastException.
                    if (buffID == 100024 && Type == 400)
                    {
                        ((MonsterAttackController)Controller.AttackController).RecoveryShieldDef();
                    }
                }
                return true;
		    }
		    return false;
	    }

	    /// <summary>
	    /// Copies every stat from a PBaseAttr through the property setters, sending its hurtRatio
	    /// to HurtAdd. HurtAdd_LD, HurtAdd_GW, Level and the status mask keep their values. CurHp
	    /// is written before Hp with no clamping, so a current value above the maximum is kept as
	    /// given.
	    /// </summary>
	    public void setAttrByPBaseAttr(PBaseAttr attr)
	    {
            CurHp = attr.hpCur;
            CurMp = attr.mpCur;
            Hp = attr.hpFull;
            Mp = attr.mpFull;
            Att = attr.att;
            Def = attr.def;
            Hit = attr.hit;
            Dodge = (int)attr.dodge;
            Crit = attr.crit;
            Flex = attr.flex;
            HurtRe = attr.hurtRe;
            DefRe = attr.defRe;
            Hurt = attr.hurt;
            AttFire = attr.attFire;
            AttGold = attr.attGold;
            AttWood = attr.attWood;
            AttWater = attr.attWater;
            AttEarth = attr.attEarth;
            DefFire = attr.defFire;
            DefGold = attr.defGold;
            DefWood = attr.defWood;
            DefWater = attr.defWater;
            DefEarth = attr.defEarth;
            HurtRatioGold = attr.hurtRatioGold;
            HurtRatioWood = attr.hurtRatioWood;
            HurtRatioWater = attr.hurtRatioWater;
            HurtRatioFire = attr.hurtRatioFire;
            HurtRatioEarth = attr.hurtRatioEarth;
            Speed = attr.speed;
            AttSpeed = attr.attSpeed;
            FightPoint = attr.fightPoint;
            HurtAdd = attr.hurtRatio;
	    }

	}
}
