/*
 * Runs the PVP fight HUD: the opponent's HP and MP bars, level and head, plus the match countdown.
 * BattleView opens it through TryOpen on PVP maps, handing over its second time label and stop
 * button. After opening, the root stays hidden until an opponent is known. The opponent comes from
 * PlayerMgr.getOnePlayer at open time and again on MAP_PLAYER_ADD, and Update keeps trying to show
 * the opponent and refreshes the bars every frame. The countdown is driven by a named vp_Timer
 * that is cancelled on close. Closing also restores the camera and input and sets
 * PVPDuelView.needUpdateInfo.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Utils;
using UnityEngine;
using Com.Game.Module.Trump;
using Proto;
using com.game;
using com.game.module.battle;
using com.game.ui;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.PvpDuel
{
    public class PVPFightView : BaseView<PVPFightView>, BattleViewNode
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
        private PlayerVo vsPlayerAttr;

        private uint remainTime;
        
        /// <summary>
        /// True once the countdown computed in SetLeftTimeValue reaches zero, false while time
        /// remains.
        /// </summary>
        private bool isSend;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Must run before OpenView, because UpdateLeftTime writes to the label stored here;
        /// TryOpen calls it in that order.
        /// </summary>
        public void SetObjects(UILabel label,Button stop)
        {
            remainTimeLabel = label;
            stop.SetActive(false);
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
            // The root is hidden first. UpdatePlayersInfo shows it only once an opponent is found,
            // either now or in a later Update.
            gameObject.SetActive(false);
            UpdateLeftTime();
            InitPlayerInfo();

            // When the mode asks for waiting, the UI camera and map input are turned off;
            // HandleBeforeCloseView turns them back on.
            if (Singleton<PVPDuelMode>.Instance.NeedWaiting)
            {
                Singleton<MapControl>.Instance.doUICamera(false);
                MapMode.DisableInput = true;
            }

            Singleton<PVPDuelMode>.Instance.ApplyFight();

            //获取对手信息
            vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // The countdown timer is cancelled before the IsOpened check, so it stops even when
            // the rest of the cleanup is skipped.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            if (!IsOpened) { return; }
            pvHash = 0;
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = false;
            Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
            // PVPDuelView.Update consumes this flag to re-request the duel info once the lobby is
            // active again.
            Singleton<PVPDuelView>.Instance.needUpdateInfo = true;
            
            vsPlayerAttr = null;
        }

        private void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo();
        }

        private void UpdatePlayersInfo()
        {
            if (vsPlayerAttr == null) { return; }

            gameObject.SetActive(true);
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);
            vserLevel.text = vsPlayerAttr.Level.ToString();
        }

        private void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }

        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == (int)MapEvent.REMAIN)
            {
                UpdateLeftTime();
            }
            else if (code == (int)MapEvent.MAP_PLAYER_ADD)
            {
                if (vsPlayerAttr == null)
                {
                    vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
                }
            }
        }

        /// <summary>
        /// When MapMode.expire equals 999999 the label is hidden; otherwise it is shown and set at
        /// once. In both cases any earlier timer of the same name is cancelled, and a new one is
        /// scheduled to call UpdatePvpduelFightViewLeftTime every second, as many times as there
        /// are seconds left.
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
            int remaintime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            vp_Timer.In(1, UpdatePvpduelFightViewLeftTime, remaintime, 1);
        }

        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }

        /// <summary>
        /// Negative remaining time is clamped to 0, and the value is formatted as two-digit minutes
        /// and seconds. For example, 125 seconds gives 2 and 5, shown as "02:05". Minutes are not
        /// capped, so 100 minutes or more gives three digits.
        /// </summary>
        private void SetLeftTimeValue()
        {
            int remaintime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (remaintime < 0)
            {
                remaintime = 0;
            }
            int min = remaintime / 60;
            string minString = min < 10 ? "0" + min : min + string.Empty;
            int sec = remaintime % 60;
            string secString = sec < 10 ? "0" + sec : sec + string.Empty;
            remainTimeLabel.text = minString + ":" + secString;

            if (remaintime <= 0)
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
            if (vsPlayerAttr == null) { return; }
            UpdateVserHealth((int)vsPlayerAttr.CurHp, (int)vsPlayerAttr.Hp);
            UpdateVserMagic((int)vsPlayerAttr.CurMp, (int)vsPlayerAttr.Mp);
        }

        /// <summary>
        /// A negative current value is shown as 0, and the slider tweens over 0.5 seconds to
        /// cur/max. For example, 300 of 1200 gives the text "300/1200" and a fill of 0.25.
        /// </summary>
        public void UpdateVserHealth(int curHp,int hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            vserHealthLabel.text = curHp + "/" + hp;
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, (float)curHp / (float)hp);
        }

        public void UpdateVserMagic(int curMp , int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / (float)mp);
        }

        /// <summary>
        /// While the root is hidden, it keeps trying to show the opponent every frame. The bars are
        /// refreshed every frame regardless, and do nothing while there is no opponent.
        /// </summary>
        public override void Update()
        {
            base.Update();
            
            if(!gameObject.activeInHierarchy)
            {
                UpdatePlayersInfo();
            }

            UpdateVserInfo();
        }

        /// <summary>
        /// Dropping the opponent stops the per-frame bar updates until a new one is fetched.
        /// </summary>
        public override void Clear()
        {
            vsPlayerAttr = null;
        }

        /// <summary>
        /// Opens the view only when the current map is a PVP map, after closing the battle's top
        /// view and taking over its second time label and stop button. It returns false and does
        /// nothing on other maps.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (AppMap.Instance.mapParser.IsPVPMap)
            {
                battle.CloseTopView(false);
                SetObjects(battle._topTimeLabel2,battle._btnStop2);
                OpenView();
                return true;
            }
            return false;
        }
    }
}
