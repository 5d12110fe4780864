/*
 * Drives a countdown shown as "mm:ss" in two mirrored views, each read from a "dik/time" label
 * under its own root object. The caller passes the seconds left to update on each tick; the first
 * value after initData becomes the total, and about every 2 seconds the elapsed time and the
 * player's current HP go to CopyClearManager. setEnble(false) hides both views, and update keeps
 * them hidden until it is re-enabled.
 */
using com.game.module.copy;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.battle
{
    public class BattleTimeBarView
    {
        private const float BARWIDTH = 225.0F;

        private GameObject gameObject = null;
        private GameObject gameObject1 = null;

        private GameObject star1 = null;

        private GameObject star2 = null;

        private GameObject star3 = null;
        private UIScrollBar bar = null;
        private UILabel _leftTimeLabel = null;
        private UILabel _leftTimeLabel1 = null;

        private int timeTotal = 0;

        private int timeStar3 = 0;

        private int timeStar2 = 0;

        /// <summary>
        /// Time.time of the last report to CopyClearManager; it starts at 0, so the first report
        /// waits until Time.time reaches 2.
        /// </summary>
        private float _updateCopyClearDataTime;

        public BattleTimeBarView(GameObject go, GameObject go1)
        {
            gameObject = go;
            gameObject1 = go1;
            initUI();
        }

        private void initUI()
        {
            _leftTimeLabel = Tools.find(this.gameObject, "dik/time").GetComponent<UILabel>();
            _leftTimeLabel1 = Tools.find(this.gameObject1, "dik/time").GetComponent<UILabel>();
            this._leftTimeLabel.text = string.Empty;
            _leftTimeLabel1.text = string.Empty;
        }

        /// <summary>
        /// Clearing timeTotal makes the next update take its leftTime as the new total.
        /// </summary>
        public void initData()
        {
            timeTotal = 0;
            SetActive(false);
        }

        private bool enble = true;

        public void setEnble(bool boo)
        {
            enble = boo;
            if (!enble)
            {
                SetActive(false);
            }
        }

        public void update(int leftTime)
        {
            if (!enble)
            {
                SetActive(false);
                return;
            }
            else if (!gameObject.activeSelf)
            {
                SetActive(true);
            }

            updateLabal(leftTime);

            // On the first call the value is kept as the total and no report is sent. A leftTime
            // of 0 or less leaves timeTotal unset, so the next call tries again.
            if (timeTotal <= 0)
            {
                timeTotal = leftTime;
                return;
            }

            if (Time.time - _updateCopyClearDataTime >= 2f)
            {
                this._updateCopyClearDataTime = Time.time;
                // Reports elapsed seconds, e.g. timeTotal 180 and leftTime 150 give 30.
                CopyClearManager.Instance.addCopyClearData(CopyClearDataType.TYPE_LIVE_TIME, (uint) (timeTotal - leftTime), MeVo.instance.CurHp);
            }
        }

        private void updateLabal(int _leftSecond)
        {
            // Negative input shows as 00:00.
            if (_leftSecond < 0)
            {
                _leftSecond = 0;
            }

            // Minutes are not capped: 75 gives "01:15" and 6000 gives "100:00".
            int minuteValue = (_leftSecond / 60);
            string _minute = (minuteValue < 10) ? ("0" + minuteValue) : (minuteValue + "");
            int secondValue = (_leftSecond % 60);
            string _second = (secondValue < 10) ? ("0" + secondValue) : (secondValue + "");

            this._leftTimeLabel1.text = this._leftTimeLabel.text =  _minute + ":" + _second;

            if (_leftSecond < 10) {
                this._leftTimeLabel.color = this._leftTimeLabel1.color = Color.red;
            } else {
                this._leftTimeLabel.color = this._leftTimeLabel1.color = Color.white;
            }
        }

        private void setStarLight(GameObject star, bool boo)
        {
            // true hides the child "star1" and shows "star2"; false does the reverse.
            NGUITools.FindChild(star, "star1").SetActive(!boo);
            NGUITools.FindChild(star, "star2").SetActive(boo);
        }

        public void SetActive(bool boo)
        {
            this.gameObject.SetActive(boo);
            this.gameObject1.SetActive(boo);
        }
    }
}
