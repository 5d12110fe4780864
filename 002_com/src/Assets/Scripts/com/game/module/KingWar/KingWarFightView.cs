/*
 * Shows the battle HUD for a KingWar fight: remaining time, plus the opponent's head icon, level,
 * HP and MP. BattleView calls TryOpen, which on a KingWar rank map borrows BattleView's time label
 * and stop button before opening, so remainTimeLabel is set before any time update. The opponent
 * comes from PlayerMgr, either after opening or later when MapMode raises code 40004, and Update
 * redraws the bars every frame. Opening with KingWarMode.NeedWaiting set locks the UI camera and
 * map input until KingWarControl or HandleBeforeCloseView releases them.
 */
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.module.battle;
using com.game.ui;
using com.game.module.SystemData;
using com.game.Public.UICommon;
using com.game.Public.Message;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.KingWar
{
    public class KingWarFightView : BaseView<KingWarFightView>, BattleViewNode, IView
    {
        private UILabel remainTimeLabel;

        private UILabel vserHealthLabel;

        private UILabel vserMagicLabel;

        private UISlider vserSldHp;

        private UISlider vserSldMagic;

        private UISprite vserHeadSprite;

        private UILabel vserLevel;

        private UILabel vserName;

        private int pvHash;

        /// <summary>
        /// Opponent shown in the HUD. It is null until PlayerMgr supplies one and is reset to null
        /// on close and in Clear; while it is null, every opponent update does nothing.
        /// </summary>
        private PlayerVo vsPlayerAttr;

        private uint remainTime;

        private bool isSend = false;

        public KingWarFightView()
           :base()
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
        /// Takes the caller's label for the countdown and hides the stop button. This must run
        /// before UpdateLeftTime, which writes to that label.
        /// </summary>
        public void SetObjects(UILabel label, Button stop)
        {
            this.remainTimeLabel = label;
            UIWidgetContainer container = stop;
            container.SetActive(false);
        }

        protected override void Init()
        {
            pvHash = 0;
            vserHealthLabel = this.FindInChild<UILabel>("sld_hp/hp");
            vserMagicLabel = this.FindInChild<UILabel>("sld_mp/hp");
            vserSldHp = this.FindInChild<UISlider>("sld_hp");
            vserSldMagic = this.FindInChild<UISlider>("sld_mp");
            vserHeadSprite = this.FindInChild<UISprite>("icon_touxiang");
            vserLevel = this.FindInChild<UILabel>("lv");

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
            // The panel starts hidden, and UpdatePlayersInfo shows it only once an opponent is
            // known. InitPlayerInfo runs before vsPlayerAttr is fetched below, so on a fresh open
            // it finds no opponent and Update shows the panel later.
            gameObject.SetActive(false);
            this.UpdateLeftTime();
            this.InitPlayerInfo();
            // While waiting, the UI camera and input are off. A zero countdown, a battle result or
            // closing this view turns them back on.
            if (Singleton<KingWarMode>.Instance.NeedWaiting)
            {
                Singleton<MapControl>.Instance.doUICamera(false);
                MapMode.DisableInput = true;
            }
            vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // The countdown timer is cancelled even when the view is not open. Camera, input and
            // NeedWaiting are restored only for a view that is open.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            if (!IsOpened)
                return;
            pvHash = 0;
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = false;
            Singleton<KingWarMode>.Instance.NeedWaiting = false;
            vsPlayerAttr = null;
        }

        private void InitPlayerInfo()
        {
            this.UpdateOtherInfo();
            this.UpdatePlayersInfo();
        }


        private void UpdatePlayersInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }
            this.gameObject.SetActive(true);
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);
            vserLevel.text = vsPlayerAttr.Level .ToString();
        }

        private void UpdateOtherInfo()
        {
            this.UpdateVserInfo();
        }

        /// <summary>
        /// Code 2 restarts the countdown from MapMode's end time. Code 40004 fills in the opponent
        /// only if none is held yet.
        /// </summary>
        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == 2)
            {
                this.UpdateLeftTime();
                return;
            }
            if (code == 40004 && vsPlayerAttr == null)
            {
                vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
            }
        }

        /// <summary>
        /// Hides the time label when MapMode.expire is 999999; otherwise shows it and writes the
        /// value at once. Any earlier timer for the tick method is cancelled before a new one is
        /// scheduled: one-second delay, repeated once per remaining second, one second apart.
        /// </summary>
        public void UpdateLeftTime()
        {
            if (MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            vp_Timer.In(1f, new vp_Timer.Callback(this.UpdatePvpduelFightViewLeftTime), MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 1f, null);
        }

        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }

        private void SetLeftTimeValue()
        {
            // Seconds left are the map end timestamp minus server time, clamped at 0, then shown
            // as zero-padded minutes:seconds. For example, 125 gives "02:05" and 3725 gives
            // "62:05", since minutes are not wrapped into hours.
            int time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (time < 0)
                time = 0;
            int mim = time / 60;
            string mms = mim < 10 ? "0" + mim : mim + "";
            int ss = time % 60;
            string sss = ss < 10 ? "0" + ss : ss + "";
            remainTimeLabel.text = mms + ":" + sss;

            if (time <=0)
            {
                isSend = true;
            }
            else
            {
                isSend = false;
            }
        }


        public void UpdateVserInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }

            UpdateVserHealth((int)vsPlayerAttr.CurHp, (int)vsPlayerAttr.Hp);
            UpdateVserMagic((int)vsPlayerAttr.CurMp, (int)vsPlayerAttr.Mp);
        }

        /// <summary>
        /// Negative HP is drawn as 0, and the slider tweens over 0.5 s to curHp/hp. For example,
        /// 750 of 1000 reads "750/1000" and the slider moves to 0.75. UpdateVserMagic does the same
        /// for MP.
        /// </summary>
        public void UpdateVserHealth(int curHp, int hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            this.vserHealthLabel.text = curHp + "/" + hp;
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, (float)curHp / (float)hp, UITweener.Style.Once);
        }

        public void UpdateVserMagic(int curMp, int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / (float)mp, UITweener.Style.Once);
        }

        /// <summary>
        /// Each frame, a hidden panel retries UpdatePlayersInfo so it appears once an opponent
        /// exists. The HP and MP bars are then redrawn from the opponent's current values.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!this.gameObject.activeInHierarchy)
            {
                this.UpdatePlayersInfo();
            }
            this.UpdateVserInfo();
        }

        public override void Clear()
        {
            vsPlayerAttr = null;
       
        }

        /// <summary>
        /// Opens only on maps whose parser reports IsKingWarRank. It closes BattleView's top view,
        /// borrows its second time label and stop button, and returns true; on any other map it
        /// returns false without opening.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if(AppMap.Instance.mapParser.IsKingWarRank)
            {
                battle.CloseTopView();
                SetObjects(battle._topTimeLabel2, battle._btnStop2);
                this.OpenView();
                return true;
            }
            return false;
        }

    }
}
