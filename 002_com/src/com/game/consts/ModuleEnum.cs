/*
 * Functions that the server can close (GameConfig.isFuncOpen), by their opening id.
 */
namespace com.game.consts
{
    public enum ModuleEnum
    {
        Mark = FunctionOpenEnum.equipMark,
        Refine = FunctionOpenEnum.equipRefining
    }
}
