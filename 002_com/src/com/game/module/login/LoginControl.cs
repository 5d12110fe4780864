/*
 * Drives the login over HTTP and the game socket. Login stores the account and the chosen server,
 * then runs RequestCommonAuth. Its result goes to OnAuth, which connects to loginServer and sends
 * 1_1. Fun_1_1 then selects the first listed role with 1_2, or opens role creation, whose 1_3
 * reply also ends in SelectRole. Fun_1_2 installs the socket crypto info and, when the 1_1 reply
 * asked for it, starts a self-rescheduling heartbeat whose replies give the round-trip delay and
 * the server time. The other handlers show server notices, open or close the queue's waiting view
 * and store config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using com.game.manager;
using com.game.module.login.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using LitJson;
using Proto;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// 登录流程：HTTP 签名 -> 连接游戏服 -> 1_1 登录 -> (无角色则 1_3 创建) -> 1_2 选角进入。
    /// </summary>
    public class LoginControl : BaseControl<LoginControl>
    {
        /// <summary>
        /// Seconds between heartbeats.
        /// </summary>
        private const float HEART_INTERVAL = 15f;
        /// <summary>
        /// Set by Login and read by OnAuth for the IP and port, so OnAuth depends on Login having
        /// run first.
        /// </summary>
        private ServerInfo loginServer;
        /// <summary>
        /// Realtime of the latest heartbeat sent; Fun_1_0 subtracts it from the reply's arrival
        /// time.
        /// </summary>
        private float heartSendTime;
        private float lastDelayTime;
        private readonly vp_Timer.Handle heartHandle = new vp_Timer.Handle();

        protected override void NetListener()
        {
            // Each handler Fun_1_n is registered under the text of 256 plus n; for example,
            // Fun_1_20 is registered under "276".
            AppNet.main.addCMD("256", Fun_1_0);
            AppNet.main.addCMD("257", Fun_1_1);
            AppNet.main.addCMD("258", Fun_1_2);
            AppNet.main.addCMD("259", Fun_1_3);
            AppNet.main.addCMD("260", Fun_1_4);
            AppNet.main.addCMD("261", Fun_1_5);
            AppNet.main.addCMD("264", Fun_1_8);
            AppNet.main.addCMD("265", Fun_1_9);
            AppNet.main.addCMD("276", Fun_1_20);
            AppNet.main.addCMD("277", Fun_1_21);
            AppNet.main.addCMD("286", Fun_1_30);
        }

        /// <summary>
        /// 登录按钮：先到登录地址签名，成功后连接所选服务器并发送 1_1。
        /// </summary>
        public void Login(string account, ServerInfo info)
        {
            // Kept in LoginMode because OnAuth and RequestCommonAuth read the account and server
            // id from there rather than from the arguments.
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.account = account;
            mode.serverId = info.Id;
            mode.serverName = info.Name;
            loginServer = info;
            PlayerPrefs.SetString("LastAccount", account);
            PlayerPrefs.SetInt("LastServerId", info.Id);
            PlayerPrefs.Save();
            // The waiting view stays open until OnAuth closes it, on success or failure alike.
            Singleton<WaitingView>.Instance.OpenView();
            CoroutineManager.StartCoroutine(RequestCommonAuth(mode.LoginUrl, OnAuth), true);
        }

        private void OnAuth(string result)
        {
            Singleton<WaitingView>.Instance.CloseView();
            // RequestCommonAuth passes an empty string on any HTTP error, so that case, a body
            // that is not a JSON object, and a result other than 0 all end with the LoginView_300
            // message.
            JsonData data = result == string.Empty ? null : JsonMapper.ToObject(result);
            if (data == null || !data.IsObject || (int)data["result"] != 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            // A reply without "sign" leaves an empty sign, which is still sent in 1_1.
            Singleton<LoginMode>.Instance.sign = data.ContainsKey("sign") ? data["sign"].ToString() : string.Empty;
            AppNet.ip = loginServer.IP;
            AppNet.port = loginServer.Port;
            // A failed connect stops the flow with LoginView_400; nothing retries.
            if (!AppNet.main.ConnectServer())
            {
                MessageManager.Show(LanguageManager.GetWord("LoginView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            MemoryStream ms = new MemoryStream();
            // Fields are written one after another with no names, so this order is the layout of
            // 1_1: account, server id, current timestamp, sign, SDK type.
            proto_util.writeString(ms, mode.account);
            proto_util.writeUInt(ms, (uint)mode.serverId);
            proto_util.writeUInt(ms, (uint)TimeUtil.GetTimeStamp());
            proto_util.writeString(ms, mode.sign);
            proto_util.writeString(ms, AppStart.SDKType);
            AppNet.gameNet.send(ms, 1, 1);
        }

        private void Fun_1_1(INetData data)
        {
            LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.PaymentOpened = msg.paymentOpened;
            mode.heartCheck = msg.heartCheck;
            // The channel entries are joined with commas, so ["a","b"] becomes "a,b".
            mode.PayExtentInfo = string.Join(",", msg.channelInfo.ToArray());
            MeVo.instance.serverId = msg.serverId;
            MeVo.instance.accountName = msg.accname;
            MeVo.instance.qqZoneId = msg.qqZoneid;
            // Only the first role in loginInfo is used. With none, the login view gives way to
            // role creation, and CreateRole's reply comes back through Fun_1_3.
            if (msg.loginInfo.Count > 0)
            {
                SelectRole(msg.loginInfo[0].id);
            }
            else
            {
                Singleton<LoginView>.Instance.CloseView();
                Singleton<RoleCreateView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// The reply, Fun_1_3, selects the new role by the id it returns.
        /// </summary>
        public void CreateRole(string name, byte job)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, job);
            AppNet.gameNet.send(ms, 1, 3);
        }

        private void Fun_1_3(INetData data)
        {
            LoginCreateRoleMsg_1_3 msg = new LoginCreateRoleMsg_1_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            SelectRole(msg.id);
        }

        /// <summary>
        /// The 1_2 request carries only the role id, and its reply is handled by Fun_1_2.
        /// </summary>
        private void SelectRole(ulong id)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeULong(ms, id);
            AppNet.gameNet.send(ms, 1, 2);
        }

        /// <summary>
        /// 选角成功：此后服务器推送角色与地图信息(RoleControl、MapControl 处理)。
        /// </summary>
        private void Fun_1_2(INetData data)
        {
            LoginSelectRoleMsg_1_2 msg = new LoginSelectRoleMsg_1_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            NetSocket.crypto = msg.cryptoInfo;
            Singleton<LoginMode>.Instance.AddLogInNum();
            Singleton<LoginView>.Instance.CloseView();
            Singleton<RoleCreateView>.Instance.CloseView();
            // heartCheck comes from the 1_1 reply; when it is false no heartbeat is ever sent.
            if (Singleton<LoginMode>.Instance.heartCheck)
            {
                SendHeart();
            }
        }

        private void SendHeart()
        {
            // Ends the chain once the connection is down, so no timer is scheduled again until
            // another successful 1_2 calls this.
            if (!AppNet.main.connected)
            {
                return;
            }
            // If a beat is sent at 100.0 s of realtime and its reply arrives at 100.3 s, Fun_1_0
            // stores 0.3.
            heartSendTime = Time.realtimeSinceStartup;
            AppNet.gameNet.send(new MemoryStream(), 1, 0);
            // Reschedules itself, so one call keeps a beat going every HEART_INTERVAL seconds
            // while connected.
            vp_Timer.In(HEART_INTERVAL, SendHeart, heartHandle);
        }

        private void Fun_1_0(INetData data)
        {
            // Realtime seconds between the latest send and this reply; getLastDelayTime returns
            // it.
            lastDelayTime = Time.realtimeSinceStartup - heartSendTime;
            LoginHeartMsg_1_0 msg = new LoginHeartMsg_1_0();
            msg.read(data.GetMemoryStream());
            // The server time from the reply is cast to int before it is stored.
            ServerTime.Instance.Timestamp = (int)msg.serverTime;
        }

        public float getLastDelayTime()
        {
            return lastDelayTime;
        }

        /// <summary>
        /// Sends 1_7 with the step number; no reply handler for it is registered here.
        /// </summary>
        public void SendNewbieStep(ushort step)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUShort(ms, step);
            AppNet.gameNet.send(ms, 1, 7);
        }

        /// <summary>
        /// A server rejection shows its code and then closes the game connection.
        /// </summary>
        private void Fun_1_4(INetData data)
        {
            LoginRejectMsg_1_4 msg = new LoginRejectMsg_1_4();
            msg.read(data.GetMemoryStream());
            ErrorCodeManager.ShowError(msg.code);
            AppNet.gameNet.close();
        }

        private void Fun_1_5(INetData data)
        {
            LoginStopMsg_1_5 msg = new LoginStopMsg_1_5();
            msg.read(data.GetMemoryStream());
            // The stop time from the message fills the LoginView_500 text.
            MessageManager.Show(string.Format(LanguageManager.GetWord("LoginView_500"), msg.time), MessageManager.ShowType.NORMAL);
        }

        private void Fun_1_8(INetData data)
        {
            LoginCmAlarmMsg_1_8 msg = new LoginCmAlarmMsg_1_8();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(string.Format(LanguageManager.GetWord("LoginView_600"), msg.code), MessageManager.ShowType.NORMAL);
        }

        private void Fun_1_9(INetData data)
        {
            LoginKeyIndexMsg_1_9 msg = new LoginKeyIndexMsg_1_9();
            msg.read(data.GetMemoryStream());
            // The waiting view opened here stays up until a 1_21 message reaches Fun_1_21.
            if (msg.needQueue)
            {
                Singleton<WaitingView>.Instance.OpenView();
            }
        }

        private void Fun_1_20(INetData data)
        {
            LoginQueueLenMsg_1_20 msg = new LoginQueueLenMsg_1_20();
            msg.read(data.GetMemoryStream());
            // The queue length n and the time fill the LoginView_700 text.
            MessageManager.Show(string.Format(LanguageManager.GetWord("LoginView_700"), msg.n, msg.time), MessageManager.ShowType.NORMAL);
        }

        private void Fun_1_21(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_1_30(INetData data)
        {
            LoginConfigMsg_1_30 msg = new LoginConfigMsg_1_30();
            msg.read(data.GetMemoryStream());
            // Hands the config items and the list of closed functions to GameConfig.
            GameConfig.setKeyStringDic(msg.item, msg.closeFunctions);
        }

        /// <summary>
        /// GET url?account=&amp;time=&amp;sign=md5(account+time+commonAuthKey)；失败时回调空串。
        /// </summary>
        public static IEnumerator RequestCommonAuth(string url, Action<string> callback)
        {
            LoginMode mode = Singleton<LoginMode>.Instance;
            string time = TimeUtil.GetTimeStamp().ToString();
            // server_id is sent in the query but is not part of the signed text; the account is
            // URL-escaped in the query yet hashed unescaped.
            string query = "account=" + WWW.EscapeURL(mode.account) + "&server_id=" + mode.serverId + "&time=" + time
                + "&sign=" + Md5(mode.account + time + mode.commonAuthKey);
            // Joins with "&" when the url already carries a query, and with "?" otherwise.
            WWW www = new WWW(url + (url.Contains("?") ? "&" : "?") + query);
            yield return www;
            // Any WWW error gives an empty string, which OnAuth reads as a failed login.
            string result = www.error == null ? www.text : string.Empty;
            www.Dispose();
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// headers[i] is the field name for values[i]. A timeout of 0 or less waits until the
        /// request is done; if the timeout runs out first, the request is not done and the callback
        /// gets an empty string.
        /// </summary>
        public static IEnumerator HttpRequestPost(string url, List<string> headers, List<string> values, Action<string> callback, float timeout)
        {
            WWWForm form = new WWWForm();
            for (int i = 0; i < headers.Count; i++)
            {
                form.AddField(headers[i], values[i]);
            }
            WWW www = new WWW(url, form);
            float start = Time.realtimeSinceStartup;
            // Checked once per frame; with a timeout of 5, the loop ends at the first frame at or
            // after 5 s of realtime.
            while (!www.isDone && (timeout <= 0f || Time.realtimeSinceStartup - start < timeout))
            {
                yield return null;
            }
            string result = www.isDone && www.error == null ? www.text : string.Empty;
            www.Dispose();
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, giving 32
        /// characters.
        /// </summary>
        private static string Md5(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text)))
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
