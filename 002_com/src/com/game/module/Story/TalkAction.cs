/*
 * Shows one dialogue line in StoryView and waits for finished. Because it is a manual step, a
 * click on the mask lets StoryMode move on. AfterPlayed hides the talk box again at story end.
 */
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 对话：id 为 -1 主角、-2 剧情宠物，其余为创建的角色；点击后结束。
    /// </summary>
    public class TalkAction : BaseAction
    {
        protected string npcId;
        protected string words;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override bool MannualSwitch
        {
            get { return true; }
        }

        public override bool CanMannualSwitch
        {
            get { return true; }
        }

        public override void ParseNode(XMLNode node)
        {
            npcId = node.GetValue("@id");
            // Puts the player's name into [playername], wrapped in an NGUI colour tag.
            words = node.GetValue("@text").Replace("[playername]", "[03cc04]" + MeVo.instance.Name + "[-]");
        }

        public override void Run()
        {
            finished = false;
            string name = MeVo.instance.Name;
            UnityEngine.GameObject bust = null;
            // Hero and pet lines show the player's name on the left. Other lines take the name and
            // bust from the create step with that id and show on the right, or show an empty name
            // and no bust if there is no such step.
            if ("-1" != npcId && "-2" != npcId)
            {
                CreateAction action = StoryMode.Instance.GetCreateAction(npcId);
                name = action == null ? string.Empty : action.Name;
                bust = action == null ? null : action.Bust;
            }
            Singleton<StoryView>.Instance.ShowTalk(name, words, "-1" == npcId || "-2" == npcId, bust);
        }

        public override void AfterPlayed()
        {
            Singleton<StoryView>.Instance.HideTalk();
        }
    }
}
