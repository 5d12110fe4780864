/*
 * Fetches the server list XML and keeps it as a lookup from id to ServerInfo, plus the ids in file
 * order. RequestServerList starts at most one load at a time. When a load ends, whether it
 * succeeded or failed, UPDATE_SERVER is raised so listeners such as LoginView can read the
 * lookups. The default-server choice and the list of servers already logged into are both resolved
 * against this stored list.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// 服务器列表：从 LoginMode.ServerListUrl 取 XML(root>0>server 的属性)，按 id 存放。
    /// </summary>
    public class SelectServerMode : BaseMode<SelectServerMode>
    {
        private readonly Dictionary<int, ServerInfo> servers = new Dictionary<int, ServerInfo>();
        public List<int> serverIdList = new List<int>();
        public List<ServerInfo> loginServerList;
        public bool isLoading;

        public void RequestServerList()
        {
            if (!isLoading)
            {
                // Cleared only when the response arrives, so calls made in between start no second
                // download.
                isLoading = true;
                CoroutineManager.StartCoroutine(LoadServerList(), true);
            }
        }

        private IEnumerator LoadServerList()
        {
            // A random query value makes each URL differ, so a cached copy of the list is not
            // returned.
            WWW www = new WWW(Singleton<LoginMode>.Instance.ServerListUrl + "?random=" + Random.Range(1, int.MaxValue));
            yield return www;
            isLoading = false;
            XMLNode root = www.error == null ? XMLParser.Parse(www.text) : null;
            www.Dispose();
            if (root == null)
            {
                // On failure the previous list is kept, but the update still fires so a waiting
                // login can finish.
                DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
                yield break;
            }
            servers.Clear();
            serverIdList.Clear();
            XMLNodeList list = root.GetNodeList("root>0>server");
            for (int i = 0; list != null && i < list.Count; i++)
            {
                ServerInfo info = new ServerInfo(list[i] as XMLNode);
                servers[info.Id] = info;
                // An id repeated in the XML overwrites its entry in servers but appears twice in
                // serverIdList.
                serverIdList.Add(info.Id);
            }
            DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        public ServerInfo GetServerInfoByServerId(int id)
        {
            ServerInfo info;
            servers.TryGetValue(id, out info);
            return info;
        }

        public ServerInfo GetDefaultServer()
        {
            // Preference order: first recommended server, then first new one, then the first
            // listed; the result is null only when the list is empty.
            ServerInfo info = GetRecomServer();
            if (info == null)
            {
                info = GetNewServer();
            }
            if (info == null && serverIdList.Count > 0)
            {
                info = servers[serverIdList[0]];
            }
            return info;
        }

        public ServerInfo GetNewServer()
        {
            return GetServerByState(ServerInfo.SERVER_STATE_NEW);
        }

        public ServerInfo GetRecomServer()
        {
            return GetServerByState(ServerInfo.SERVER_STATE_REC);
        }

        private ServerInfo GetServerByState(int state)
        {
            foreach (int id in serverIdList)
            {
                // Searched in XML order, so the first matching server wins.
                if (servers[id].State == state)
                {
                    return servers[id];
                }
            }
            return null;
        }

        public void SetLoginServers(List<int> ids)
        {
            loginServerList = new List<ServerInfo>();
            foreach (int id in ids)
            {
                ServerInfo info = GetServerInfoByServerId(id);
                // Ids not in the current list are dropped; the order of the given ids is kept.
                if (info != null)
                {
                    loginServerList.Add(info);
                }
            }
        }
    }
}
