/*
 * Builds the announcement URL, splits fetched announcement text into a title and content, and
 * decides whether the text should pop up.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>
    /// 更新公告：地址取自更新配置的 @announce(相对地址在更新域名之下)；文本首行为标题，其余为内容；内容变化后才自动弹出。
    /// </summary>
    public class UpdateAnnounceMode : BaseMode<UpdateAnnounceMode>
    {
        public string Title = string.Empty;
        public string Content = string.Empty;
        public bool CanShowAnnounce;

        public string URL
        {
            // A value containing "://" is used as it is. Anything else is joined to UpdateURL with
            // a slash, so "a.txt" becomes UpdateURL + "/a.txt".
            get { return ClientUpdate.announceUrl.Contains("://") ? ClientUpdate.announceUrl : ClientUpdate.UpdateURL + "/" + ClientUpdate.announceUrl; }
        }

        public void SaveAnnounce(string text)
        {
            // Only the first newline splits the text: "T\nx\ny" gives title "T" and content
            // "x\ny". Trim also removes a trailing '\r' left by CRLF line ends.
            string[] parts = text.Split(new char[] { '\n' }, 2);
            Title = parts[0].Trim();
            Content = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            // The whole untrimmed text is compared with the stored copy and then saved, so text
            // that has not changed does not set CanShowAnnounce again.
            CanShowAnnounce = PlayerPrefs.GetString("UpdateAnnounce", string.Empty) != text;
            PlayerPrefs.SetString("UpdateAnnounce", text);
        }
    }
}
