/*
 * Trigger that matches the hero entering an area. The area id from the node's condition children
 * joins the base comparison.
 */
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 主角进入场景中的某区域(condition 的 areaId)。
    /// </summary>
    public class ScriptHeroArriveAreaEntry : ScriptBaseSceneEntry
    {
        public string AreaId;
        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            foreach (XMLNode child in node.GetNodeList("condition"))
            {
                // With several condition children, the last one carrying areaId wins. A missing
                // attribute keeps the earlier value.
                AreaId = child.GetValue("@areaId") ?? AreaId;
            }
        }
        public override bool Equals(object other)
        {
            ScriptHeroArriveAreaEntry o = other as ScriptHeroArriveAreaEntry;
            // Ordinal string match. Two entries with no areaId both hold null and compare equal.
            return base.Equals(other) && o != null && AreaId == o.AreaId;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
