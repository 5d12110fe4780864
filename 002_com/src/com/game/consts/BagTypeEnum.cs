/*
 * Equipment slots (SysEquipVo.pos) that the furnace treats apart: the book, the mount's armour and
 * the gem.
 */
namespace com.game.consts
{
    public enum BagTypeEnum
    {
        arm_idx = 7,
        armor_idx = 8,
        jewelry_idx = 9
    }
}
