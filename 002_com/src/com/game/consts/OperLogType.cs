/*
 * Kinds of the guild's log lines (PGuildLog.type).
 */
namespace com.game.consts
{
    public enum OperLogType
    {
        TYPE_3 = 3,
        TYPE_5 = 5,
        TYPE_6,
        TYPE_7,
        TYPE_8
    }
}
