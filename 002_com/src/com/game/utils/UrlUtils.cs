/*
 * Asset bundle urls of the effects, by effect id.
 */
namespace com.game.utils
{
    /// <summary>
    /// Each url is the effect kind's folder, the id as given and the bundle suffix; e.g.
    /// GetSkillEffectUrl("1001") gives Effect/Skill/1001.assetbundle.
    /// </summary>
    public class UrlUtils
    {
        public static string GetUIEffectUrl(string id)
        {
            return "Effect/UI/" + id + ".assetbundle";
        }

        public static string GetSkillEffectUrl(string id)
        {
            return "Effect/Skill/" + id + ".assetbundle";
        }

        public static string GetMainEffectUrl(string id)
        {
            return "Effect/Main/" + id + ".assetbundle";
        }
    }
}
