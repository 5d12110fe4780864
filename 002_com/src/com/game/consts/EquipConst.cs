/*
 * Slots (SysEquipVo.pos) of the wardrobe's equipment.
 */
namespace com.game.consts
{
    public class EquipConst
    {
        public const uint FASHION = 8;
        public const uint LIGHT_WEAPON = 7;
    }
}
