/*
 * Captures Unity error and exception messages on device builds into a small buffer, then uploads
 * them as one URL-escaped report. Separately, it keeps a short list of debug lines to draw on
 * screen. Init registers CaptureLog as the log callback. UploadLog must be polled; it sends at
 * most once every 10 seconds of game time and prefixes the server, role, OS and device fields
 * built by GetLogHeadInfo. Both capture and upload do nothing while GameConfig.NoUploadError is
 * set.
 */
using UnityEngine;
using System;
using com.game.utils;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using System.Collections.Generic;
using com.game.module.login;

namespace com.game.Public.core
{
    public class DZLog
    {
        private static List<string> mLines = new List<string>();
        private static string outpath;
        private static List<string> mWriteTxt = new List<string>();
        private static float lastUpdateTime = 0;
        //初始化
        public static void Init()
        {
            // In the editor no callback is registered, so nothing is buffered or uploaded there.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                return;
            }
            Application.RegisterLogCallback(CaptureLog);
        }

        /// <summary>
        /// 上传日志
        /// </summary>
        public static void UploadLog()
        {
            if (GameConfig.NoUploadError) return;
            // The 10 second gap is measured from the last send. Because lastUpdateTime starts at
            // 0, the first upload can only happen once Time.time reaches 10.
            if (mWriteTxt.Count > 0 && Time.time - lastUpdateTime >= 10)
            {
                string info = GetLogHeadInfo();
                string str = mWriteTxt[0];
                for (int i = 1; i < mWriteTxt.Count; i++)
                {
                    str = str + "\n\n" + mWriteTxt[i];
                }
                // The buffer is emptied before the send call, so these entries are never included
                // in a later upload.
                mWriteTxt.Clear();
                AppNet.main.DoCommitErrorLog(info + "&msg=" + WWW.EscapeURL(str));
                lastUpdateTime = Time.time;
            }
        }

        static void CaptureLog(string condition, string stacktrace, LogType type)
        {
            if (GameConfig.NoUploadError) return;
            string info = "time:" + Time.realtimeSinceStartup.ToString() + "\n" + condition + " \n" + stacktrace;
            if (type == LogType.Error || type == LogType.Exception)
            {
                // Only the 10 newest errors are kept; the oldest is dropped first. Warnings and
                // plain logs are ignored.
                if (mWriteTxt.Count >= 10)
                {
                    mWriteTxt.RemoveAt(0);
                }
                mWriteTxt.Add(info);
            }
        }

        public static string GetLogHeadInfo()
        {
            string operatingSystem = SystemInfo.operatingSystem;
            String deviceModel = SystemInfo.deviceModel;
            string route = "&server_id=" + LoginMode.Instance.serverId + "&role_id=" + MeVo.instance.Id + "&os=" + WWW.EscapeURL(operatingSystem) + "&device=" + WWW.EscapeURL(deviceModel);
            return route;
        }

        public static void Log(params object[] objs)
        {
            string comboLog = string.Empty;
            for (int i = 0; i < objs.Length; i++)
            {
                if (i == 0)
                {
                    comboLog += objs[i].ToString();
                }
                else
                {
                    comboLog = comboLog + ", " + objs[i].ToString();
                }
            }
            if (Application.isPlaying)
            {
                // Keeps at most 21 lines, because removal happens only when the count exceeds 20
                // and runs before the add. For example, 21 lines drop to 20, then the add brings
                // them back to 21.
                if (mLines.Count > 20)
                {
                    mLines.RemoveAt(0);
                }
                mLines.Add(comboLog);
            }
        }
        /// <summary>
        /// Draws each buffered debug line as a red label.
        /// </summary>
        void OnGUI()
        {
            GUI.color = Color.red;
            for (int i = 0, max = mLines.Count; i < max; i++)
            {
                UnityEngine.GUILayout.Label(mLines[i]);
            }
        }
    }
}
