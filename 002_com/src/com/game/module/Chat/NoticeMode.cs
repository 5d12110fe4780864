/*
 * Keeps marquee texts waiting to be shown; AddNotice files each by type and GetNotice takes them
 * out one at a time, oldest first.
 */
using System.Collections.Generic;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Chat
{
    /// <summary>
    /// 跑马灯队列：公告优先，其次传闻；传闻最多保留 NoticeController.MAX_NOTICE_COUNT 条。
    /// </summary>
    public class NoticeMode : BaseMode<NoticeMode>
    {
        public List<NoticeItemVO> noticeList = new List<NoticeItemVO>();
        public List<NoticeItemVO> rumorList = new List<NoticeItemVO>();

        public int AllSize
        {
            get { return noticeList.Count + rumorList.Count; }
        }

        public void AddNotice(NoticeType type, string content)
        {
            // Any type other than Notice, such as Rumor, goes to the rumor list.
            List<NoticeItemVO> list = type == NoticeType.Notice ? noticeList : rumorList;
            list.Add(new NoticeItemVO(type, content));
            if (list == rumorList && rumorList.Count > NoticeController.MAX_NOTICE_COUNT)
            {
                rumorList.RemoveAt(0);
            }
        }

        public NoticeItemVO GetNotice()
        {
            // Rumors wait until the notice list is empty; null means both lists are empty.
            List<NoticeItemVO> list = noticeList.Count > 0 ? noticeList : rumorList;
            if (list.Count == 0)
            {
                return null;
            }
            NoticeItemVO vo = list[0];
            list.RemoveAt(0);
            return vo;
        }

        public void ClearList()
        {
            noticeList.Clear();
            rumorList.Clear();
        }
    }
}
