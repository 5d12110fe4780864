/*
 * Entry point for scripted stories. MarryStart plays the wedding story and runs callback when it
 * ends, or at once if the script has no such story.
 */
using com.game.module.test;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情的触发入口。
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        /// <summary>
        /// 婚礼剧情(marriage_start)，播完回调
        /// </summary>
        public void MarryStart(Callback callback)
        {
            StoryMode.Instance.TriggerStory(new ScriptMarry(), callback);
        }
    }
}
