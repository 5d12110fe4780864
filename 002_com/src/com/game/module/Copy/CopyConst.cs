/*
 * Declares CopyConst as an internal class with no members.
 */
namespace Com.Game.Module.Copy
{
    class CopyConst
    {
    }
}
