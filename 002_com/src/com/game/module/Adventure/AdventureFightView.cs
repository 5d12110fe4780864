/*
 * Shows the opponent's HP and MP bars, head icon and level, plus a countdown, during an adventure
 * fight. BattleView calls TryOpen, which opens this view only on map type 3 with subtype 7; it
 * hands over the battle's time label and stop button and hides chat. Once open, the adventure's
 * remaining time goes to MapControl, the countdown starts a one-second repeating vp_Timer, and
 * opponent info is drawn. Update redraws the bars whenever the opponent's CurHp or CurMp differs
 * from the last values drawn. When the countdown reaches zero, ChallengeFail(0) is sent once.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using Com.Game.Utils;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.module.map;
using com.game.sound;
using com.game.vo;
using com.game.ui;
using com.net.interfaces;
using UnityEngine;
using com.game.utils;

namespace Com.Game.Module.Adventure
{
    public class AdventureFightView : BaseView<AdventureFightView>, BattleViewNode
    {
        /// <summary>
        /// Last opponent HP and MP passed to UpdateVserHealth and UpdateVserMagic. They are stored
        /// before clamping, so Update compares raw values and a negative HP is not seen as a change
        /// on every frame.
        /// </summary>
        private int oldVsHp = 0;
        private int oldVsMp = 0;
        private Button _btnStop;
        private UILabel remainTimeLabel;
        private UILabel vserHealthLabel;
        private UILabel vserMagicLabel;
        private UISlider vserSldHp;
        private UISlider vserSldMagic;
        private UISprite vserHeadSprite;
        private UILabel vserLevel;
        private UILabel vserName;
        private uint remainTime = 0;
        /// <summary>
        /// Set once ChallengeFail has been sent for the current zero countdown. It is cleared
        /// whenever time left is positive again.
        /// </summary>
        private bool isSend = false;
        
        public AdventureFightView()
        {
          
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Must run before the view opens, because UpdateLeftTime writes to remainTimeLabel.
        /// TryOpen calls this before OpenView. The stop button is made visible and routed to
        /// BattleView.StopGame.
        /// </summary>
        public void SetObjects(UILabel label,Button stop)
        {
            remainTimeLabel = label;
            _btnStop = stop;
            _btnStop.SetActive(true);
            _btnStop.onClick = Singleton<BattleView>.Instance.StopGame;
        }

        protected override void Init()
        {
          
            // The MP bar's text label is also a child named "hp", under sld_mp.
            vserHealthLabel = FindInChild<UILabel>("sld_hp/hp");
            vserMagicLabel = FindInChild<UILabel>("sld_mp/hp");
            vserSldHp = FindInChild<UISlider>("sld_hp");
            vserSldMagic = FindInChild<UISlider>("sld_mp");
            vserHeadSprite = FindInChild<UISprite>("icon_touxiang");
            vserLevel = FindInChild<UILabel>("lv");
            	vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.SetDimensions(75, 77);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += UpdateLeftTimeHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Passes the adventure's RemainTime to the map controller before the countdown label
            // and timer are set up.
            Singleton<MapControl>.Instance.ChangeDungeonLeftTime(Singleton<AdventureMode>.Instance.RemainTime);
            UpdateLeftTime();
            InitPlayerInfo();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // vp_Timer cancels by callback method name, so this stops the countdown ticks
            // scheduled in UpdateLeftTime once the view closes.
            vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
        }
        private void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo(); 
        }
       
        private void UpdatePlayersInfo()
        {
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<AdventureMode>.Instance.vsPlayerAttr.job);
            vserLevel.text = Singleton<AdventureMode>.Instance.vsPlayerAttr.Level.ToString();
        }

        private void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }

        /// <summary>
        /// Only code 2 from MapMode.dataUpdated restarts the countdown; other codes are ignored.
        /// </summary>
        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateLeftTime();
            }
        }
        public void UpdateLeftTime()
        {
            // With MapMode.expire equal to 999999 the label is hidden and not refreshed, but the
            // timer below is still restarted.
            if (MapMode.expire == 999999u)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);

                SetLeftTimeValue();
            }
            // Earlier ticks are cancelled first so repeated calls do not stack timers. The new
            // timer ticks once per second, leftSecond times; with 90 seconds left it fires 90
            // times.
            vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
            int leftSecond = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            vp_Timer.In(1f, UpdateAdventureFightViewLeftTime, leftSecond, 1f, null);
        }

        private void UpdateAdventureFightViewLeftTime()
        {
            // A tick stops all further ticks once the current map's subtype is no longer 7.
            if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).subtype != 7)
            {
                vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
                return;
            }
            SetLeftTimeValue();
        }

        /// <summary>
        /// Formats time left as two-digit minutes and seconds. For example, 125 seconds becomes
        /// "02:05", and a negative difference is shown as "00:00".
        /// </summary>
        private void SetLeftTimeValue()
        {
            int leftSecond = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (leftSecond < 0)
            {
                leftSecond = 0;
            }
            int minute = leftSecond / 60;
            string minuteS = minute < 10 ? "0" + minute : minute.ToString();
            int second = leftSecond % 60;
            string secondS = second < 10 ? "0" + second : second.ToString();
            remainTimeLabel.text = minuteS + ":" + secondS;
            if (leftSecond <= 0)
            {
                // isSend keeps ChallengeFail from being sent again on later ticks while time stays
                // at zero.
                if (!isSend)
                {
                    Singleton<AdventureControl>.Instance.ChallengeFail(0);
                }
                isSend = true;
            }
            else
            {
                isSend = false;
            }
        }
        public void UpdateVserInfo()
        {
            // Reads the opponent's current and maximum HP and MP from AdventureMode, cast to int.
            UpdateVserHealth((int)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp, (int)Singleton<AdventureMode>.Instance.vsPlayerAttr.Hp);
            UpdateVserMagic((int)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp, (int)Singleton<AdventureMode>.Instance.vsPlayerAttr.Mp);
        }

        public void UpdateVserHealth(int curHp, int hp)
        {
            
            oldVsHp = curHp;
            if (curHp < 0)
            {
                curHp = 0;
            }
            vserHealthLabel.text = curHp + "/" + hp;
            // The bar tweens over 0.5 s to current/max. For example, 300 of 1000 shows "300/1000"
            // and moves the slider to 0.3.
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, (float)curHp / (float)hp, UITweener.Style.Once);
        }

        public void UpdateVserMagic(int curMp, int mp)
        {
            oldVsMp = curMp;
            
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / (float)mp, UITweener.Style.Once);
        }

        public override void Update()
        {
            // Polled every frame. It redraws only when either value differs from what was last
            // drawn.
            bool isChange = Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp != oldVsHp
            || Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp != oldVsMp;
            if (isChange)
            {
                UpdateVserInfo();
            }
        }
      

        public bool TryOpen(BattleView battle)
        {
            // Map type 3 with subtype 7 is the only case that takes over the battle top area. Any
            // other map returns false and leaves the battle view unchanged.
            if (AppMap.Instance.mapParser.MapVo.type == 3 && AppMap.Instance.mapParser.MapVo.subtype == 7)
            {
                battle.CloseTopView(true);
                this.SetObjects(battle._topTimeLabel2, battle._btnStop2);
                this.OpenView();
                battle.SetChatActive(false);
                return true;
            }

            return false;
        }
    }
}
