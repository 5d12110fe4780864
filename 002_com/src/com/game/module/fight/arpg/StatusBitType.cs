/*
 * Bits of a role's state flag; BuffMode sets them from the buff attributes (107 sleep 1, 101 hold
 * 2, 105 chaos 8, 106 stun 16, 110 32, 111 64).
 */
namespace com.game.module.fight.arpg
{
    public enum StatusBitType : uint
    {
        SleepBit = 1,
        NoMove = 2,
        NoCriBit = 4,
        ChaosBit = 8,
        NoUseSkill = 16,
        HideBit = 32,
        NoBeAttack = 64
    }
}
