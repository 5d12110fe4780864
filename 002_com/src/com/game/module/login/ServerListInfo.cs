/*
 * Builds a tab title for a page of twelve servers from a language format: page 0 gives 1 to 12,
 * page 1 gives 13 to 24.
 */
using com.game.manager;

namespace com.game.module.login
{
    /// <summary>
    /// 选服界面分页：每页 PAGE_SIZE 个服务器。
    /// </summary>
    public class ServerListInfo
    {
        public const int PAGE_SIZE = 12;

        public static string GetTabName(int page)
        {
            return string.Format(LanguageManager.GetWord("SelectServerView_100"), page * PAGE_SIZE + 1, (page + 1) * PAGE_SIZE);
        }
    }
}
