namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// NPC常量
    /// </summary>
    public class NpcIdConst
    {
        /// <summary>
        /// 赏金任务发布NPC
        /// </summary>
        public const int NpcWantedTask = 20000;
    }
}
