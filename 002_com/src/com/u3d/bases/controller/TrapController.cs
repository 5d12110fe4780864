/*
 * Runs one map trap each frame against the local player and applies the trap's configured effect.
 * Start reads the trap's config record, parses its comma-separated data string into per-type
 * fields, and may move the trap centre or block path tiles. Update waits out a start delay, then
 * dispatches on the trap type: periodic HP or MP damage or a speed zone, timed pits that also give
 * gold, items or buffs, one-shot objects, buff pickups, and collection zones. The trap removes
 * itself through Remove, which sets a flag that stops all later Update work.
 */
using UnityEngine;
using System.Collections.Generic;
using com.u3d.bases.controller;
using com.u3d.bases.display.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using com.game.module.map;
using com.game.module.fight.vo;
using com.game;
using com.game.module.test;
using com.game.autoroad;
using com.game.module.copy;
using com.game.consts;
using com.game.module.battle;
using com.game.sound;

using Com.Game.Module.Buff;
using Com.Game.Module.Copy;

using com.game.vo;
using com.u3d.bases.debug;
using com.game.Public.Message;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Needs trapVo and the centre controller set before Start runs, because Start and Update read
    /// both without null checks.
    /// </summary>
    public class TrapController : MonoBehaviour
    {
        /// <summary>
        /// World x and z are multiplied by this and truncated to int to get A* tile indices in
        /// setTileBlock.
        /// </summary>
        private const float PixTile = 1.6070609f;

        public TrapVo trapVo;

        /// <summary>
        /// May stay null for TYPE_THING and TYPE_RESOURCE_FIGHT traps; Update returns early for
        /// every other type while it is null.
        /// </summary>
        private EffectControler _effectControler;
        private BaseControler _centerController;

        /// <summary>
        /// Reference point for the delay countdown; TYPE_LOCK traps reset it each cycle.
        /// </summary>
        private float _startTime;

        private bool _loop;
        private TrapVo.TrapVoIdType _type;
        private int _subType;


        /// <summary>
        /// Seconds before the trap first shows. TYPE_LOCK traps overwrite it with _interval after
        /// each cycle.
        /// </summary>
        private float _delay;
        private float _interval;
        private float _range;

        /// <summary>
        /// False during the delay phase, when Update hides the effect and stops; _displayTime
        /// records when it turned true.
        /// </summary>
        private bool _isDisplay;
        private float _displayTime;
        /// <summary>
        /// Set and cleared by TYPE_SOLID subType 3 traps; CheckAndReduceSpeed reads it.
        /// </summary>
        private bool _isInJianSuArea;

        /// <summary>
        /// Starts at 0, so the first hit can happen as soon as the attack interval has passed since
        /// time 0.
        /// </summary>
        private float _attackTime;
        private float _attackInterval;
        /// <summary>
        /// Its meaning depends on type and subType: a damage amount, a speed mode for TYPE_SOLID
        /// subType 3, a gold amount or item id, or a buff id for TYPE_LOCK subType 5.
        /// </summary>
        private float _attackValue;
        private float _lastCheckCollide;
        private int _level;
        private float _attackDelay;
        /// <summary>
        /// For TYPE_THING, Update does nothing while this is above zero; ReduceAttackCount counts
        /// it down.
        /// </summary>
        private int _attackCount;
        private int _arg2;
        private int _arg3;

        /// <summary>
        /// Set at the start of Remove so Update stops at once, even while a death animation is
        /// still playing.
        /// </summary>
        private bool isRemoved = false;
        /// <summary>
        /// True only for TYPE_LOCK traps whose optional fourth data value is 1; damage then scales
        /// with max HP.
        /// </summary>
        private bool _isPercent;

        /// <summary>
        /// Clears the effect controller, if one was set; nothing else is released.
        /// </summary>
        public void Dispose()
        {
            if (_effectControler != null)
            {
                _effectControler.Clear(true);
            }
        }

        /// <summary>
        /// Expects the object to carry an EffectControler; the effect is then set to loop.
        /// </summary>
        public void SetEffectGameObject(GameObject effect)
        {
            _effectControler = effect.GetComponent<EffectControler>();
            _effectControler.SetLoop(true);
        }

        public void SetCenterController(BaseControler value)
        {
            _centerController = value;
        }

        /// <summary>
        /// Config times are in milliseconds and are divided by 1000 to get seconds. int.Parse
        /// throws if a required data entry is missing or not numeric.
        /// </summary>
        void Start()
        {
            SysTrapVo a = trapVo.SysTrapVo;
            _startTime = Time.time;

           
            _type = (TrapVo.TrapVoIdType)a.type;
            _subType = a.subType;
            // For example, a config delay of 2000 and a trapVo delay of 0.5 give 2.5 seconds.
            _delay = a.delay / 1000f + trapVo.delay;
            _interval = a.interval / 1000f;
            _range = a.range;
            _loop = a.recycle;
            string data = a.data;
            string[] arr = null;
            _isPercent = false;
            switch (_type)
            {
                case TrapVo.TrapVoIdType.TYPE_SOLID:
                    // TYPE_SOLID data is value,intervalMs. For example, "50,1000" means 50 damage
                    // every 1 second.
                    arr = StringUtils.GetValueListFromString(data, ',');
                    _attackValue = int.Parse(arr[0]);
                    _attackInterval = int.Parse(arr[1]) / 1000f;
                    break;
                case TrapVo.TrapVoIdType.TYPE_LOCK:
                    arr = StringUtils.GetValueListFromString(data, ',');
                    // TYPE_LOCK data is attackDelayMs,value,intervalMs, with an optional fourth
                    // level value.
                    _attackDelay = int.Parse(arr[0])/1000f;
                    _attackValue = int.Parse(arr[1]);
                    _attackInterval = int.Parse(arr[2]) / 1000f;
					if (arr.Length > 3) {
						_level = int.Parse (arr[3]);
                        _isPercent = (_level == 1);
					}
                    break;
				case TrapVo.TrapVoIdType.TYPE_THING:
					// TYPE_THING data is a count, then optional arg2 and arg3; missing entries
					// keep 0.
					arr = StringUtils.GetValueListFromString(data, ',');
					_attackCount = int.Parse(arr[0]);
					if (arr.Length > 1) {
						_arg2 = int.Parse(arr[1]);
					}
					if (arr.Length > 2) {
						_arg3 = int.Parse(arr[2]);
					}
					break;
			}

           
            // Update repeats this step each time the trap shows again, so the pit re-centres on
            // the player every cycle.
            if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1)
            {
                //需要把挖坑的中心定为角色的位置
                if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                {
                    Vector3 pos = AppMap.Instance.me.Controller.transform.position;
                    _centerController.Me.Pos(pos.x, pos.y, pos.z);
                }
                
            }

			// Blocks the path tiles while the object stands; Update unblocks the same tiles when
			// the object triggers.
			if (_type == TrapVo.TrapVoIdType.TYPE_THING && _subType == 3) {
				setTileBlock (true, _arg2, _arg3);
			}

            if (_type == TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT)
            {
                // Fades the model to 0.3 alpha when the map marks its x,z spot as half
                // transparent.
                if(AppMap.Instance.mapParser.isHalf_Transparent(this.transform.position.x,this.transform.position.z))
                {
                    ModelEffectManager.ChangeAlpha(gameObject,0.3f,false);
                }
            }
        }

		/// <summary>
		/// Returns false and leaves the count unchanged once it is already zero.
		/// </summary>
		public bool ReduceAttackCount(){
			if (_attackCount > 0) {
				_attackCount--;
				return true;
			}else
				return false;
		}

		/// <summary>
		/// Returns false outside the zone and leaves the speed ratio as it is. Inside, _attackValue
		/// picks the mode, and _attackInterval * 1000 gets back the raw config number.
		/// </summary>
		public bool CheckAndReduceSpeed() {
            if (_isInJianSuArea)
            {
				ActionControler mine = AppMap.Instance.me.Controller as ActionControler;
                if (_attackValue == 1)
                {
                    // Modes 1 and 3 subtract or add a flat amount. For example, MoveSpeed 500 and
                    // a raw 100 give (500 - 100) / 500 = 0.8.
                    mine.MoveSpeedRadio = (mine.MoveSpeed - _attackInterval * 1000f) / mine.MoveSpeed;
                }
                else if(_attackValue == 2)
                {
                    // Modes 2 and 4 use parts per 10000. For example, a raw 3000 gives 1 - 0.3 =
                    // 0.7.
                    mine.MoveSpeedRadio = 1 - _attackInterval * 1000f / 10000;
                }
                else if (_attackValue == 3)
                {
                    mine.MoveSpeedRadio = (mine.MoveSpeed + _attackInterval * 1000f) / mine.MoveSpeed;
                }
                else if (_attackValue == 4)
                {
                    mine.MoveSpeedRadio = 1 + _attackInterval * 1000f / 10000;
                }
                return true;
            }
            return false;
        }

		/// <summary>
		/// value true makes tiles unwalkable and false makes them walkable again. The centre tile
		/// is always set. A range of 0 stops after the centre, and rangeType 1 changes no other
		/// tiles.
		/// </summary>
		private void setTileBlock(bool value, int rangeType, int range) {
			Vector3 pos = this.gameObject.transform.position;
            AutoRoad.intance.GetAstar().setTileWalkable((int) (pos.x * PixTile), (int) (pos.z * PixTile), !value);
			if (range == 0) {
				return;
			}
			if (rangeType == 1) {
				// 对角线
			} else if (rangeType == 2) {
				// 九宫格
				for(int i = -range; i <= range; i++ ) {
					for(int j = -range; j <= range; j++ ) {
                        // rangeType 2 covers a square of (2*range+1)^2 tiles, so range 1 covers
                        // 3x3 = 9 tiles.
                        AutoRoad.intance.GetAstar().setTileWalkable((int)(pos.x * PixTile) + i, (int)(pos.z * PixTile) + j, !value);
					}
				}
			} else if (rangeType == 3) {
				// 横向
				for(int i = -range; i <= range; i++ ) {
                    // rangeType 3 covers a row of 2*range+1 tiles along x.
                    AutoRoad.intance.GetAstar().setTileWalkable((int)(pos.x * PixTile) + i, (int)(pos.z * PixTile), !value);
				}
			} else if (rangeType == 4) {
				// 纵向
				for(int i = -range; i <= range; i++ ) {
                    // rangeType 4 covers a column of 2*range+1 tiles along z.
                    AutoRoad.intance.GetAstar().setTileWalkable((int)(pos.x * PixTile), (int)(pos.z * PixTile) + i, !value);
				}
			}
		}

        void Update()
        {

            // The checks run in order: copy over, already removed, story movement, missing effect,
            // then no player or player immune. Any of them skips the whole frame.
            if (CopyClearManager.Instance.HasOvered)
            {
                return;
            }
            if (isRemoved)
            {
                return;
            }            
            MeDisplay me = AppMap.Instance.me;
            
            if (MapMode.InStoryMove)
            {
                return;
            }
            if (_effectControler == null && _type != TrapVo.TrapVoIdType.TYPE_THING && _type != TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT)
            {
                return;
            }
            if (me == null || me.Controller == null || me.GetVo().isNoBeAttack())
            {
                return;
            }

            // Ends the delay phase once; the effect is shown and _displayTime marks the start of
            // the active phase.
            if (!_isDisplay && Time.time - _startTime > _delay)
            {
                _isDisplay = true;
                _displayTime = Time.time;

                if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1)
                {
                    //需要把挖坑的中心定为角色的位置
                    if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                    {
                        Vector3 pos = AppMap.Instance.me.Controller.transform.position;
                        _centerController.Me.Pos(pos.x, pos.y, pos.z);
                    }
                    
                }

                if (_effectControler != null)
                {
                    _effectControler.Show();
                }
            }

            // Hides the effect every frame until the delay has passed.
            if (!_isDisplay)
            {
                if (_effectControler != null)
                {
                    _effectControler.gameObject.SetActive(false);
                }
                return;
            }

            if (_type == TrapVo.TrapVoIdType.TYPE_SOLID)
            {
                // subType 3 ignores the interval and checks every frame, so the speed-zone flag
                // follows the player closely.
                if (Time.time - _attackTime > _attackInterval|| _subType == 3)
                {
                    float dis = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);

                    // Leaving the range clears the speed-zone flag for every subType, not only
                    // subType 3.
                    if (dis*1000f > _range)
                    {
                        _isInJianSuArea = false;
                        return;
                    }
                    _attackTime = Time.time;

                    if (_subType == 1 && MeVo.instance.CurHp > 0)
                    {
                        // CurHp is unsigned, so the amount is compared first; a plain subtraction
                        // would wrap around instead of going below zero.
                        if (MeVo.instance.CurHp >= _attackValue)
                        {
                            MeVo.instance.CurHp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurHp = 0;
                        }
                        // At zero HP a death action is queued; otherwise a damage number and a hit
                        // effect are shown.
                        if (MeVo.instance.CurHp == 0)
                        {
                            ActionVo death = new ActionVo();
                            death.ActionType = "death";
                            me.Controller.AttackController.AddAttackList(death);
                        }
                        else
                        {
                            //buff伤害
                            me.Controller.AiController.AddHudView(false, false, false, (int)_attackValue, (int)MeVo.instance.CurHp, Color.yellow);
                            Effect e = new Effect();
                            e.URL = "Effect/Skill/401141.assetbundle";
                            e.Offset = new Vector3(0, 0.55f, 0f);
                            e.Target = me.GoBase;
                            e.Zoom = 1f;
                            e.EulerAngles = Vector3.zero;
                            e.NeedCache = true;

                            EffectMgr.Instance.CreateSkillEffect(e);

                            me.StartShowModelBeAttackedEffect();
                        }

                        // The HP change is reported through BuffControl only on maps that need
                        // syncing.
                        if (AppMap.Instance.mapParser.NeedSyn)
                        {
                            Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, (uint)_attackValue);
                        }
                        
                    }
                    else if(_subType == 2)
                    {
                        if (MeVo.instance.CurMp >= _attackValue)
                        {
                            MeVo.instance.CurMp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurMp = 0;
                        }
                        // MP damage raises a data update event itself; the HP path relies on the
                        // HUD and sync calls instead.
                        MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
                    }
                    else if(_subType == 3)
                    {
                        // This only marks the zone; CheckAndReduceSpeed applies the speed change.
                        _isInJianSuArea = true;
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_LOCK)
            {
                float actTime = _effectControler.getActionTime();
                // Once the effect's action time has passed since display, the trap resets to a
                // hidden state. The next showing waits _interval instead of the first delay, and a
                // non-looping trap is removed.
                if (_effectControler != null && actTime > 0 && Time.time - _displayTime > actTime)
                {
                    if (_effectControler != null)
                    {
                        _effectControler.Reset(true);
                    }
                    _startTime = Time.time;
                    _delay = _interval; //隔一定的时间出来
                    _isDisplay = false;
                    //loop == false
                    if (!_loop)
                    {
                        Remove();
                    }
                    return;
                }
                

                // Hits start only after _attackDelay into the display and repeat at most once per
                // _attackInterval.
                if (Time.time - _displayTime > _attackDelay && Time.time - _attackTime > _attackInterval)
                {
                    float dis = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    //配置的单位是千分之一米
                    if (dis*1000f > _range)
                    {
                        return;
                    }

                    _attackTime = Time.time;
                    if (_subType == 1 || _subType == 2)
                    {
                        float attackValue = _attackValue;
                        if (_isPercent)
                        {
                            // With _isPercent set, the value is in parts per 10000 of max HP. For
                            // example, 500 with Hp 2000 gives 100.
                            attackValue = _attackValue * MeVo.instance.Hp / 10000;
                        }

                        // The (uint) cast below drops the fraction of a percentage-based value.
                        if ((float)MeVo.instance.CurHp >= attackValue)
                        {
                            MeVo.instance.CurHp -= (uint)attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurHp = 0;
                        }
                        if (MeVo.instance.CurHp == 0)
                        {
                            ActionVo death = new ActionVo();
                            death.ActionType = "death";
                            me.Controller.AttackController.AddAttackList(death);
                        }
                        else
                        {
                            //buff伤害
                            me.Controller.AiController.AddHudView(false, false, false, (int)attackValue, (int)MeVo.instance.CurHp, Color.yellow);
                            Effect e = new Effect();
                            e.URL = "Effect/Skill/401141.assetbundle";
                            e.Offset = new Vector3(0, 0.55f, 0f);
                            e.Target = me.GoBase;
                            e.Zoom = 1f;
                            e.EulerAngles = Vector3.zero;
                            e.NeedCache = true;

                            EffectMgr.Instance.CreateSkillEffect(e);

                            me.StartShowModelBeAttackedEffect();
                        }

                        if (AppMap.Instance.mapParser.NeedSyn)
                        {
                            Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, (uint)attackValue);
                        }
                        
                    }
                    else if (_subType == 3)
                    {
                        // Shows the gold amount above the player's collider height and adds it to
                        // the battle view and copy totals.
                        MeDisplay my = AppMap.Instance.me;
                        BaseControler myCtrl = my.Controller;
                        Vector3 pos = myCtrl.transform.position;
                        pos.y += myCtrl.GetMeByType<ActionDisplay>().BoxCollider.size.y;
                        com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrapController_100") + _attackValue, ColorConst.FIGHT_JINGBI, pos, 4, com.game.Public.Hud.HeadInfoItemType.TypePetTalentHp, 1.4f, 36);
                        Singleton<BattleView>.Instance.AddItemNum(900002, (uint)_attackValue);
                        Singleton<CopyMode>.Instance.NotifyGetGoldItem((uint)_attackValue, 0);
                    }
                    else if (_subType == 4)
                    {
                        // Converts the player's world position to UI-camera space through screen
                        // space, so item pickup visuals start at the player.
                        Vector3 pos = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(AppMap.Instance.me.Controller.transform.position);
                        pos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(pos);
                        Singleton<BattleMode>.Instance.GoodsPos = pos;
                        List<uint> goods = new List<uint>();
                        goods.Add((uint)_attackValue);
                        goods.Add(1);
                        Singleton<BattleMode>.Instance.GoodsList = goods;
                        Singleton<CopyMode>.Instance.NotifyGetGoldItem(0, (uint)_attackValue);
                    }
                    else if (_subType == 5)
                    {
                        // Looks up a buff by id and level and adds it to the player, with the
                        // trap's display as the source.
                        SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)_attackValue, (uint)_level);
                        Singleton<BuffMode>.Instance.AddBuff(buffVo, AppMap.Instance.me, true,_centerController.Me, 0);
                    }
                    
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_THING)
            {
                // Nothing happens until the count is zero; after that, one of the branches runs
                // once and the object is removed.
                if(_attackCount > 0) {
					return;
				}
                if (_subType == 1)
                {
                    SoundMgr.Instance.PlayUIAudio("3020", 0f, false);
                    if(_arg2 != 0) {
						// A drop is created only when arg2 is non-zero.
						Singleton<MapControl>.Instance.CreateDrop((uint)_arg2,base.gameObject.transform.position.x,base.gameObject.transform.position.z,false,0,0,1);
					}
                }
                else if (_subType == 2)
                {
					SoundMgr.Instance.PlayUIAudio("3022", 0f, false);
                    Effect e = new Effect();
                    e.URL = UrlUtils.GetSkillEffectUrl(_arg2.ToString());
                    e.AutoDestroy = true;
                    e.BasePosition = transform.position;

                    EffectMgr.Instance.CreateSkillEffect(e);

                    // Here arg2 is the effect id and arg3 the HP damage; the same unsigned-safe
                    // subtraction is used.
                    if (MeVo.instance.CurHp >= _arg3)
                    {
                        MeVo.instance.CurHp -= (uint)_arg3;
                    }
                    else
                    {
                        MeVo.instance.CurHp = 0;
                    }
                    if (MeVo.instance.CurHp == 0)
                    {
                        ActionVo death = new ActionVo();
                        death.ActionType = "death";
                        me.Controller.AttackController.AddAttackList(death);
                    }
                    else
                    {
                        //buff伤害
                        me.Controller.AiController.AddHudView(false, false, false, (int)_arg3, (int)MeVo.instance.CurHp, Color.yellow);
                        Effect e2 = new Effect();
                        e2.URL = "Effect/Skill/401141.assetbundle";
                        e2.Offset = new Vector3(0, 0.55f, 0f);
                        e2.Target = me.GoBase;
                        e2.Zoom = 1f;
                        e2.EulerAngles = Vector3.zero;
                        e2.NeedCache = true;

                        EffectMgr.Instance.CreateSkillEffect(e2);

                        me.StartShowModelBeAttackedEffect();
                    }

                    if (AppMap.Instance.mapParser.NeedSyn)
                    {
                        Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, (uint)_arg3);
                    }
                    
                }
				else if (_subType == 3) {
					// Reverses the block set in Start, using the same rangeType and range.
					setTileBlock(false, _arg2, _arg3);
				}
                Remove();
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_BUFF)
            {
                // Distance checks are limited to one every 0.5 seconds.
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    _lastCheckCollide = Time.time;
                    float dis = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    //配置的单位是千分之一米
                    if (dis*1000f <= _range)
                    {
                        Singleton<MapControl>.Instance.PickElemBuff(_centerController.Me.GetVo().Id);
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_COLLECTION || _type == TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT || _type == TrapVo.TrapVoIdType.TYPE_CANDY)
            {
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    // State or TempState 11 blocks collection, as does being in battle.
                    bool isPfy = (MeVo.instance.Controller.ACTControler.State == 11 ||
                                  MeVo.instance.Controller.ACTControler.TempState == 11);

                    _lastCheckCollide = Time.time;
                    float dis = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    //配置的单位是千分之一米
                    if (dis*1000f <= _range 
                        &&
                        !isPfy

                        && !((PlayerAttackController)AppMap.Instance.me.Controller.AttackController).IsInBattle()
                        )
                    {
                        // Enter or leave is sent on every check, so the collect mode gets repeated
                        // calls while the player stays on one side of the range.
                        Singleton<CollectMode>.Instance.CollectIn((uint)_centerController.Me.GetVo().Id);
                    }
                    else
                    {
                        Singleton<CollectMode>.Instance.CollectOut((uint)_centerController.Me.GetVo().Id);
                    }
                }
            }
        }

        // 移除地刺
        private void Remove()
        {
            // Set before any delay so Update stops while the death animation plays.
            isRemoved = true;

            Animation anim = gameObject.GetComponentInChildren<Animation>();
            // Only config type 3 traps with a "die" clip wait for the clip before clearing spawn
            // state and removing the display.
            if (trapVo.SysTrapVo.type == 3 && anim != null && anim["die"] != null)
            {
                // 激活地刺，移除并播放移除动画
                AnimationState state = anim["die"];
                anim.Play(state.name);
                // Clearing the spawn state and removing the display are delayed by the clip
                // length.
                vp_Timer.In(state.length, delegate()
                {
                    TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                    AppMap.Instance.remove(_centerController.Me);
                });
            }
            else
            {
                // 其他地刺直接移除
                TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                AppMap.Instance.remove(_centerController.Me);
            }
        }
    }
}
