/*
 * Damage enters either as another record or as six loose numbers through AddValue and SetValue,
 * and may be multiplied by Scale. It is read back through the per-kind properties or the two sums.
 * Every path works on the same six double fields, so the sums always reflect the latest add, set
 * or scale, and no call order is required.
 */
using UnityEngine;

namespace com.game.module.fight.arpg
{
    /// <summary>
    /// 汇总数据，用于传递时可以减少数据长度
    /// </summary>
    public class CacheDamageVo
    {
        /// <summary>
        /// Leaves every damage amount at zero and IsBeUse false, so DamageAll of a new record is 0.
        /// </summary>
        public CacheDamageVo()
        {
        }

        private string _Name;

        public string Name
        {
            get
            {
                return _Name;
            }
            // The flag is raised before the value is stored and whatever the value is, so even
            // assigning null marks the record as in use.
            set
            {
                IsBeUse = true;
                _Name = value;
            }
        }

        /// <summary>
        /// 是否在使用中
        /// </summary>
        public bool IsBeUse { get; set; }

        private double damageNomal;
        private double damageFire;
        private double damageGold;
        private double damageWood;
        private double damageWater;
        private double damageEarth;

        private double damageNomal_c;
        private double damageFire_c;
        private double damageGold_c;
        private double damageWood_c;
        private double damageWater_c;
        private double damageEarth_c;

        /// <summary>
        /// 全部伤害
        /// </summary> 
        public double DamageAll
        {
            // Example: normal 100 and fire 20, with the other kinds at 0, gives 120 here and 20
            // from FiveDamage, which leaves normal damage out.
            get
            {
                return damageNomal + damageFire + damageGold + damageWood + damageWater + damageEarth;
            }
        }

        public double FiveDamage
        {
            get
            {
                return damageFire + damageGold + damageWood + damageWater + damageEarth;
            }
        }

        public double DamageEarth
        {
            set
            {
                damageEarth = value;
            }
            get
            {
                return damageEarth;
            }
        }

        public double DamageWater
        {
            set
            {
                damageWater = value;
            }
            get
            {
                return damageWater;
            }
        }

        public double DamageWood
        {
            set
            {
                damageWood = value;
            }
            get
            {
                return damageWood;
            }
        }

        public double DamageGold
        {
            set
            {
                damageGold = value;
            }
            get
            {
                return damageGold;
            }
        }

        public double DamageFire
        {
            set
            {
                damageFire = value;
            }
            get
            {
                return damageFire;
            }
        }

        public double DamageNomal
        {
            set
            {
                damageNomal = value;
            }
            get
            {
                return damageNomal;
            }
        }

        public void AddValue(CacheDamageVo cdvo)
        {
            // Each line reads cdvo before writing, so passing this same record doubles every
            // amount; a null argument throws here, before any field changes.
            DamageNomal += cdvo.DamageNomal;
            DamageFire += cdvo.DamageFire;
            DamageGold += cdvo.DamageGold;
            DamageWood += cdvo.DamageWood;
            DamageWater += cdvo.DamageWater;
            DamageEarth += cdvo.DamageEarth;
        }

        public void AddValue(double damageNomal, double damageFire, double damageGold, double damageWood, double damageWater, double damageEarth)
        {
            // The parameters share the private fields' names and hide them, so only the
            // capitalised properties reach the fields; writing damageNomal += damageNomal would
            // change just the parameter.
            DamageNomal += damageNomal;
            DamageFire += damageFire;
            DamageGold += damageGold;
            DamageWood += damageWood;
            DamageWater += damageWater;
            DamageEarth += damageEarth;
        }

        public void SetValue(double damageNomal, double damageFire, double damageGold, double damageWood, double damageWater, double damageEarth)
        {
            // Overwrites all six amounts, so any kind passed as 0 is cleared rather than kept.
            DamageNomal = damageNomal;
            DamageFire = damageFire;
            DamageGold = damageGold;
            DamageWood = damageWood;
            DamageWater = damageWater;
            DamageEarth = damageEarth;
        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="scale"></param>
        public void Scale(double scale)
        {
            // Multiplies the fields directly: scale 0.5 turns normal 100 into 50, and 0 clears all
            // amounts while Name and IsBeUse stay unchanged.
            damageNomal *= scale;
            damageFire *= scale;
            damageGold *= scale;
            damageWood *= scale;
            damageWater *= scale;
            damageEarth *= scale;
        }
    }
}
