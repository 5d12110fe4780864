/*
 * Kinds of the pay ranking activities: by money paid in, by money spent.
 */
namespace com.game.consts
{
    public enum IA_Type : byte
    {
        PRECH = 1,
        PERCH = 2
    }
}
