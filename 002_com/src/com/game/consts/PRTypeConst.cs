/*
 * Holds two separate sets of integer codes: MT_ values for scene, task and module, and ST_ values
 * for skill resources, module, mul, icon and sound.
 */
namespace com.game.consts
{
    /// <summary>
    /// Both sets start at 1, so MT_MODULE is 3 while ST_MODULE is 2, and a bare value means
    /// something only once you know which set it belongs to.
    /// </summary>
    public class PRTypeConst
    {
        /// <summary>
        /// 场景
        /// </summary>
        public const int MT_SCENE = 1;
        /// <summary>
        /// 任务
        /// </summary>
        public const int MT_TASK = 2;
        /// <summary>
        /// 模块
        /// </summary>
        public const int MT_MODULE = 3;

        /// <summary>
        /// 技能资源
        /// </summary>
        public const int ST_SKILL = 1;
        /// <summary>
        /// 模块
        /// </summary>
        public const int ST_MODULE = 2;
        /// <summary>
        /// mul
        /// </summary>
        public const int ST_MUL = 3;

        /// <summary>
        /// icon
        /// </summary>
        public const int ST_ICON = 4;
        /// <summary>
        /// sound
        /// </summary>
        public const int ST_SOUND = 5;
    }
}
