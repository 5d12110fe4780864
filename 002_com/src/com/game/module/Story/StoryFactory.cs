/*
 * Turns the type string of a scripted story element into a fresh object: GetEntry builds trigger
 * conditions and GetAction builds story actions. Both are static, keep no state and return a new
 * instance on every call, so callers can parse into and keep each result independently. Any string
 * outside the listed cases yields null rather than an exception, so the caller decides whether to
 * skip or report an unknown type.
 */
using Com.Game;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 工厂
    /// </summary>
    public class StoryFactory
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public StoryFactory()
        {
        }

        /// <summary>
        /// 解析返回条件实例
        /// </summary>
        public static ScriptBaseEntry GetEntry(string type)
        {
            // Matching is exact and case-sensitive: "enter_scene" builds a scene-entry condition,
            // while "Enter_Scene" or a trailing space falls through to null. Several keys differ
            // from their class names, such as "quest_add" mapping to ScriptReveiveTaskEntry and
            // "marriage_start" to ScriptMarry.
            switch (type)
            {
                case "enter_scene":
                    return new ScriptEnterSceneEntry();
                case "exit_scene":
                    return new ScriptExitSceneEntry();
                case "start_stage":
                    return new ScriptStartStageEntry();
                case "fight_stage":
                    return new ScriptFightStageEntry();
                case "end_stage":
                    return new ScriptEndStageEntry();
                case "quest_add":
                    return new ScriptReveiveTaskEntry();
                case "quest_finished":
                    return new ScriptFinishTaskEntry();
                case "level_up":
                    return new ScriptLevelUpEntry();
                case "hp_change":
                    return new ScriptHpChangeEntry();
                case "born":
                    return new ScriptBorn();
                case "hero_arrive_area":
                    return new ScriptHeroArriveAreaEntry();
                case "marriage_start":
                    return new ScriptMarry();
                // Null here means the type is not a known condition, so callers must check it
                // before calling ParseNode on the result.
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// 根据类型解析并得到剧情脚本中的某个对象实例
        /// </summary>
        public static BaseAction GetAction(string type)
        {
            // Keys mix styles, some snake_case like "cam_move" and some camelCase like "effectOn"
            // and "mapChange", so the exact spelling from the script file must be used.
            switch (type)
            {
                case "talk":
                    return new TalkAction();
                case "talk_head":
                    return new TalkHeadAction();
                // "effectOn" and "effect" are separate keys that build different action classes.
                case "effectOn":
                    return new EffectOnAction();
                case "effect":
                    return new EffectAction();
                case "full_effect":
                    return new FullEffectAction();
                case "create":
                    return new CreateAction();
                case "find_monster":
                    return new FindMonsterAction();
                case "find_npc":
                    return new FindNpcAction();
                case "move":
                    return new MoveAction();
                case "visible":
                    return new VisibleAction();
                case "remove":
                    return new RemoveAction();
                case "direction":
                    return new DirectionAction();
                case "lookat":
                    return new LookAtAction();
                case "pose":
                    return new PoseAction();
                case "spell":
                    return new SpellAction();
                case "delay":
                    return new DelayAction();
                case "horse":
                    return new HorseAction();
                case "movie":
                    return new MovieAction();
                case "aside":
                    return new AsideAction();
                case "subtitle":
                    return new SubtitleAction();
                case "cam_move":
                    return new CameraMoveAction();
                case "cam_shock":
                    return new CameraShockAction();
                case "cam_zoom":
                    return new CameraZoomAction();
                case "emotion":
                    return new EmotionAction();
                case "mapChange":
                    return new MapChangeAction();
                case "leaveDungeon":
                    return new LeaveDungeonAction();
                case "playAudio":
                    return new PlayAudioAction();
                // An unknown action type returns null, the same contract as GetEntry.
                default:
                    return null;
            }
        }
    }
}
