/*
 * Holds one game server's id, name, address, port, state code, state description and open time,
 * built from an XML node's attributes or set one by one. The state code selects a localized label,
 * an NGUI color markup wrapper and an icon sprite name, which the selection screen combines into
 * each entry's display.
 */
namespace com.game.module.login
{
    using com.game.manager;

    public class ServerInfo
    {
        /// <summary>
        /// State codes compared against State; any other value falls to each method's default.
        /// </summary>
        public static int SERVER_STATE_BUSY = 3;
        public static int SERVER_STATE_CLOSE = 4;
        public static int SERVER_STATE_NEW = 1;
        public static int SERVER_STATE_NORMAL = 5;
        public static int SERVER_STATE_PREPARE_OPEN = 6;
        public static int SERVER_STATE_REC = 2;

        public ServerInfo()
        {
        }

        /// <summary>
        /// Every attribute must be present, and id, port, state and open_time must be integer text,
        /// or int.Parse throws a FormatException.
        /// </summary>
        public ServerInfo(XMLNode server)
        {
            this.Id = int.Parse(server["@id"].ToString());
            this.Name = server["@name"].ToString();
            this.IP = server["@ip"].ToString();
            this.Port = int.Parse(server["@port"].ToString());
            this.State = int.Parse(server["@state"].ToString());
            this.StateDesc = server["@state_desc"].ToString();
            this.OpenTime = int.Parse(server["@open_time"].ToString());
        }

        /// <summary>
        /// Returns a sprite name for the state, with "icon_page_2" for any unlisted code.
        /// </summary>
        public string GetIconName()
        {
            if (this.State == SERVER_STATE_REC)
            {
                return "icon_page_2";
            }
            if (this.State == SERVER_STATE_NEW)
            {
                return "icon_page_2";
            }
            if (this.State == SERVER_STATE_NORMAL)
            {
                return "icon_page_2";
            }
            if (this.State == SERVER_STATE_BUSY)
            {
                return "icon_page_2";
            }
            if (this.State == SERVER_STATE_CLOSE)
            {
                return "icon_page_4";
            }
            return "icon_page_2";
        }

        /// <summary>
        /// Returns an NGUI color markup format with a {0} slot for the text; unlisted states get
        /// the same format as SERVER_STATE_NEW.
        /// </summary>
        public string GetStateColor()
        {
            string str = "[FED600]{0}[-]";
            if (this.State == SERVER_STATE_NEW)
            {
                return "[FED600]{0}[-]";
            }
            if (this.State == SERVER_STATE_REC)
            {
                return "[03cc04]{0}[-]";
            }
            if (this.State == SERVER_STATE_NORMAL)
            {
                return "[03cc04]{0}[-]";
            }
            if (this.State == SERVER_STATE_BUSY)
            {
                return "[db0d0d]{0}[-]";
            }
            if (this.State == SERVER_STATE_CLOSE)
            {
                return "[a3a3a3]{0}[-]";
            }
            if (this.State == SERVER_STATE_PREPARE_OPEN)
            {
                str = "[a3a3a3]{0}[-]";
            }
            return str;
        }

        /// <summary>
        /// Fills the state's localized word into a format string that must contain {0}; an unlisted
        /// state gives an empty word. With no format given, GetStateColor supplies one, so a busy
        /// server gives "[db0d0d]" plus its word plus "[-]".
        /// </summary>
        public string ServerStateStr(string color = "")
        {
            string word = string.Empty;
            if (this.State == SERVER_STATE_NEW)
            {
                word = LanguageManager.GetWord("ServerInfo_100");
            }
            else if (this.State == SERVER_STATE_REC)
            {
                word = LanguageManager.GetWord("ServerInfo_200");
            }
            else if (this.State == SERVER_STATE_BUSY)
            {
                word = LanguageManager.GetWord("ServerInfo_300");
            }
            else if (this.State == SERVER_STATE_CLOSE)
            {
                word = LanguageManager.GetWord("ServerInfo_400");
            }
            else if (this.State == SERVER_STATE_NORMAL)
            {
                word = LanguageManager.GetWord("ServerInfo_500");
            }
            else if (this.State == SERVER_STATE_PREPARE_OPEN)
            {
                word = LanguageManager.GetWord("ServerInfo_600");
            }
            if (color == string.Empty)
            {
                color = this.GetStateColor();
            }
            return string.Format(color, word);
        }

        public int Id { get; set; }

        public string IP { get; set; }

        public string Name { get; set; }

        public int OpenTime { get; set; }

        public int Port { get; set; }

        public int State { get; set; }

        public string StateDesc { get; set; }
    }
}
