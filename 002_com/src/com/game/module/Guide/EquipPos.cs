/*
 * The slots of the role's equipment list (EquipList.GetEquipByPos) that the guides point at.
 */
namespace com.game.module.Guide
{
    public enum EquipPos
    {
        eAccessory1 = 5,
        eAccessory2 = 6
    }
}
