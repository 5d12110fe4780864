/*
 * Drives the player's own character on top of the JianShi AI controller. It stores full and half
 * automatic modes in BattleMode whenever they change, and it blocks half-automatic for a short
 * time after movement input or a dodge roll. Each UpdateOther call refreshes the pathfinding ring
 * effect and, on synchronized maps, reports mana changes. Init must run first, because it fetches
 * the ring effect and the character height that the ring placement depends on.
 */
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.game;
using com.game.vo;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Role;
using System.Collections.Generic;

namespace com.u3d.bases.controller
{
    public class MeAiController : JianShiAiController
    {
        #region Fields
        /// <summary>
        /// Seconds after the last movement input before half-automatic may resume; a release at
        /// t=10.0 keeps it off until t=10.6.
        /// </summary>
        private const float HALFAI_MOVE_DELAY = 0.6f;
        /// <summary>
        /// Seconds after the last DoRollRecord call during which half-automatic stays off.
        /// </summary>
        private const float HALFAI_ROLL_DELAY = 1.3f;

        /// <summary>
        /// Stays null when Init cannot fetch the effect, and then ShowAutoSerachRoad does nothing.
        /// </summary>
        private GameObject _autoRoundEffect;
        /// <summary>
        /// 真实AI context环绕的特效
        /// </summary>
        public GameObject AutoRoundEffect
        {
            get { return _autoRoundEffect; }
        }

        /// <summary>
        /// Seconds spent in controller state 1 without movement input; any movement input resets it
        /// to zero.
        /// </summary>
        private float _autoMoveTime = 0;
        /// <summary>
        /// Taken from the child BoxCollider in Init; it stays zero if there is no collider.
        /// </summary>
        private float _roleHeiht = 0f;//角色特效的高

        Dictionary<ulong, uint> petHpDic = new Dictionary<ulong, uint>();
        private float _lastPressedTime;//最近移动按键按下时间
        private float _lastRollTime; //最近翻滚时间

        #endregion

        #region Public methods

        public MeAiController()
            : base()
        {
            return;
        }

        /// <summary>
        /// 人物全屏托管
        /// </summary>
        /// <param name="value"></param>
        public override void SetAi(bool value)
        {
            base.SetAi(value);

            Singleton<BattleMode>.Instance.IsAutoSystem = value;
        }

        /// <summary>
        /// 人物半自动３
        /// </summary>
        /// <param name="value"></param>
        public void SetHalfAi2(bool value, bool updateValue = true) 
        {
            // Calls the base method directly, so this class's override does not store the value;
            // when updateValue is false, the half-automatic status display is hidden instead.
            base.SetHalfAi(value);
            if (updateValue)
            {
                Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
            }
            else 
            {
                Singleton<BattleView>.Instance.HideHalfAiStatus();
            }
        }

        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);
            Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
        }

        /// <summary>
        /// 执行翻滚记录(屏蔽掉半自动)
        /// </summary>
        public void DoRollRecord()
        {
            this._lastRollTime = Time.time;
        }

        protected override bool CheckCanHalfAi()
        {
            // Each frame with movement input moves the timestamp forward, so the move delay counts
            // from the moment the input is released.
            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                this._lastPressedTime = Time.time;
                return false;
            }

            if (Time.time - this._lastPressedTime < HALFAI_MOVE_DELAY)
            {
                return false;
            }

            if (Time.time - this._lastRollTime < HALFAI_ROLL_DELAY)
            {
                return false;
            }

            return true;
        }

        private uint lasthp = 0;
        private uint lastmp;
        /// <summary>
        /// Earliest time of the next mana check; it starts at zero, so the first check runs at
        /// once.
        /// </summary>
        private float updateTime;
        public override void UpdateOther()
        {
            ShowAutoSerachRoad();

            // Checks at most once every 2 seconds, and it syncs only when current mana differs
            // from the last value it saw.
            if (AppMap.Instance.mapParser.NeedSyn && Time.time > this.updateTime)
            {
                this.updateTime = Time.time + 2;
                if (lastmp != MeVo.instance.CurMp)
                {
                    lastmp = MeVo.instance.CurMp;
                    Singleton<RoleMode>.Instance.SyncMpChange();
                }
            }
        }

        private void ShowAutoSerachRoad()
        {
            if (IsAi || _autoRoundEffect == null)
            {
                return;
            }

            // Movement input or leaving state 1 hides the ring; for example, 0.5 s in state 1
            // keeps it hidden, and 1.2 s shows it.
            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                this._autoMoveTime = 0;
            }
            else if (MeController.ACTControler.State == 1)
            {
                this._autoMoveTime += Time.deltaTime;
            }

            if (this._autoMoveTime < 1 || MeController.ACTControler.State != 1)
            {
                AutoRoundEffect.SetActive(false);
            }
            else
            {
                if (MapControl.isBeginnersCopy(BaseRoleVo.mapId))
                    return;
                // Puts the ring one unit above the top of the character's collider.
                AutoRoundEffect.transform.position = this.transform.position + new Vector3(0f, this._roleHeiht + 1f, 0f);
                if (AppMap.Instance.mapParser.MapVo.type == (int)MapType.COMMON)//怪物攻城不显示自动寻路特效
                {
                    AutoRoundEffect.SetActive(true);
                }
            }
        }
		
        /// <summary>
        /// 初始化
        /// </summary>
        override public void Init()
        {
            // The effect's rotation is copied from the main camera once here; it is not updated
            // afterwards.
            this._autoRoundEffect = EffectMgr.Instance.GetMainEffectGameObject("20006", 0);
            if (_autoRoundEffect != null)
            {
                (_autoRoundEffect.transform as Transform).rotation = Singleton<MapControl>.Instance.MyCamera.MainCamera.transform.rotation;
            }

            BoxCollider controller = this.GetComponentInChildren<BoxCollider>();
            if (null != controller)
            {
                this._roleHeiht = controller.size.y;
            }
        }
        #endregion

    }
}
