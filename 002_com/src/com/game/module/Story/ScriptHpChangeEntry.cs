/*
 * Trigger that matches a monster's health falling to a value. The monster id and hp from the
 * condition children join the base comparison.
 */
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 场景中某怪物血量降到某百分比(condition 的 monsterId、hp)。
    /// </summary>
    public class ScriptHpChangeEntry : ScriptBaseSceneEntry
    {
        public string MonsterId;
        public string Hp;
        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            foreach (XMLNode child in node.GetNodeList("condition"))
            {
                MonsterId = child.GetValue("@monsterId") ?? MonsterId;
                // Each attribute keeps its last non-null value across the condition children.
                Hp = child.GetValue("@hp") ?? Hp;
            }
        }
        public override bool Equals(object other)
        {
            ScriptHpChangeEntry o = other as ScriptHpChangeEntry;
            // Hp is compared as text, so the raised entry must spell the value exactly as the
            // script does; "50" and "50.0" differ.
            return base.Equals(other) && o != null && MonsterId == o.MonsterId && Hp == o.Hp;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
