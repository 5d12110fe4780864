/*
 * Holds two prompt texts fetched from LanguageManager; they are instance fields, so each new
 * PromptConst fetches them again.
 */
using com.game.manager;

namespace com.game.consts
{
    public class PromptConst
    {
        /// <summary>
        /// 购买体力提示
        /// </summary>
        public readonly  string BUY_VIGOUR_TIPS = LanguageManager.GetWord("PromptConst_100");
        /// <summary>
        /// 体力不足
        /// </summary>
        public readonly string VIGOUR_NOT_ENOUGH = LanguageManager.GetWord("PromptConst_200");
    }
}
