/*
 * AppStart.RunMode's values: NONE is the editor's run without SDK, against a chosen server.
 */
namespace com.game.consts
{
    public class AppRunMode
    {
        public const int NONE = 0;
    }
}
