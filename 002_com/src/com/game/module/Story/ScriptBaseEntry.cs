/*
 * Base story trigger: it equals any other entry, and its hash is the runtime type. Subclasses add
 * field checks while equal objects keep one hash.
 */
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情触发条件基类：同类条件之间才相等，子类再比较各自的字段。
    /// </summary>
    public class ScriptBaseEntry : IParseNode
    {
        public virtual void ParseNode(XMLNode node)
        {
        }

        public override bool Equals(object other)
        {
            return other is ScriptBaseEntry;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }
}
