/*
 * Drives the server-selection screen, keeping the player's chosen server in the login view's
 * shared Info rather than in its own state. Init binds the fixed slots and tab template, then
 * fills the screen by calling UpdateServerData directly; the same method reruns whenever
 * SelectServerMode raises its update event with the server code. That refresh picks the current
 * server, rebuilds one tab per page of twelve ids and fills the slots for the current page. The
 * previously-used list is fetched from an authenticated endpoint only the first time its toggle
 * turns on, and is then cached in SelectServerMode.
 */
namespace com.game.module.login
{
    using com.game.manager;
    using com.game.module;
    using com.game.module.test;
    using com.game.Public.Message;
    using Com.Game.Module.Waiting;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SelectServerView : BaseView<SelectServerView>
    {
        /// <summary>
        /// Detaches the handler added in RegisterUpdateHandler; without this, model updates would
        /// still reach this view after it closes.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateServerData);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateServerData);
        }

        /// <summary>
        /// The server id is read back from the slot's "id" label, which SetServerInfo filled, so
        /// every clickable slot must have been filled before it can select anything. If no server
        /// has that id, the view stays open and the current choice is unchanged.
        /// </summary>
        private void SelectServer(GameObject obj)
        {
            ServerInfo serverInfoByServerId = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(int.Parse(NGUITools.FindInChild<UILabel>(obj, "id").text));
            if (serverInfoByServerId != null)
            {
                this.Info = serverInfoByServerId;
                // Refreshes the login view's server display only when it is open.
                if (Singleton<com.game.module.login.LoginView>.Instance.IsOpened)
                {
                    Singleton<com.game.module.login.LoginView>.Instance.SetCurrentServerInfo();
                }
                this.CloseView();
            }
        }

        /// <summary>
        /// Writes one server's id, name, colored state text and icon into the named children of a
        /// slot object.
        /// </summary>
        private void SetServerInfo(GameObject obj, ServerInfo info)
        {
            string word = info.ServerStateStr(string.Empty);
            NGUITools.FindInChild<UILabel>(obj, "id").text = info.Id.ToString();
            NGUITools.FindInChild<UILabel>(obj, "name").text = info.Name;
            NGUITools.FindInChild<UILabel>(obj, "state").text = info.ServerStateStr(word);
            NGUITools.FindInChild<UISprite>(obj, "icon").spriteName = info.GetIconName();
        }

