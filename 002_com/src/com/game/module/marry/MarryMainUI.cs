/*
 * Drives the overlay shown during the wedding scene. A once-per-second tick shows the time left
 * until MapMode.EndTimestamp. When the wedding state is 4, that tick also counts down from 3 and
 * then requests leaving the copy once. The fireworks and candy buttons show remaining uses and
 * prices taken from MarryMode messages and price rows, and they ask for confirmation before
 * calling MarryControl. HandleAfterOpenView decides what is visible, and MarryMode codes 7 and 8
 * refresh the two buttons' labels.
 */
namespace com.game.module.marry
{
    using com.game;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using Com.Game.Module.Copy;
    using com.game.module.map;
    using Com.Game.Module.Manager;
    using com.game.manager;
    using com.game.utils;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.vo;
    using Proto;
    using UnityEngine;

    public class MarryMainUI : BaseView<MarryMainUI>
    {
        /// <summary>
        /// Candy cooldown length in seconds. It is the divisor of the cooldown fill, so 0.4 s left
        /// gives a fill of 0.4.
        /// </summary>
        private const byte ST_CD = 1;
        private Button btn_wedding;
        private Button btn_fireworks;
        private Button btn_sprinkle;
        /// <summary>
        /// Cached remaining fireworks uses. OnFireworks checks this field rather than the message,
        /// and HandleBeforeCloseView resets it to 0.
        /// </summary>
        private int fireTimes;
        private int fireDiam;
        private int sprinkleDiam;
        private int quitTime;
        private UILabel labTime;
        private UILabel labQuitTime;
        private UISprite sprinkleCd;
        /// <summary>
        /// Compared with Time.realtimeSinceStartup rather than Time.time, and set only after a
        /// sprinkle is confirmed.
        /// </summary>
        private float nextSprinkleTime;
        /// <summary>
        /// The next Time.time at which the once-per-second block in Update runs.
        /// </summary>
        private float nextUpTime;
        /// <summary>
        /// Makes sure ApplyQuitCopy is sent only once after the countdown reaches 0.
        /// </summary>
        private bool quit;

        override public ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // The fireworks price shown on the button and in the confirm text is the first number
            // of row 4510's diam list.
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4510);
            int[] n = StringUtils.GetArrayStringToInt(vo.diam);
            fireDiam = n[0];

            vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4509);
            n = StringUtils.GetArrayStringToInt(vo.diam);
            sprinkleDiam = n[n.Length - 1];

            // Leaving is requested only after the player confirms.
            this.FindInChild<Button>("topright/btn_zanting").onClick = delegate (GameObject obj) {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_100"),
                "OK_CANCEL", () => { Singleton<CopyMode>.Instance.ApplyQuitCopy(); });
            };
            btn_wedding = this.FindInChild<Button>("topright/btn_wedding");
            btn_wedding.onClick = OnWedding;
            btn_fireworks = this.FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            UISprite ss = this.FindInChild<UISprite>("topright/btn_fireworks/icon");
            ss.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            ss.spriteName = "600025";
            btn_sprinkle = this.FindInChild<Button>("topright/btn_sprinkle");
            btn_sprinkle.onClick = OnSprinkle;
            ss = this.FindInChild<UISprite>("topright/btn_sprinkle/icon");
            ss.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            ss.spriteName = "610233";
            labTime = this.FindInChild<UILabel>("topright/time");
            labQuitTime = this.FindInChild<UILabel>("quitTime");
            sprinkleCd = this.FindInChild<UISprite>("topright/btn_sprinkle/cd");
        }

        public override void Update()
        {
            if (this.gameObject.activeInHierarchy && Time.time > nextUpTime)
            {
                // Scheduling from the current time puts the next tick at least one second after
                // this one.
                nextUpTime = Time.time + 1;
                // Clamped to 0 once the end time has passed, so the label never shows a negative
                // time.
                int cd = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                if (cd < 0)
                    cd = 0;                
                labTime.text = TimeUtil.GetTimeMmss(cd);
                // In state 4 the label counts down by one per tick: it shows 3, 2, 1, then 0. On
                // that fourth tick ApplyQuitCopy is called, and later ticks keep showing 0 without
                // repeating the request.
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 4)
                {
                    NGUITools.SetActive(labQuitTime, true);
                    labQuitTime.text = quitTime + LanguageManager.GetWord("MarryMainUI_200");
                    if (quitTime > 0)
                    {
                        quit = false;
                        quitTime--;
                    }
                    else
                    {
                        if (quit == false)
                        {
                            quit = true;
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                        }
                    }
                }
            }
            // The cooldown fill is updated every frame, outside the one-second throttle, so it
            // drains smoothly.
            if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                sprinkleCd.fillAmount = (nextSprinkleTime - Time.realtimeSinceStartup) / (float)ST_CD;
            }
            else
            {
                sprinkleCd.fillAmount = 0;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Reset on every open, so a reopened view restarts the countdown and clears quit on
            // its first state-4 tick.
            quitTime = 3;
            sprinkleCd.fillAmount = 0;
            NGUITools.SetActive(labQuitTime, false);
            // Activating the root first matters: the two Set calls below check activeInHierarchy
            // and would skip their labels if the view were hidden.
            gameObject.SetActive(AppMap.Instance.mapParser.IsMarryMap);
            // Only the players whose ids match MarryIdA or MarryIdB see the wedding and candy
            // buttons.
            btn_wedding.SetActive(MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA ||
                MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB);
            btn_sprinkle.SetActive(MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA ||
                MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB);
            SetFireworksTimesSt();
            SetSprinkleTimeSt();
        }

        /// <summary>
        /// Labels are written only while the button is visible. If no fireworks message exists yet,
        /// the previous fireTimes stays, which is 0 after a close.
        /// </summary>
        private void SetFireworksTimesSt()
        {
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                MarryFireworksInfoMsg_61_37 msg = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg;
                if (msg != null)
                {
                    this.fireTimes = msg.totalTimes - msg.useTimes;
                }
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "times").text = fireTimes.ToString();
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price").text = fireDiam.ToString();
            }
        }

        /// <summary>
        /// Skipped while the candy message is null. Remaining uses are totalTimes minus useTimes,
        /// so 5 total and 2 used shows 3.
        /// </summary>
        private void SetSprinkleTimeSt()
        {
            if (btn_sprinkle != null && btn_sprinkle.gameObject.activeInHierarchy && Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg != null)
            {
                int count = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;
                NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "times").text = count.ToString();
                UILabel labPrice = NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "price");
                GameObject sp = NGUITools.FindChild(btn_sprinkle.gameObject, "sp");
                uint price = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.price;
                // price is unsigned, so this branch runs only for 0. In that case the price text
                // becomes MarryMainUI_300 and the sp child is hidden.
                if (price <= 0)
                {
                    labPrice.text = LanguageManager.GetWord("MarryMainUI_300");
                    sp.SetActive(false);
                }
                else
                {
                    labPrice.text = price.ToString();
                    sp.SetActive(true);
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            fireTimes = 0;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= UpdatedData;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += UpdatedData;
        }

        /// <summary>
        /// Only codes 7 and 8 are handled; each repaints its button's labels from the latest
        /// MarryMode message.
        /// </summary>
        private void UpdatedData(object sender, int code)
        {
            if(code == 7)
            {
                SetFireworksTimesSt();
            }
            else if(code == 8)
            {
                SetSprinkleTimeSt();
            }
        }

        public void OnWedding(GameObject obj)
        {
            Singleton<MarryInviteView>.Instance.OpenView();
        }

        /// <summary>
        /// Shows a message and stops when the cached count is 0 or less. Otherwise the confirm text
        /// shows fireDiam, and UseFireworks runs only on confirmation.
        /// </summary>
        public void OnFireworks(GameObject obj)
        {
            if (fireTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_500"), string.Format("[FED600]{0}[-]",
            fireDiam + LanguageManager.GetWord("MarryMainUI_600"))), "Fireworks",
                () => { Singleton<MarryControl>.Instance.UseFireworks(); });
        }

        /// <summary>
        /// Checks run in order: a missing price message, then no uses left (a confirm box with no
        /// action), then the cooldown, which returns silently.
        /// </summary>
        public void OnSprinkle(GameObject obj)
        {
            if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg == null)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            int count = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;
            if (count <= 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_800"),
                    "OK_CANCEL", null);
                return;
            }
            if (nextSprinkleTime > Time.realtimeSinceStartup)
                return;
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_900"), string.Format("[FED600]{0}[-]",
            Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.price + LanguageManager.GetWord("MarryMainUI_1000")), count), "Sprinkle",
                () => { 
                    // The cooldown starts at confirmation, before the request is sent. Another
                    // click within ST_CD seconds therefore returns at the cooldown check, even if
                    // the server has not replied.
                    nextSprinkleTime = Time.realtimeSinceStartup + ST_CD;
                    Singleton<MarryControl>.Instance.SprinkleCandy();
                });
        }
    }
}
