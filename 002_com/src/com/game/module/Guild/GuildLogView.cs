/*
 * Displays GuildMode's guild log in a fixed pool of MSG_NUM_MAX label rows. Init clones the
 * scene's "msg" row until there are 50 rows, named msg0 to msg49. Opening the view requests the
 * log through GuildMode.GetNoticeList. HandleAfterOpenView draws the current LogList, and each
 * UPDATE_LOG_LIST event redraws it. MakeGuildLogs turns raw entries into display lines and inserts
 * a date header whenever the month or day changes. UpdateMyGuildLogList then fills rows in order,
 * shows at most 50 lines with headers included, and hides the rest.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.Guild
{

    public class GuildLogView : BaseView<GuildLogView>
    {
        /// <summary>
        /// Sets both the size of the row pool and the cap on displayed lines, date headers
        /// included.
        /// </summary>
        public const int MSG_NUM_MAX = 50;

        private Button btnClose;
        public UnityEngine.GameObject msg;

        public List<GameObject> msgList = new List<GameObject>();
        private UIGrid logListGrid;
        private UIScrollView logListScrollView;

        private float startPosY = -11.5f;
        private float nextPosX;
        private float nextPosY;

        private int lastMonth;
        private int lastDay;

        /// <summary>
        /// color1 is used for date header lines and color2 for ordinary log entries.
        /// </summary>
        private Color color1 = new Color(0x10 / 255F, 0x94 / 255F, 0xDf / 255F, 1);
        private Color color2 = new Color(0xDd / 255F, 0xDd / 255F, 0xDd / 255F, 1);

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            this.btnClose = FindInChild<Button>("content/btn_return");
            this.logListGrid = FindInChild<UIGrid>("content/container/oncenter");
            this.logListScrollView = FindInChild<UIScrollView>("content/container");
            // Assigned with = rather than +=, so this becomes the grid's only reposition handler.
            this.logListGrid.onReposition = this.logListScrollView.ResetPosition;
            this.msg = FindInChild<Transform>("content/container/oncenter/msg").gameObject;
            // The template is renamed to msg0 so that it matches the clone names msg1 to msg49.
            this.msg.name = "msg0";
            this.msgList.Add(this.msg);
            for (int i = 1; i < MSG_NUM_MAX; i++)
            {
                UnityEngine.GameObject listItemObj = UnityEngine.Object.Instantiate(this.msg) as UnityEngine.GameObject;
                listItemObj.gameObject.name = "msg" + i;
                listItemObj.transform.parent = this.msg.transform.parent.transform;
                listItemObj.transform.localPosition = UnityEngine.Vector3.zero;
                listItemObj.transform.localRotation = Quaternion.identity;
                listItemObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(listItemObj, LayerMask.NameToLayer("NGUI"));
                this.msgList.Add(listItemObj);
            }

            this.btnClose.onClick = this.CloseOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildLogListHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildLogListHandle;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateMyGuildLogList();
        }

        private void UpdateMyGuildLogListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_LOG_LIST == type)
            {
                this.UpdateMyGuildLogList();
            }
        }

        /// <summary>
        /// One display line, which is either a date header or a timed log entry.
        /// </summary>
        private struct GuildLogInfo
        {
            public bool bDayHead;
            public string content;
        }

        private List<GuildLogInfo> MakeGuildLogs(List<PGuildLog> guildLogs)
        {
            List<GuildLogInfo> logInfos = new List<GuildLogInfo>();

            // Starting from 0/0 ensures the first entry gets a header, because DateTime months and
            // days are never 0.
            int month = 0;
            int day = 0;
            for (int i = 0; i < guildLogs.Count; i++)
            {
                PGuildLog guildLog = guildLogs[i];
                DateTime dt = TimeUtil.GetTime(guildLog.time);

                // Each entry is compared only with the one before it, so a date that comes back
                // after a different date gets a new header.
                if (month != dt.Month || day != dt.Day)
                {
                    GuildLogInfo headLogInfo = new GuildLogInfo();
                    headLogInfo.bDayHead = true;
                    // Non-English text puts each number before its word (month, GuildLogView_100,
                    // day, GuildLogView_200); English puts each word before its number.
                    if (!GameConst.IsEnglishVer())
                    {
                        headLogInfo.content = dt.Month + LanguageManager.GetWord("GuildLogView_100") + dt.Day + LanguageManager.GetWord("GuildLogView_200");
                    }
                    else
                    {
                        headLogInfo.content = LanguageManager.GetWord("GuildLogView_100") + dt.Month + LanguageManager.GetWord("GuildLogView_200") + dt.Day;
                    }
                    logInfos.Add(headLogInfo);

                    month = dt.Month;
                    day = dt.Day;
                }

                GuildLogInfo logInfo = new GuildLogInfo();
                logInfo.bDayHead = false;
                // The format key is built from the log type number; for example, type 3 reads
                // "Guild.LogFormat3".
                string fmt = LanguageManager.GetWord("Guild.LogFormat" + guildLog.type);

                string content = "";
                // The type decides how many arguments the format gets: types 5 and 6 get two names
                // plus the position text, types 3, 7 and 8 get two names, and all others get one
                // name.
                switch ((OperLogType) guildLog.type)
                {
                    case OperLogType.TYPE_5:
                    case OperLogType.TYPE_6:
                    {
                        content = string.Format(fmt, guildLog.name1, guildLog.name2,
                                                     Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition) guildLog.pos));
                    }
                        break;
                    case OperLogType.TYPE_3:
                    case OperLogType.TYPE_7:
                    case OperLogType.TYPE_8:
                    {
                        content = string.Format(fmt, guildLog.name1, guildLog.name2);
                    }
                        break;
                    default:
                    {
                        content = string.Format(fmt, guildLog.name1);
                    }
                        break;
                }
                // Hours and minutes are padded to two digits, so 9:05 becomes "09:05 " followed by
                // the text.
                logInfo.content = (dt.Hour >= 10 ? string.Empty : "0") + dt.Hour + ":" +
                                  (dt.Minute >= 10 ? string.Empty : "0") + dt.Minute + " " +
                                  content;

                logInfos.Add(logInfo);
            }

            return logInfos;
        }

        private void UpdateMyGuildLogList()
        {
            List<PGuildLog> list = Singleton<GuildMode>.Instance.LogList;

            List<GuildLogInfo> logList = MakeGuildLogs(list);

            int index = 0;
            for (int i = 0; i < logList.Count; i++)
            {
                UnityEngine.GameObject go = msgList[index++];
                go.gameObject.SetActive(true);

                GuildLogInfo logInfo = logList[i];
                UILabel label = NGUITools.FindInChild<UILabel>(go, "label ");
                label.color = logInfo.bDayHead ? color1 : color2;
                label.text = logInfo.content;

                // Filling stops after the 50th row, and any later lines are dropped.
                if (index >= MSG_NUM_MAX)
                    break;
            }
            // Rows after the last filled one are hidden; when all 50 are used, this loop does not
            // run.
            for (; index < MSG_NUM_MAX; index ++)
            {
                msgList[index].gameObject.SetActive(false);
            }
            
            this.logListGrid.Reposition();
        }

        public override void OpenView()
        {
            // The request is sent before base.OpenView; its reply redraws the list through
            // UPDATE_LOG_LIST.
            Singleton<GuildMode>.Instance.GetNoticeList();
            base.OpenView();
        }

        private void CloseOnClick(UnityEngine.GameObject go)
        {            
            this.CloseView();
        }
    }
}
