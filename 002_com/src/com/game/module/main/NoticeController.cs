/*
 * Plays queued announcements one at a time as text scrolling right to left across a banner.
 * UpdateNotice takes the next notice from NoticeMode and starts a linear position tween. When the
 * tween ends, FinishNoticeMove starts the next notice, or hides the banner once NoticeMode is
 * empty. isNoticePlaying is the shared guard that stops a second tween from starting while one
 * runs, and Clear resets it.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.module.Chat;

namespace com.game.module.main
{
    /// <summary>
    /// 跑马灯控制
    /// </summary>
    public class NoticeController
    {
        private bool isNoticePlaying = false;
        private GameObject noticeObj;
        private UILabel labNotice;

        public NoticeController(GameObject noticeObj, UILabel labNotice)
        {
            this.noticeObj = noticeObj;
            this.labNotice = labNotice;
        }

        public static int MAX_NOTICE_COUNT = 10;
        public void UpdateNotice()
        {
            // Calls made while a notice is scrolling are ignored; the finish callback starts the
            // next notice instead.
            if (isNoticePlaying)
            {
                return;
            }


            NoticeItemVO noticeVo = Singleton<NoticeMode>.Instance.GetNotice();
            if (noticeVo == null)
            {
                //没有跑马灯
                isNoticePlaying = false;
                return;
            }

            isNoticePlaying = true;

            float startX = 512;

            float speed = 100;

            // In these two map types the text moves faster and gains 30 per pending rumor, so with
            // 2 rumors the speed is 150 + 60 = 210.
            if (AppMap.Instance.mapParser.IsLuanDou || AppMap.Instance.mapParser.IsKingWarFinals)
            {
                speed = 150;
                speed += Singleton<NoticeMode>.Instance.rumorList.Count * 30;
            }


            labNotice.text = noticeVo.content;
            Vector3 fromPos = labNotice.transform.localPosition;
            fromPos.x = startX;
            Vector3 toPos = fromPos;
            // The end point puts the text's right edge as far left of zero as the start is right
            // of it. For text 300 wide, the end is -812, the distance is 1324, and at speed 100
            // the scroll takes 13.24 seconds.
            toPos.x = -NGUIText.CalculatePrintedSize(labNotice.text).x - startX;
            noticeObj.SetActive(true);

            //playing
            float moveTime = (fromPos.x - toPos.x) / speed;
            ShowNoticeMoveEffect(labNotice, fromPos, toPos, moveTime);

        }

        //播放跑马灯动画
        private void ShowNoticeMoveEffect(UILabel labNotice, Vector3 from, Vector3 to, float moveTime)
        {
            // Any older tween is destroyed so that a fresh one starts from the new from position.
            // The finish callback is added as one-shot, so it fires once per tween.
            TweenPosition tp = labNotice.GetComponent<TweenPosition>();
            if (null != tp)
            {
                GameObject.Destroy(tp);
            }
            tp = labNotice.gameObject.AddComponent<TweenPosition>();
            tp.from = from;
            tp.to = to;
            tp.style = UITweener.Style.Once;
            tp.method = UITweener.Method.Linear;
            tp.duration = moveTime;
            tp.AddOnFinished(new EventDelegate(FinishNoticeMove), true);
        }

        //播放一次跑马灯结束
        private void FinishNoticeMove()
        {
            if (noticeObj == null)
            {
                return;
            }

            isNoticePlaying = false;

            if (Singleton<NoticeMode>.Instance.AllSize == 0)
            {
                noticeObj.SetActive(false);
            }
            else
            {
                UpdateNotice();
            }
        }

        public void Clear()
        {
            TweenPosition tp = labNotice.GetComponent<TweenPosition>();
            if (null != tp)
            {
                GameObject.Destroy(tp);
            }
            labNotice.text = string.Empty;
            noticeObj.SetActive(false);

            isNoticePlaying = false;
        }
    }

    public class NoticeItemVO
    {
        public NoticeType type;
        public string content;
        public NoticeItemVO(NoticeType type, string content)
        {
            this.type = type;
            this.content = content;
        }
    }
}
