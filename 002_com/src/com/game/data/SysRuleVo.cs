/*
 * Panel ids of the rules popup (SysGuideLimitVo rows) named by the views.
 */
namespace com.game.data
{
    public class SysRuleVo
    {
        public enum UIPanelId
        {
            UIPanel_SummonBoss = 56
        }
    }
}
