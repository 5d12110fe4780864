/*
 * Subtypes of the money goods that are used up as they are got.
 */
namespace com.game.manager
{
    public enum EnumBagType
    {
        INGOT = 1,
        BOUNDDIAMOND = 2
    }
}
