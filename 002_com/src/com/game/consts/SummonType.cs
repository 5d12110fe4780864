/*
 * Kinds of summoned bosses asked for from the server.
 */
namespace com.game.consts
{
    public enum SummonType : byte
    {
        eSTYPE_TODAY_WEAPON = 1
    }
}
