/*
 * The battle screen: joystick, skill buttons (skillView), pets (PetView), the top bar with the
 * copy's time left and the pause button, the half-automatic fight button and the drops counter.
 * Each opening offers the screen to the battle panels of the modules (TryOpen), which may take
 * over the top bar for their map, and then counts the map's duration down until StopLeftTime.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.StateLevel;
using Assets.Scripts.com.game.module.ZiFu;
using com.game.module.GuildBattle;
using com.game.module.PVPLd;
using com.game.module.test;
using com.game.module.WildBoss.view;
using com.game.utils;
using com.u3d.bases.controller;
using Com.Game.Module.Adventure;
using Com.Game.Module.Boss;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.TeamCopy;
using UnityEngine;

namespace com.game.module.battle
{
    public class BattleView : BaseView<BattleView>
    {
        public BattleSkillsView skillView = new BattleSkillsView();
        public BattlePetView PetView = new BattlePetView();
        public BattleTimeBarView timeBarView;
        public UIWidgetContainer btnJoystick;
        public GameObject _joystickRangeObject;
        public Button HalfEntrustBtn;
        public Button _btnStop;
        public Button _btnStop2;
        public UILabel _topTimeLabel;
        public UILabel _topTimeLabel2;
        public GameObject guideText;
        public Transform smallChatParent;
        public Vector3 timePos;
        public Vector3 zantingPos;
        public int _guideStage;
        /// <summary>The battle is paused: its time stands still and the skill buttons do nothing.</summary>
        public bool Stop;
        private GameObject top;
        private GameObject dropItem;
        /// <summary>
        /// The total count of goods picked up during this opening. It is reset to 0 each time the
        /// view opens.
        /// </summary>
        private uint dropNum;
        /// <summary>
        /// The Time.time at which the map's time runs out. Time.time stands still while
        /// Time.timeScale is 0, so pausing also holds the countdown.
        /// </summary>
        private float endTime;
        /// <summary>
        /// False when the map has no duration, after StopLeftTime, or once the count reaches 0.
        /// While it is false, Update leaves the time label and time bar alone.
        /// </summary>
        private bool timeRunning;
        /// <summary>The skill buttons are set for this opening: they read the role's controller, which its model brings.</summary>
        private bool skillsOpened;

        public override string url
        {
            get { return "UI/Battle/BattleView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        protected override void Init()
        {
            top = FindChild("top");
            _topTimeLabel = FindInChild<UILabel>("top/time");
            _btnStop = FindInChild<Button>("top/btn_stop");
            _topTimeLabel2 = FindInChild<UILabel>("time2");
            _btnStop2 = FindInChild<Button>("btn_stop2");
            btnJoystick = FindInChild<UIWidgetContainer>("joystick");
            _joystickRangeObject = FindChild("joystick/range");
            HalfEntrustBtn = FindInChild<Button>("btn_half_entrust");
            guideText = FindChild("guide_text");
            smallChatParent = FindChild("small_chat").transform;
            dropItem = FindChild("drop_item");
            // The module panels receive their GameObjects from children of this view. This must
            // happen before any of them is opened through TryOpen.
            Singleton<TeamCopyTipsView>.Instance.gameObject = FindChild("teamcopy");
            Singleton<BossTipsView>.Instance.gameObject = FindChild("boss");
            Singleton<WildBossBattleView>.Instance.gameObject = FindChild("wildboss");
            Singleton<AdventureFightView>.Instance.gameObject = FindChild("adventure");
            Singleton<ZiFuCopyTipsView>.Instance.gameObject = FindChild("zifu");
            Singleton<PVPFightView>.Instance.gameObject = FindChild("pvp");
            Singleton<PVPLuanDouBattleView>.Instance.gameObject = FindChild("luandou");
            Singleton<KingWarFightView>.Instance.gameObject = FindChild("kingwar");
            Singleton<KingWarFinalFightView>.Instance.gameObject = FindChild("kingwarfinal");
            // Stores the positions of the time label and the pause button as loaded, read once
            // here.
            timePos = _topTimeLabel.transform.localPosition;
            zantingPos = _btnStop.transform.localPosition;
            skillView.buildView(FindChild("skills"));
            PetView.buildView(FindChild("pets"));
            Singleton<GuWuBattleView>.Instance.gameObject = FindChild("guwu");
            Singleton<GuildBossTipsView>.Instance.gameObject = FindChild("guildboss");
            Singleton<GuildWarTipsView>.Instance.gameObject = FindChild("guildwar");
            Singleton<FiveRefineTipsView>.Instance.gameObject = FindChild("fiverefine");
            timeBarView = new BattleTimeBarView(FindChild("timebar"), FindChild("timebar1"));
            // Both pause buttons toggle the same Stop flag.
            _btnStop.onClick = StopGame;
            _btnStop2.onClick = StopGame;
            HalfEntrustBtn.onClick = OnHalfEntrustClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Each opening starts unpaused. HandleBeforeCloseView resumes a paused battle, so Stop
            // and Time.timeScale already agree at this point.
            Stop = false;
            dropNum = 0;
            dropItem.SetActive(false);
            guideText.SetActive(false);
            _topTimeLabel2.gameObject.SetActive(false);
            _btnStop2.gameObject.SetActive(false);
            OpenTopView();
            SetChatActive(true);
            HideHalfAiStatus();
            // With no MapVo, or a duration of 0, the countdown never starts. For a duration of 300
            // at Time.time 50, endTime is 350.
            int duration = AppMap.Instance.mapParser.MapVo != null ? AppMap.Instance.mapParser.MapVo.duration : 0;
            timeRunning = duration > 0;
            endTime = Time.time + duration;
            timeBarView.initData();
            // The skill buttons are set up later, in Update, on the first frame the role's
            // controller exists.
            skillsOpened = false;
            // The panels run after OpenTopView, so a panel that calls CloseTopView for its map is
            // not overridden by this opening.
            foreach (BattleViewNode node in Nodes())
            {
                node.TryOpen(this);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing while paused toggles the pause off, so Time.timeScale returns to 1 and the
            // game does not stay frozen after the battle.
            if (Stop)
            {
                StopGame(null);
            }
            // Every panel is closed, whether or not its TryOpen took the screen.
            foreach (BattleViewNode node in Nodes())
            {
                node.CloseView();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler. dataUpdated also fires with UPDATE_AUTO,
            // which GoodsPicked ignores.
            Singleton<BattleMode>.Instance.dataUpdated += GoodsPicked;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BattleMode>.Instance.dataUpdated -= GoodsPicked;
        }

        /// <summary>
        /// Goods picked up in the fight: their icon flies from where they lay to the role, and the
        /// drops counter counts them.
        /// </summary>
        private void GoodsPicked(object sender, int code)
        {
            if (code != BattleMode.UPDATE_GOODS)
            {
                return;
            }
            // GoodsList is read as item id then count, so it needs at least two entries. GoodsPos
            // is set as a world position.
            List<uint> goods = Singleton<BattleMode>.Instance.GoodsList;
            // Each pickup adds a new sprite child named "drop_" plus the item id, and that id is
            // also its sprite name.
            UISprite icon = NGUITools.AddChild<UISprite>(gameObject, "drop_" + goods[0]);
            icon.spriteName = goods[0].ToString();
            icon.transform.position = Singleton<BattleMode>.Instance.GoodsPos;
            icon.gameObject.AddComponent<DropGoodsFlyActionController>();
            AddItemNum(goods[0], goods[1]);
        }

        public override void Update()
        {
            // Runs once per opening, on the first frame the role's controller is not null. Before
            // that, skillView receives no updates.
            if (!skillsOpened && AppMap.Instance.me.Controller != null)
            {
                skillsOpened = true;
                skillView.HandleAfterOpenView();
            }
            if (skillsOpened)
            {
                skillView.Update();
            }
            // The pet view updates every frame, even while paused or after the time has run out.
            PetView.Update();
            // While paused or stopped, the skill and pet views still update, but the time label
            // and bar keep their last values.
            if (!timeRunning || Stop)
            {
                return;
            }
            // Whole seconds left, floored by the int cast and never below 0: endTime 350 at
            // Time.time 289.6 gives 60. A value of 0 is still drawn once, and then timeRunning
            // turns false.
            int left = Mathf.Max(0, (int)(endTime - Time.time));
            _topTimeLabel.text = TimeUtil.GetTimeMmss(left);
            timeBarView.update(left);
            timeRunning = left > 0;
        }

        /// <summary>Shows the top bar: time left and pause button.</summary>
        public void OpenTopView()
        {
            top.SetActive(true);
            timeBarView.SetActive(true);
        }

        /// <summary>Hides the top bar, for a panel with its own; hideTimeBar hides the time bar too.</summary>
        public void CloseTopView(bool hideTimeBar = false)
        {
            // The time bar stays visible unless hideTimeBar is true. OpenTopView shows both again.
            top.SetActive(false);
            if (hideTimeBar)
            {
                timeBarView.SetActive(false);
            }
        }

        public void StopLeftTime()
        {
            // Clears the label and keeps Update from writing it until the next opening sets
            // timeRunning again.
            timeRunning = false;
            _topTimeLabel.text = string.Empty;
        }

        public void SetChatActive(bool active)
        {
            smallChatParent.gameObject.SetActive(active);
        }

        public void SetDropItemPos(Vector3 position)
        {
            dropItem.transform.localPosition = position;
        }

        /// <summary>Counts a drop picked up in the battle, shown beside the top bar.</summary>
        public void AddItemNum(uint goodsId, uint num)
        {
            dropNum += num;
            dropItem.SetActive(true);
            // The label is looked up under dropItem on each call and shows the running total, not
            // the amount just added.
            NGUITools.FindInChild<UILabel>(dropItem, "num").text = dropNum.ToString();
        }

        /// <summary>Pauses or resumes the battle: the game's time stops, and with it all that moves and bites.</summary>
        public void StopGame(GameObject go)
        {
            Stop = !Stop;
            // Time.timeScale is global, so pausing also stops Time.time and holds the countdown.
            // Resuming always sets the scale to 1.
            Time.timeScale = Stop ? 0 : 1;
        }

        public void HideHalfAiStatus()
        {
            NGUITools.SetActive(HalfEntrustBtn.highLight, false);
        }

        /// <summary>
        /// Takes the half-automatic fight up again after delay seconds when the player had it on,
        /// or drops it for good with stopEntrust.
        /// </summary>
        public void CheckContinueEntrust(bool stopEntrust, float delay)
        {
            if (stopEntrust)
            {
                // Going through the setter also raises UPDATE_AUTO to BattleMode's listeners.
                Singleton<BattleMode>.Instance.IsHalfAutoSystem = false;
            }
            if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                HideHalfAiStatus();
                return;
            }
            // After delay seconds the half-automatic AI is turned on and the button is lit again.
            // IsHalfAutoSystem is already true on this path.
            vp_Timer.In(delay, delegate
            {
                SetHalfAi(true);
            });
        }

        private void OnHalfEntrustClick(GameObject go)
        {
            // The new state is the opposite of IsHalfAutoSystem. SetHalfAi passes it to the role's
            // AI and to the button highlight.
            SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
        }

        private void SetHalfAi(bool value)
        {
            // Expects AppMap.Instance.me.Controller to be set. When its AiController is not a
            // MeAiController, only the highlight changes.
            MeAiController ai = AppMap.Instance.me.Controller.AiController as MeAiController;
            if (ai != null)
            {
                ai.SetHalfAi2(value);
            }
            NGUITools.SetActive(HalfEntrustBtn.highLight, value);
        }

        /// <summary>
        /// Yields the same singletons in a fixed order, and both opening and closing follow that
        /// order. If two panels change the top bar, the later one's change is the one that stays.
        /// </summary>
        private static IEnumerable<BattleViewNode> Nodes()
        {
            yield return Singleton<GuWuBattleView>.Instance;
            yield return Singleton<PVPFightView>.Instance;
            yield return Singleton<PVPLuanDouBattleView>.Instance;
            yield return Singleton<GuildWarTipsView>.Instance;
            yield return Singleton<GuildBossTipsView>.Instance;
            yield return Singleton<FiveRefineTipsView>.Instance;
            yield return Singleton<TeamCopyTipsView>.Instance;
            yield return Singleton<AdventureFightView>.Instance;
            yield return Singleton<WildBossBattleView>.Instance;
            yield return Singleton<BossTipsView>.Instance;
            yield return Singleton<StateLevelBattleView>.Instance;
            yield return Singleton<ZiFuCopyTipsView>.Instance;
            yield return Singleton<KingWarFightView>.Instance;
            yield return Singleton<KingWarFinalFightView>.Instance;
        }
    }
}