        /// <summary>
        /// On first use the cached list is null, so this starts the request, whose success callback
        /// calls back here with the list stored. Up to ten entries are shown; the remaining slots
        /// are hidden, and entries past the tenth are not shown.
        /// </summary>
        private void ShowLoginServer()
        {
            List<ServerInfo> loginServerList = Singleton<SelectServerMode>.Instance.loginServerList;
            if (loginServerList == null)
            {
                this.RequestLoginedServerList();
            }
            else
            {
                for (int i = 0; i < this.loginServerList.Length; i++)
                {
                    if (i < loginServerList.Count)
                    {
                        this.loginServerList[i].SetActive(true);
                        this.SetServerInfo(this.loginServerList[i], loginServerList[i]);
                    }
                    else
                    {
                        this.loginServerList[i].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores every update code except the server-list one.
        /// </summary>
        private void UpdateServerData(object send, int code)
        {
            if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
            {
                // Picks the current server in order: the same id looked up in the new data, then
                // the login view's ServerId, then the model's default. For example, if the chosen
                // server left the list, the lookup returns null and the next fallback applies.
                if (this.Info != null)
                {
                    this.Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(this.Info.Id);
                }
                if (this.Info == null)
                {
                    this.Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Singleton<com.game.module.login.LoginView>.Instance.ServerId);
                }
                if (this.Info == null)
                {
                    this.Info = Singleton<SelectServerMode>.Instance.GetDefaultServer();
                }
                if (this.Info != null)
                {
                    this.SetServerInfo(this.lastSVObj, this.Info);
                    ServerInfo newServer = Singleton<SelectServerMode>.Instance.GetNewServer();
                    // The new and recommended slots are only ever shown here, never hidden, so
                    // they stay as last set if a later update has no such server.
                    if (newServer != null)
                    {
                        this.SetServerInfo(this.newSVObj, newServer);
                        this.newSVObj.SetActive(true);
                    }
                    newServer = Singleton<SelectServerMode>.Instance.GetRecomServer();
                    if (newServer != null)
                    {
                        this.SetServerInfo(this.defaultSVObj, newServer);
                        this.defaultSVObj.SetActive(true);
                    }
                }
                List<int> serverIdList = Singleton<SelectServerMode>.Instance.serverIdList;
                // Page count is a ceiling division by the twelve slots: 25 ids give (25 + 12 - 1)
                // / 12 = 3 pages.
                int page = (serverIdList.Count + this.severList.Length) - 1;
                page /= this.severList.Length;
                // Moves the current page back to the last page when the list has shrunk.
                if ((this.curPage >= page) && (page > 0))
                {
                    this.curPage = page - 1;
                }
                if (serverIdList.Count > 0)
                {
                    // Starts from whichever is larger, the last page or the last existing tab, so
                    // tabs left over from a longer list are reached and hidden.
                    for (int i = Mathf.Max((int) (page - 1), (int) (this.grid.transform.childCount - 1)); i >= 0; i--)
                    {
                        // Tabs are named by zero-padded page index, 2 becomes "00002";
                        // OnStateChange parses this name back into the page number, and the
                        // template's "00000" name makes it the first tab.
                        string str = string.Format("{0:D5}", i);
                        GameObject obj2 = NGUITools.FindChild(this.grid.gameObject, str);
                        if (i >= page)
                        {
                            obj2.SetActive(false);
                        }
                        else
                        {
                            if (obj2 == null)
                            {
                                // Tabs beyond those already under the grid are cloned from the
                                // template.
                                obj2 = UnityEngine.Object.Instantiate(this.tabModel) as GameObject;
                            }
                            obj2.transform.parent = this.grid.transform;
                            obj2.transform.localScale = Vector3.one;
                            obj2.transform.localPosition = Vector3.zero;
                            obj2.name = str;
                            NGUITools.FindInChild<UILabel>(obj2, "name").text = ServerListInfo.GetTabName(i);
                            obj2.GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
                            obj2.SetActive(true);
                        }
                    }
                }
                // Repositions the tabs after any were added or hidden, then redraws the slots for
                // the current page.
                this.grid.Reposition();
                this.InitCurPath();
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.lastSVObj = base.FindChild("firstList/0");
            this.lastSVObj.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectServer);
            this.newSVObj = base.FindChild("firstList/1");
            this.newSVObj.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectServer);
            this.defaultSVObj = base.FindChild("firstList/2");
            this.defaultSVObj.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectServer);
            // The twelve page slots match the severList array size, and the ten login slots match
            // loginServerList; the child paths must exist in the loaded prefab.
            for (int i = 0; i < 12; i++)
            {
                this.severList[i] = base.FindChild("severList/" + i);
                this.severList[i].GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectServer);
            }
            for (int j = 0; j < 10; j++)
            {
                // Login slot children are numbered from 1, so slot j is child j + 1.
                this.loginServerList[j] = base.FindChild("loginList/" + (j + 1));
                this.loginServerList[j].SetActive(false);
                this.loginServerList[j].GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.SelectServer);
            }
            this.chkLoginServer = this.FindInChild<UIToggle>("logined");
            // Starts unchecked so the previously-used list is not fetched on open.
            this.chkLoginServer.startsActive = false;
            this.labLoginServer = this.FindInChild<UILabel>("loginList/login_server/name");
            EventDelegate.Add(this.chkLoginServer.onChange, new EventDelegate.Callback(this.LoginServerOnClick));
            this.grid = this.FindInChild<UIGrid>("left/Grid");
            // The first tab under the grid serves as the clone template; it is hidden here and
            // shown again when page 0 is built.
            this.tabModel = base.FindChild("left/Grid/0");
            this.tabModel.name = "00000";
            this.tabModel.SetActive(false);
            // Fills the screen at once with current data, without waiting for an update event.
            this.UpdateServerData(null, Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        /// <summary>
        /// Shows the slice of ids for curPage: on page 2, slot 3 shows index 3 + 2 * 12 = 27. Slots
        /// past the end of the list or with an unknown id stay hidden.
        /// </summary>
        private void InitCurPath()
        {
            List<int> serverIdList = Singleton<SelectServerMode>.Instance.serverIdList;
            for (int i = 0; i < this.severList.Length; i++)
            {
                this.severList[i].SetActive(false);
                int index = i + (this.curPage * this.severList.Length);
                if (index < serverIdList.Count)
                {
                    ServerInfo serverInfoByServerId = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(serverIdList[index]);
                    if (serverInfoByServerId != null)
                    {
                        this.SetServerInfo(this.severList[i], serverInfoByServerId);
                        this.severList[i].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// The toggle's change callback runs on both check and uncheck, so only a check of this
        /// toggle loads the list.
        /// </summary>
        private void LoginServerOnClick()
        {
            UIToggle current = UIToggle.current;
            if (current.Equals(this.chkLoginServer) && current.value)
            {
                this.ShowLoginServer();
            }
        }

        /// <summary>
        /// Only the tab being switched on changes the page; the tab switched off also fires with
        /// false.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                this.curPage = int.Parse(UIToggle.current.name);
                this.InitCurPath();
            }
        }

        public void RequestLoginedServerList()
        {
            string loginedServerListUrl = Singleton<LoginMode>.Instance.LoginedServerListUrl;
            // Does nothing when no URL is configured.
            if (loginedServerListUrl != string.Empty)
            {
                // The waiting overlay opens before the request and is closed first thing in the
                // callback, whatever the result.
                Singleton<WaitingView>.Instance.OpenView();
                CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(loginedServerListUrl, delegate (string result) {
                    Singleton<WaitingView>.Instance.CloseView();
                    if (result == string.Empty)
                    {
                        // An empty response counts as a failed request and shows a localized
                        // message.
                        MessageManager.Show(LanguageManager.GetWord("SelectServerView_400"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        JsonData data = JsonMapper.ToObject(result);
                        // Only a JSON object with result 0 is used; any other result does nothing
                        // more. A missing or non-array "list" stores an empty list, which then
                        // hides all ten login slots.
                        if (data.IsObject && (((int) data["result"]) == 0))
                        {
                            List<int> list = new List<int>();
                            JsonData list2 = data["list"];
                            if ((list2 != null) && list2.IsArray)
                            {
                                for (int i = 0; i < list2.Count; i++)
                                {
                                    list.Add((int) list2[i]);
                                }
                            }
                            Singleton<SelectServerMode>.Instance.SetLoginServers(list);
                            this.ShowLoginServer();
                        }
                    }
                }), true);
            }
        }

        private UIGrid grid;
        private UIToggle chkLoginServer;
        private int curPage;
        private UILabel labLoginServer;
        private GameObject[] loginServerList = new GameObject[10];
        private GameObject newSVObj;
        private GameObject defaultSVObj;
        private GameObject lastSVObj;
        private GameObject[] severList = new GameObject[12];
        private GameObject tabModel;

        /// <summary>
        /// Reads and writes the login view's Info, so a choice made here is what the login view
        /// uses.
        /// </summary>
        private ServerInfo Info
        {
            get
            {
                return Singleton<com.game.module.login.LoginView>.Instance.Info;
            }
            set
            {
                Singleton<com.game.module.login.LoginView>.Instance.Info = value;
            }
        }

        /// <summary>
        /// Always true for this view.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/ServerList/ServerListView.assetbundle";
            }
        }
    }
}
