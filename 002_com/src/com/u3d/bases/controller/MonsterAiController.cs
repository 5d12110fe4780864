/*
 * Drives one monster's behaviour each frame. Start reads the monster's table data and scales its
 * decision interval and move speed when the local player's fight point is below the map's
 * recommendation. It also builds the weighted skill table and the hurt-drop thresholds. Update
 * runs a fixed chain of early exits, then either a special movement mode (flee, or run-to-exit on
 * guard maps) or a skill choice through one of three AI modes; failing a skill, it moves through a
 * cruise, chase and return state machine anchored at the born point. All skill checks share one
 * reusable Damage object, and a skill may be delayed behind a warning effect, during which
 * _isWarning suspends Update.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.fight;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.Guide;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;


using com.game;
using com.game.start;
using com.game.sound;
using com.net;
using com.game.module.Task;

using System.Runtime.CompilerServices;
using Com.Game.Module.Buff;
using Com.Game.Module.GuardShengZong;

namespace com.u3d.bases.controller
{
    public class MonsterAiController : AiControllerBase
    {
        /// <summary>
        /// Compared against a squared distance in GetFleePoint, so a tile counts as safe when its
        /// centre lies at least 5 world units from the player.
        /// </summary>
        private const float FLEE_SAFE_DISTANCE = 25.0f;
        /// <summary>
        /// End point of the guard-map escape path, filled through the out parameter of
        /// GetCacheMovePath on the first RunToPointLogic call; while it is still Vector3.zero the
        /// arrival test is skipped.
        /// </summary>
        private Vector3 _targetPoint = Vector3.zero;

        /// <summary>
        /// Skill-selection mode, cast from MonsterVO.ai in Start. AI_NORMAL tries every ready skill
        /// in list order, AI_ORDER walks the learned skills by _aiIndex in turn, and AI_PROBABILITY
        /// draws _aiIndex from weighted skill_ids entries.
        /// </summary>
        public enum MonsterAi
        {
            AI_NORMAL = 0,     // technicalSkills
            AI_ORDER = 1,             // sequenceSkill
            AI_PROBABILITY = 2,  // randomSkill
        }

        private MonsterAi _ai;

        /// <summary>
        /// Index into LearnedSkillList for the next skill in order or probability mode. It is
        /// advanced after each successful use, and TryToUseSpecialSkill wraps it to 0 once it runs
        /// past the list.
        /// </summary>
        private int _aiIndex = 0;
        /// <summary>
        /// Cumulative weights, one per skill_ids entry: for weights 30, 50 and 20 it holds 30, 80
        /// and 100, and _totalProbability ends at 100.
        /// </summary>
        private int[] _probability;
        private int _totalProbability = 0;
        /// <summary>
        /// Set once a weighted draw has chosen _aiIndex, so the same choice is kept across frames
        /// until that skill is actually used and the flag is cleared.
        /// </summary>
        private bool _hasProbabilitied = false;

        /// <summary>
        /// Enters the angry state: it records the time and raises the speed by angry_speed on top
        /// of the base move speed. Update puts the base speed back once angry_last seconds have
        /// passed. The action argument is not read, and Update passes null on first sighting.
        /// </summary>
        public void GeneralAngleParam(ActionVo action)
        {
            isAngry = true;
            _lastAngryTime = Time.time;
            MeController.ChangeSpeed(_angrySpeed + _myMoveSpeed);
        }

        /// <summary>
        /// Reused by every skill check in this class. Each check overwrites skillVo, actionVo,
        /// transform and checkedTime before calling IsSkillCovered, so values from an earlier check
        /// do not carry into the next.
        /// </summary>
        private Damage damage = new Damage();

        private MonsterVo _meEnemyVo = null;
        private Transform _selfTransform;
        private bool _isStart = false;
        /// <summary>
        /// Shortest mon_spacing of the learned skills in world units, capped at 10 by Start. The
        /// chase logic scales it by localScale.x to get the distance at which the monster stops
        /// approaching.
        /// </summary>
        private float _attackRange;
        private bool _isLongAttackMonster;
        /// <summary>
        /// Minimum seconds between AI decisions in Update (attackAccuracy / 1000). Start lowers it
        /// when the player is weaker than the map recommends.
        /// </summary>
        private float _attackAccuracy;
        private float _lastAccuracyTime;
        private float _cruiseRange;
        private float _sightRange;
        private float _trackRange;
        /// <summary>
        /// Chance, from 0 to 1, that the monster steps to a new spot next to its target after using
        /// a skill (attackMovePro / 10000).
        /// </summary>
        private float _attackMovePro;
        /// <summary>
        /// Anchor for cruising, for the track-range checks and for the return-home move.
        /// </summary>
        private Vector3 _bornPoint;
        /// <summary>
        /// Chase state machine. Cruise wanders around the born point, ZHUIJI chases a sighted
        /// enemy, and FANHUI walks back to the born point and turns into cruise once the monster is
        /// idle.
        /// </summary>
        public enum MonsterStatus
        {
            STATUS_CRUISE = 0, // 巡逻
            STATUS_ZHUIJI = 1, //　追击
            STATUS_FANHUI = 2, // 返回原位
        }
        private MonsterStatus _currentStatus;

        private float _lastAttackRunTime;
        /// <summary>
        /// Minimum seconds between re-issued chase moves. The ZHUIJI branch and TryToUseSkill share
        /// this interval through _lastAttackRunTime.
        /// </summary>
        private float _AttackRunTimeInterval = 0.6f; // 奔跑瞄准时间间隔

        private float _lastAngryTime = 0;
        private int _angrySpeed = 0;
        private float _angryLast = 0;
        private bool isAngry = false;
        /// <summary>
        /// Speed after fight-capacity scaling. Angry speed is added on top of it, and the speed is
        /// restored to it afterwards.
        /// </summary>
        private int _myMoveSpeed;
        /// <summary>
        /// While true, a warning effect is playing ahead of a delayed skill and Update does
        /// nothing; the effect's callback clears it.
        /// </summary>
        public bool _isWarning = false;

        /// <summary>
        /// Set on the first RunToPointLogic call so the path is fetched and MonsterBorn is reported
        /// only once.
        /// </summary>
        private bool bRuning;
        /// <summary>
        /// Set on arrival so MonsterRunEnd and DoDeath run only once.
        /// </summary>
        private bool bFadingOut;
        /// <summary>
        /// Counts failed random chase destinations; every fifth failure falls back to an A* path.
        /// </summary>
        private int tryIndex;
        /// <summary>
        /// Enemy and monster positions (x and z only) recorded when the last chase move was issued;
        /// the ZHUIJI branch compares against them to see whether either has moved.
        /// </summary>
        private Vector3 _lastZhuiJiPoint = default(Vector3);
        private Vector3 _lastMePoint = default(Vector3);

        /// <summary>
        /// Runs before the first Update and sets every value the AI reads. The AI row used for all
        /// speed scaling comes from the map's monster_ai field, not from the monster.
        /// </summary>
        private void Start()
        {
            // Update holds the AI until _startAiTime seconds after _bornTime.
            _isWaitingAi = true;
            _bornTime = Time.time;
            _bornPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z);

            _meEnemyVo = MeController.Me.GetVo() as MonsterVo;
            // Monsters other than quality 3 wait a random 0 to 5 seconds after birth before the AI
            // starts, which spreads out a group spawned together. Quality 3 keeps _startAiTime at
            // 0 and starts at once.
            if (_meEnemyVo.MonsterVO.quality != 3)   //3为强力BOSS
            {
                _startAiTime = UnityEngine.Random.Range(0f, 5f);
            }
            BaseRoleVo = _meEnemyVo;
            _selfTransform = MeController.transform;
            SysMonsterAiVo AiVo = BaseDataMgr.instance.getMonsterAiVo((uint)AppMap.Instance.mapParser.MapVo.monster_ai);

            // Table values are scaled here: attackAccuracy and angry_last are divided by 1000, the
            // ranges by 100, and attackMovePro by 10000. For example, 1500 becomes a 1.5 second
            // decision interval and a range of 800 becomes 8 units.
            _attackAccuracy = _meEnemyVo.MonsterVO.attackAccuracy / 1000f;
            _cruiseRange = _meEnemyVo.MonsterVO.cruise_range / 100f;
            _sightRange = _meEnemyVo.MonsterVO.sight_range / 100f;
            _trackRange = _meEnemyVo.MonsterVO.track_range / 100f;
            _attackMovePro = _meEnemyVo.MonsterVO.attackMovePro / 10000f;

            _lastAccuracyTime = 0;

            _currentStatus = MonsterStatus.STATUS_CRUISE;
            _angrySpeed = _meEnemyVo.MonsterVO.angry_speed;
            _angryLast = _meEnemyVo.MonsterVO.angry_last / 1000f;

            int myFightingCapacity = (int)MeVo.instance.FightPoint;
            int mapRecommendFightingCapacity = AppMap.Instance.mapParser.MapVo.fight_capacity;
            int fightingCapacityEffect = AiVo.fight_capacity_influence;
            float moveSpeed = _meEnemyVo.MonsterVO.speed;
            int moveSpeedEffect = AiVo.move_speed_add;
            float attackSpeedEffect = AiVo.attack_speed_reduce;

            // Only a player weaker than the recommendation changes anything. delta is the
            // shortfall in percent divided by fight_capacity_influence, capped at 10. Example:
            // fight point 8000 against 10000 with influence 5 gives 20 / 5 = 4. With
            // attack_speed_reduce 10 the decision interval is then multiplied by 0.6, and with
            // move_speed_add 5 the speed by 1.2.
            int fightingCapacityDelta = myFightingCapacity - mapRecommendFightingCapacity;
            if (fightingCapacityDelta < 0)
            {
                float delta = ((float)(-fightingCapacityDelta) / (float)mapRecommendFightingCapacity) * 100.0f / fightingCapacityEffect;
                if (delta > 10.0f)
                {
                    delta = 10.0f;
                }
                _attackAccuracy *= 1 - delta * attackSpeedEffect / 100.0f;
                // A large reduction can push the factor below zero; the clamp keeps the interval
                // non-negative.
                if (_attackAccuracy < 0)
                {
                    _attackAccuracy = 0;
                }
                moveSpeed *= 1 + delta * moveSpeedEffect / 100.0f;
            }
            // The speed is truncated to int for ChangeSpeed and kept as the base speed that angry
            // mode returns to.
            MeController.ChangeSpeed((int)moveSpeed);
            _myMoveSpeed = (int)moveSpeed;

            _ai = (MonsterAi)_meEnemyVo.MonsterVO.ai;
            // Each skill_ids entry is split on commas, and its second field is the weight; running
            // sums go into _probability. The index drawn later is used directly as an index into
            // LearnedSkillList.
            if ((int)_ai == (int)MonsterAi.AI_PROBABILITY)
            {
                string[] strs = StringUtils.GetValueListFromString1(_meEnemyVo.MonsterVO.skill_ids);
                _probability = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    string[] strs2 = StringUtils.GetValueListFromString(strs[i], ',');
                    _totalProbability += int.Parse(strs2[1]);
                    _probability[i] = _totalProbability;
                }
            }

            // Picks the smallest mon_spacing (divided by 1000) among the learned skills, starting
            // from 10: spacings of 3000 and 1500 give 1.5.
            List<uint> skillList = MeController.SkillController.LearnedSkillList;
            _attackRange = 10f;
            _isLongAttackMonster = MeController.GetMeVoByType<MonsterVo>().MonsterVO.attack_long;
            foreach (uint skillId in skillList)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                SysSkillActionVo actionVo = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", skillVo.skill_group);
                float self_attackRange = ((float)skillVo.mon_spacing) * 0.001f;
                if (_attackRange > self_attackRange)
                {
                    _attackRange = self_attackRange;
                }
            }

            //被打掉落
            int[] drops = StringUtils.GetArrayStringToInt(_meEnemyVo.MonsterVO.goods_normal);
            // goods_normal holds triples of (HP share in ten-thousandths, item id, rate). Hurt
            // drops stay off on wild-boss maps or when fewer than three numbers are given, and a
            // trailing partial triple is ignored by the integer division. With Hp 20000 and a
            // share of 2500, an item roll happens for every 5000 HP lost.
            if (drops.Length >= 3 && !AppMap.Instance.mapParser.IsWildBoss)
            {
                _hurtDrop = true;
                dropNum = drops.Length / 3;
                lastHps = new int[dropNum];
                dropHps = new int[dropNum];
                dropIds = new int[dropNum];
                dropRates = new int[dropNum];
                for (int i = 0; i < dropNum; i++)
                {
                    lastHps[i] = (int)_meEnemyVo.Hp;
                    // The product is taken in long, so large HP times the share does not overflow
                    // int before the division by 10000.
                    dropHps[i] = (int)(((long)drops[i * 3] * lastHps[i]) / 10000);
                    dropIds[i] = drops[i * 3 + 1];
                    dropRates[i] = drops[i * 3 + 2];
                }
                // Counts per item id, read back by GetDropItems.
                dropItems = new Dictionary<int, uint>();
            }

             //行会战要执行初始化的buff
            if (AppMap.Instance.mapParser.NeedSyn && _meEnemyVo.InitBuffList != null && _meEnemyVo.InitBuffList.Count > 0)
            {
                //进行BUFF执行
                Singleton<BuffMode>.Instance.BuffListChange(MeController.GetMeByType<ActionDisplay>(), _meEnemyVo.InitBuffList);
            }
        }

        /// <summary>
        /// True until the random start delay has passed.
        /// </summary>
        bool _isWaitingAi = false;
        float _bornTime = 0f;
        float _startAiTime = 0.0f;

        /// <summary>
        /// Set on first sighting, so angry mode and the fight speech start only once per monster
        /// from the cruise branch.
        /// </summary>
        public bool _hasFindEnermy = false;

        #region hurtDrop
        private bool _hurtDrop = false;
        private int[] lastHps;
        private int[] dropHps;
        private int[] dropIds;
        private int[] dropRates;
        private int dropNum;
        private Dictionary<int, uint> dropItems; //掉落物品列表

        private bool CheckDropType()
        {
            return _hurtDrop;
        }

        /// <summary>
        /// Gathers item ids for every threshold crossed since the last check, across all drop
        /// entries, and spawns them in one batch. It does nothing when hurt drops are off.
        /// </summary>
        public void CheckHurtDrop()
        {
            if (!CheckDropType())
            {
                return;
            }
            List<int> drops = new List<int>();
            for (int i = 0; i < dropNum; i++)
            {
                CheckHurtDropOne(i, drops);
            }
            if (drops.Count > 0)
            {
                DropHurtItems(drops);
            }
        }
        /// <summary>
        /// Returns one key/value pair per distinct item id, with how many times that item has
        /// dropped so far; the list is empty when hurt drops are off.
        /// </summary>
        public List<PCustomDataType.PKeyValue> GetDropItems()
        {
            List<PCustomDataType.PKeyValue> itemsList = new List<PCustomDataType.PKeyValue>();

            if (!CheckDropType())
            {
                return itemsList;
            }
            foreach (int key in this.dropItems.Keys)
            {
                PCustomDataType.PKeyValue itemPair = new PCustomDataType.PKeyValue();
                itemPair.key = (uint)key;
                itemPair.val = this.dropItems[key];
                itemsList.Add(itemPair);
            }
            return itemsList;
        }

        /// <summary>
        /// Rolls once for each full dropHps of HP lost since lastHps, and moves lastHps down each
        /// time so each chunk is rolled only once. Example: lastHps 20000, CurHp 9000 and dropHps
        /// 5000 give two rolls and leave lastHps at 10000, with 1000 carried over. The dropHps &gt;
        /// 0 test stops the loop when the share rounded to 0.
        /// </summary>
        private void CheckHurtDropOne(int index, List<int> drops)
        {
            while (dropHps[index] > 0 && lastHps[index] - _meEnemyVo.CurHp >= dropHps[index])
            {
                lastHps[index] -= dropHps[index];
                int x = MathUtils.Random();
                if (x <= dropRates[index])
                {
                    drops.Add(dropIds[index]);
                }
            }
        }

        /// <summary>
        /// Counts each dropped id in dropItems, then spawns one drop per point returned around the
        /// monster. If fewer points come back than items, the extra items are counted but not
        /// spawned.
        /// </summary>
        private void DropHurtItems(List<int> drops)
        {
            MapControl map = Singleton<MapControl>.Instance;
            List<Vector3> points = map.GetDropHurtPoints(MeController.Me.GoBase.transform.position.x, MeController.Me.GoBase.transform.position.z, drops.Count);
            for (int i = 0; i < drops.Count; i++)
            {
                //添加物品到追踪列表
                if (dropItems.ContainsKey(drops[i]))
                {
                    dropItems[drops[i]]++;
                }
                else
                {
                    dropItems.Add(drops[i], 1);
                }
                if (i < points.Count)
                {
                    Singleton<MapControl>.Instance.CreateDrop((uint)drops[i], points[i].x, points[i].z, false,
                        MeController.Me.GoCloth.transform.position.x, MeController.Me.GoCloth.transform.position.z, 1);
                }
            }
        }
        #endregion hurtDrop

        /// <summary>
        /// Flee monsters run from the player. Nothing happens while the monster is already running,
        /// when there is no main camera, or while its movement is blocked.
        /// </summary>
        private void Flee()
        {
            if ((MeController.ACTControler.State == ActionVo.ACT_RUN)
                || Camera.main == null
                || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }

            // 如果在前方视线中看不到，则不逃跑
            Vector3 screenPos = Camera.main.WorldToViewportPoint(MeController.transform.position);
            if (screenPos.x < -0.2f || screenPos.x > 1.2f || screenPos.y < -0.2f || screenPos.y > 1.2f)
            {
                return;
            }

            // Vector3.zero means no walkable ring tile was found.
            Vector3 fleePoint = GetFleePoint();
            if (fleePoint != Vector3.zero)
            {
                MeController.MoveTo(fleePoint.x, fleePoint.z);
            }
        }

        /// <summary>
        /// Searches the square ring of tiles three tiles out from the monster's tile, which is the
        /// 24 border cells of a 7×7 block. It returns a random walkable tile whose centre is far
        /// enough from the player. If none is far enough, it returns the walkable tile farthest
        /// from the player, or Vector3.zero when no ring tile is walkable.
        /// </summary>
        private Vector3 GetFleePoint()
        {
            List<Vector3> safePoints = new List<Vector3>();
            Vector3 dangerPoint = Vector3.zero;
            float dangerDistance = 0;

            float meX = AppMap.Instance.me.GoBase.transform.position.x;
            float meZ = AppMap.Instance.me.GoBase.transform.position.z;

            float monsterX = MeController.Me.GoBase.transform.position.x;
            float monsterZ = MeController.Me.GoBase.transform.position.z;

            // Multiplying by 1.6070609, the reciprocal of the 0.62225395 tile size used below,
            // turns world x and z into tile indices.
            int monsterCenterTx = (int)(monsterX * 1.6070609f);
            int monsterCenterTy = (int)(monsterZ * 1.6070609f);

            const int count = 6;
            for (int i = -count/2; i <= count/2; ++i)
            {
                for (int j = -count/2; j <= count/2; ++j)
                {
                    // Skips interior cells so only the outer ring is considered.
                    if (Math.Abs(i) != count/2 && Math.Abs(j) != count/2)
                    {
                        continue;
                    }

                    // Unwalkable tiles are neither safe points nor fallback points.
                    if (!AppMap.Instance.mapParser.isCanMoveByTile(monsterCenterTx + i, monsterCenterTy + j))
                    {
                        continue;
                    }

                    //计算可移动的格子中心world坐标，格子尺寸0.62225395f，obstacle中是1格
                    float worldX = (monsterCenterTx + i + 0.5f) * 0.62225395f;
                    float worldZ = (monsterCenterTy + j + 0.5f) * 0.62225395f;
                    Vector3 pointWorld = new Vector3(worldX, 0, worldZ);
                    // Squared distance to the player, compared with FLEE_SAFE_DISTANCE as it
                    // stands.
                    float distance = (pointWorld - AppMap.Instance.me.GoBase.transform.position).sqrMagnitude;

                    if (distance >= FLEE_SAFE_DISTANCE)
                    {
                        safePoints.Add(pointWorld);
                    }
                    else if (distance > dangerDistance)
                    {
                        dangerDistance = distance;
                        dangerPoint = pointWorld;
                    }
                }
            }

            if (safePoints.Count > 0)
            {
                return safePoints[MathUtils.Random(safePoints.Count)];
            }
            else
            {
                return dangerPoint;
            }
        }

        /// <summary>
        /// Escape behaviour for run-type monsters, active only while guarding on a guard map. The
        /// first call asks GuardMode for a cached path and its end point and reports the birth.
        /// Later calls keep the run action going while the controller follows the path. Within 0.05
        /// units of the end point the monster reports MonsterRunEnd and is killed, once, guarded by
        /// bFadingOut.
        /// </summary>
        private void RunToPointLogic()
        {

            if (!Singleton<GuardMode>.Instance.IsGuardMap() || !Singleton<GuardMode>.Instance.bGuarding)
            { //仅在守护圣宗类型的地图中会有效果，不是守护圣宗的地图则不会进行逃跑
                return;
            }
            // Returning while the run action plays leaves path following alone, so arrival is only
            // tested from a non-running state.
            if (bFadingOut || MeController.ACTControler.State == ActionVo.ACT_RUN)
            {
                return;
            }
            if (_targetPoint != Vector3.zero && Vector3.Distance(MeController.transform.position, _targetPoint) < 0.05f)
            {
                bFadingOut = true;
                Singleton<GuardMode>.Instance.MonsterRunEnd(_meEnemyVo.MonsterVO.id, _meEnemyVo.MonsterVO.quality);
                MeController.DoDeath();



            }
            else
            {
                if (!bRuning)
                {//第一次进入
                    bRuning = true;
                    // The out parameter fills _targetPoint, which the arrival test above reads on
                    // later frames.
                    List<PCustomDataType.PPath> path = Singleton<GuardMode>.Instance.GetCacheMovePath(MeController.transform.position, out _targetPoint);
                    MeController.SetMovePath(path);
                    Singleton<GuardMode>.Instance.MonsterBorn(_meEnemyVo);
                }

                // When the controller's state is 0, the monster is free to move and it is not
                // floating, walking is flagged and the run action is forced so the monster keeps
                // following the set path.
                if (MeController != null && MeController.ACTControler.State == 0 && MeController.isCanMove() && !MeController.MoveController.IsFloating)
                {
                    if (!MeController.IsWalking)
                    {
                        MeController.IsWalking = true;
                    }
                    if (MeController.ACTControler.State != ActionVo.ACT_RUN)
                    {
                        MeController.ACTControler.SetImmediately("run");
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame AI, in which the order of the early exits matters. Guide screens, totems and
        /// dead monsters stop everything. Speech still runs on synced maps, which then stop. Flee
        /// and run monsters take their own branch before the global AI switch and the start delay
        /// are checked. After that the monster acts only when idle or running, and at most once per
        /// _attackAccuracy seconds.
        /// </summary>
        private void Update()
        {
            if (MeController.ACTControler == null || Singleton<GuideModel>.Instance.IsShowGuide)
            {
                return;
            }

            if (_meEnemyVo.MonsterVO.type == (int)MonsterType.MON_TYPE_TOTEM)
            {
                return;
            }
            if (_meEnemyVo.CurHp <= 0)
            {
                return;
            }
            MonsterDisplay me = MeController.Me as MonsterDisplay;
            // Speech runs before the synced-map exit, so monsters on synced maps still talk.
            me.SpeakWord();
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                return;
            }

            _isStart = true;

            if (_meEnemyVo.MonsterVO.type == (int)MonsterType.MON_TYPE_FLEE)
            {
                Flee();
                return;
            }

            //怪物逃跑
            if (_meEnemyVo.MonsterVO.type == (int)MonsterType.MON_TYPE_RUN)
            {
                RunToPointLogic();
                return;
            }

            // On guard maps the monster with this id never runs the AI.
            if (Singleton<GuardMode>.Instance.bGuardMap && _meEnemyVo.MonsterVO.id == 710091)
            {
                return;
            }

            if (!MonsterMgr.CanSetAi)
            {
                return;
            }

            // _startAiTime is 0 for quality 3 monsters, so they pass on the first check.
            if (_isWaitingAi)
            {
                if (Time.time - _bornTime < _startAiTime)
                {
                    return;
                }
                _isWaitingAi = false;
            }

            if (CopyClearManager.Instance.HasOvered)
            {
                return;
            }

            if (_isWarning)
            {
                return;
            }

            // Monsters with IsAi off, vertigo, the no-skill flag or stiffness skip the frame.
            if (!IsAi
                || _meEnemyVo.IsVertigo
                || _meEnemyVo.isNoUseSkill()
                || _meEnemyVo.Controller.bStiff)
            {
                return;
            }

            int state = MeController.ACTControler.State;
            if (state != ActionVo.ACT_IDLE && state != ActionVo.ACT_RUN)
            {
                return;
            }


            // The angry speed boost ends after _angryLast seconds, when the base speed is
            // restored.
            if (isAngry)
            {
                if (Time.time - _lastAngryTime >= _angryLast)
                {
                    MeController.ChangeSpeed(_myMoveSpeed);
                }
            }

            // Throttle: the decisions below run at most once per _attackAccuracy seconds. The
            // timestamp is taken before the enemy search, so a frame that finds no enemy also
            // waits a full interval.
            if (Time.time - _lastAccuracyTime < _attackAccuracy)
            {
                return;
            }

            _lastAccuracyTime = Time.time;
            ActionDisplay nearestEnemy = FindNearestEnemyInMapRange();
            if (nearestEnemy == null)
            {
                return;
            }

            Vector3 nearestEnemyPos = nearestEnemy.GoBase.transform.position;

            Vector3 mePos = this.transform.position;

            // After a skill (HasUseSkill and HasUseSkillTime come from the base class), the first
            // idle frame clears the timer and rolls against _attackMovePro. A roll above it ends
            // the post-skill phase. Otherwise the monster steps to a nearby point at its current
            // distance from the enemy and stays in the phase until the move completes, when the
            // callback clears HasUseSkill. Either way the frame ends here, so no skill is chosen
            // straight after a skill.
            if (HasUseSkill && state == ActionVo.ACT_IDLE && HasUseSkillTime != 0)
            {
                HasUseSkillTime = 0f;
                float r = UnityEngine.Random.Range(0f, 1f);
                if (r > _attackMovePro)
                {
                    HasUseSkill = false;
                }
                else
                {
                    if (isEnermyInMySight(nearestEnemy))
                    {
                        Vector3 dest = GetCanGoNearDest(mePos, nearestEnemyPos);
                        if (dest != Vector3.zero)
                        {
                            MeController.MoveTo(dest.x, dest.z, delegate(BaseControler controler)
                            {
                                HasUseSkill = false;
                            }, false);

                            // An invisible assassin that moves in on its target becomes visible.
                            if (me.isTransparent && _meEnemyVo.MonsterVO.type == (int)MonsterType.MON_TYPE_ASSASSIN)
                                me.isTransparent = false;
                        }
                        else
                        {
                            HasUseSkill = false;
                            return;
                        }
                    }
                    else
                    {
                        HasUseSkill = false;
                    }
                }
                return;
            }
            else if (HasUseSkill && state == ActionVo.ACT_RUN)
            {
                return;
            }

            // A post-skill flag with no pending timer is cleared here.
            if (HasUseSkillTime == 0f)
                HasUseSkill = false;

            // A charmed monster takes its target from GetCharmTarget and tries only its MinCDIndex
            // skill through TryToUseNormalSkill; a null target ends the frame.
            bool charmed = _meEnemyVo.IsCharm();
            if (charmed)
            {
                nearestEnemy = GetCharmTarget();
            }
            if (nearestEnemy == null)
            {
                return;
            }

            // An invisible assassin skips skill use and goes straight to movement, where moving in
            // on a target makes it visible.
            if (!me.isTransparent || _meEnemyVo.MonsterVO.type != (int)MonsterType.MON_TYPE_ASSASSIN)
            {
                // A sleeping monster uses no skill; it only stops walking when some learned skill
                // already covers the target.
                if (!_meEnemyVo.isSleep())
                {
                    if (charmed)
                    {
                        if (TryToUseNormalSkill(nearestEnemy))
                        {
                            return;
                        }
                    }
                    else if ((int)_ai == (int)MonsterAi.AI_NORMAL)
                    {
                        // TryToUseSkill returns 2 after a skill or an approach move, 1 when a
                        // skill would cover the target but none is ready, and 0 or 3 otherwise;
                        // only 0 and 3 fall through to the movement states.
                        int re = TryToUseSkill(nearestEnemy);
                        if (re == 2)
                        {
                            return;
                        }
                        else if (re == 1)
                        {
                            return;
                        }
                    }
                    else if (_ai == MonsterAi.AI_ORDER)
                    {
                        if (TryToUseSpecialSkill(ref nearestEnemy))
                        {
                            return;
                        }
                    }
                    else if (_ai == MonsterAi.AI_PROBABILITY)
                    {
                        // A new weighted draw is made only after the previous pick was used.
                        // Random.Range on ints excludes the upper bound, so value lies in 0 to
                        // total-1; with cumulative weights 30, 80 and 100, a value of 45 picks
                        // index 1. The fallback to 0 covers the case where no entry matched, for
                        // instance an empty _probability with a total of 0.
                        if (!_hasProbabilitied)
                        {
                            _hasProbabilitied = true;
                            int value = UnityEngine.Random.Range(0, _totalProbability);
                            bool selected = false;
                            for (int i = 0; i < _probability.Length; i++)
                            {       
                                if (value < _probability[i])
                                {
                                    _aiIndex = i;
                                    selected = true;
                                    break;
                                }
                            }
                            if (!selected)
                            {
                                UnityEngine.Debug.LogError("Monster AI_PROBABILITY not select one!!!");
                                _aiIndex = 0;
                            }
                        }
                        if (TryToUseSpecialSkill(ref nearestEnemy))
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (checkSkillCover(nearestEnemy))
                    {
                        return;
                    }
                }
            }

            if (nearestEnemy == null)
            {
                return;
            }

            // Movement needs a non-zero speed, no movement lock, and an idle or running action; a
            // skill request above may have changed the action.
            if ((MeController.MoveSpeed == 0) || MeController.GetMeVoByType<BaseRoleVo>().IsNoMove())
            {
                return;
            }

            if (MeController.ACTControler.State != ActionVo.ACT_IDLE && MeController.ACTControler.State != ActionVo.ACT_RUN)
            {
                return;
            }

            // ==========================================================================
            // 瞄准移动逻辑
            if (_currentStatus == MonsterStatus.STATUS_CRUISE)
            {
                // Cruise: a sighted enemy starts a chase toward a reachable point at attack range
                // from it, and on first sight also triggers angry mode and fight speech. Without a
                // sighted enemy, an idle monster wanders to a random reachable point near the born
                // point. Both paths reset the decision timer.
                if (isEnermyInMySight(nearestEnemy))
                {
                    Vector3 dest = GetCanGoDest(mePos, nearestEnemyPos);
                    if (dest != Vector3.zero)
                    {
                        MeController.MoveTo(dest.x, dest.z);
                        if (!_hasFindEnermy)
                        {
                            _hasFindEnermy = true;
                            GeneralAngleParam(null);
                        }
                        _lastZhuiJiPoint.x = nearestEnemyPos.x;
                        _lastZhuiJiPoint.z = nearestEnemyPos.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                        _lastAccuracyTime = Time.time;
                        me.SpeakFightWords();

                        if (me.isTransparent && _meEnemyVo.MonsterVO.type == (int)MonsterType.MON_TYPE_ASSASSIN)
                            me.isTransparent = false;
                    }
                }
                else
                {
                    if (MeController.ACTControler.State == ActionVo.ACT_IDLE)
                    {
                        Vector3 dest = GetPointInCruise();
                        if (dest != Vector3.zero)
                        {
                            MeController.MoveTo(dest.x, dest.z);
                        }
                    }
                    _lastAccuracyTime = Time.time;
                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_ZHUIJI)
            {
                // Chase: a new move is issued only when the enemy or the monster has moved since
                // the last order, no sooner than every 0.6 seconds, and not while the monster is
                // already within its scaled attack range.
                if (_lastZhuiJiPoint.x != nearestEnemyPos.x
                    || _lastZhuiJiPoint.z != nearestEnemyPos.z
                    || _lastMePoint.x != transform.position.x
                    || _lastMePoint.z != transform.position.z)
                {
                    float deltaTime = Time.time - _lastAttackRunTime;
                    if ((Time.time - _lastAttackRunTime) <= _AttackRunTimeInterval )
                    {
                        return;
                    }

                    // A 3D distance, compared with the attack range scaled by the monster's x
                    // scale.
                    float curDist = (transform.position - nearestEnemyPos).magnitude;
                    if (curDist < _attackRange * transform.localScale.x)
                    {
                        return;
                    }
                    if (isEnermyInMySight(nearestEnemy))
                    {
                        Vector3 dest = GetCanGoDest(mePos, nearestEnemyPos);
                        if (dest != Vector3.zero)
                        {
                            MeController.MoveTo(dest.x, dest.z);
                            _lastZhuiJiPoint.x = nearestEnemyPos.x;
                            _lastZhuiJiPoint.z = nearestEnemyPos.z;
                            _lastMePoint.x = transform.position.x;
                            _lastMePoint.z = transform.position.z;
                            _lastAttackRunTime = Time.time;
                        }
                        else
                        {
                            // When no random point at attack range is reachable, every fifth try
                            // asks A* for a path in tile coordinates (world × 1.6070609). Each
                            // step is converted to its tile centre in world units × 100, stored as
                            // ushort, for SetMovePath. If no path comes back, the run timer is
                            // reset so the next attempt waits 0.6 seconds.
                            tryIndex++;
                            if (tryIndex % 5 == 0)
                            {
                                tryIndex = 0;
                                Vector2 from = new Vector2(mePos.x * 1.6070609f,
                                    mePos.z * 1.6070609f);
                                Vector2 to = new Vector2(nearestEnemyPos.x * 1.6070609f,
                                    nearestEnemyPos.z * 1.6070609f);
                                List<Vector2> listResult = AutoRoad.intance.GetAstar().FindPath(from, to, 2, true);
                                if (listResult != null && listResult.Count > 0)
                                {
                                    List<PCustomDataType.PPath> listPPath = new List<PCustomDataType.PPath>();
                                    for (int i = 0; i < listResult.Count; i++)
                                    {
                                        PCustomDataType.PPath p = new PCustomDataType.PPath();
                                        p.x = (ushort)((listResult[i].x + 0.5f) * 100 * 0.62225395f);
                                        p.y = (ushort)((listResult[i].y + 0.5f) * 100 * 0.62225395f);
                                        listPPath.Add(p);
                                    }
                                    MeController.SetMovePath(listPPath);
                                }
                                else
                                {
                                    _lastAttackRunTime = Time.time;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The enemy is out of sight or out of track range, so the monster heads
                        // home and switches to return.
                        MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                        _currentStatus = MonsterStatus.STATUS_FANHUI;
                    }
                }
                else
                {
                    // Nothing has moved; once the monster stands idle and the enemy is no longer
                    // in sight, it also heads home.
                    if (!isEnermyInMySight(nearestEnemy) && MeController.ACTControler.State == ActionVo.ACT_IDLE)
                    {
                        MeController.MoveTo(_bornPoint.x, _bornPoint.z);
                        _currentStatus = MonsterStatus.STATUS_FANHUI;
                    }
                }
            }
            else if (_currentStatus == MonsterStatus.STATUS_FANHUI)
            {
                // Return: a newly sighted enemy resumes the chase; otherwise reaching idle
                // switches the monster back to cruising around the born point.
                if (isEnermyInMySight(nearestEnemy))
                {
                    Vector3 dest = GetCanGoDest(mePos, nearestEnemyPos);
                    if (dest != Vector3.zero)
                    {
                        MeController.MoveTo(dest.x, dest.z);
                        _lastZhuiJiPoint.x = nearestEnemyPos.x;
                        _lastZhuiJiPoint.z = nearestEnemyPos.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                }
                else
                {
                    if (MeController.ACTControler.State == ActionVo.ACT_IDLE)
                    {
                        _currentStatus = MonsterStatus.STATUS_CRUISE;
                    }
                }
            }
            // ==========================================================================
        }

        /// <summary>
        /// Both tests use x/z distance only: the enemy must be within track range of the born point
        /// and within sight range of the monster. Example: with track 10 and sight 6, an enemy 4
        /// units from home but 7 from the monster is not in sight.
        /// </summary>
        private bool isEnermyInMySight(ActionDisplay enemy)
        {
            Vector3 myPos = MeController.transform.position;
            Vector3 enermyPos = enemy.GoBase.transform.position;

            if (Mathf.Sqrt((enermyPos.x - _bornPoint.x) * (enermyPos.x - _bornPoint.x)
                   + (enermyPos.z - _bornPoint.z) * (enermyPos.z - _bornPoint.z)) > _trackRange)
            {
                return false;
            }
            if (Mathf.Sqrt((enermyPos.x - myPos.x) * (enermyPos.x - myPos.x)
                  + (enermyPos.z - myPos.z) * (enermyPos.z - myPos.z)) > _sightRange)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries up to five random offsets in the square of side twice the cruise range, keeping
        /// only those inside the circle and reachable from the current position. It returns a point
        /// on the ground plane (y 0), or Vector3.zero after five misses.
        /// </summary>
        private Vector3 GetPointInCruise()
        {
            int tryTimes = 5;
            while (tryTimes > 0)
            {
                tryTimes--;
                float x = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                float y = UnityEngine.Random.Range(-_cruiseRange, _cruiseRange);
                if (Math.Sqrt(x * x + y * y) < _cruiseRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, 
                        x + _bornPoint.x, y + _bornPoint.z))
                    {
                        return new Vector3(x + _bornPoint.x, 0, y + _bornPoint.z);
                    }
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Finds a point around dest at the monster's current distance, turned by up to 45 degrees
        /// toward or away from the monster's right vector. That vector is taken with a temporary
        /// LookAt and the rotation is then restored, so the monster's facing is unchanged. Each of
        /// up to 20 candidates must lie within track range of the born point and be reachable;
        /// Vector3.zero means none was.
        /// </summary>
        private Vector3 GetCanGoNearDest(Vector3 source, Vector3 dest)
        {
            Vector3 temp = source - dest;
            Quaternion tempQua = transform.localRotation;
            transform.LookAt(dest);
            Vector3 temp2 = transform.right;
            transform.localRotation = tempQua;
            temp2 = temp2.normalized * temp.magnitude;
            int tryTimes = 20;
            while (tryTimes > 0)
            {
                tryTimes--;
                float angle = UnityEngine.Random.Range(-45f, 45f) * Mathf.PI / 180;
                Vector3 p = Vector3.RotateTowards(temp, temp2, angle, dest.magnitude);
                p = dest + p;
                if (Math.Sqrt((p.x - _bornPoint.x) * (p.x - _bornPoint.x)
                  + (p.z - _bornPoint.z) * (p.z - _bornPoint.z)) < _trackRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, p.x, p.z))
                    {
                        return p;
                    }
                }
            }
            return Vector3.zero;
        }
        /// <summary>
        /// Picks a random direction on the x/z plane and a point 95 to 100% of the scaled attack
        /// range from the target in that direction. There are up to 20 tries, and each must be
        /// within track range of the born point and reachable on a straight path. Example: attack
        /// range 1.5 and scale 2 put the point 2.85 to 3 units from the target. Callers treat
        /// Vector3.zero as failure.
        /// </summary>
        private Vector3 GetCanGoDest(Vector3 source, Vector3 dest)
        {
            Vector3 tempDest = dest;

            int tryTimes = 20;
            while (tryTimes > 0)
            {
                tryTimes--;
                Vector3 delta = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                delta = delta.normalized;
                while (delta.magnitude > 1f)
                {
                    delta *= 0.99f;
                }

                float attackRangeTemp = _attackRange * transform.localScale.x * UnityEngine.Random.Range(0.95f, 1f);
                dest = tempDest + (delta.normalized * attackRangeTemp);

                if (Math.Sqrt((dest.x - _bornPoint.x) * (dest.x - _bornPoint.x)
                  + (dest.z - _bornPoint.z) * (dest.z - _bornPoint.z)) < _trackRange)
                {
                    if (AutoRoad.intance.GetAstar().checkCanGo(transform.position.x, transform.position.z, dest.x, dest.z))
                    {
                        return dest;
                    }
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Prefers the first entry of the hatred list. A hero is used only if it is the local
        /// player, a pet is looked up among the local player's pets, and anything else by id and
        /// type. A missing, controller-less or dead entry is removed, one per call, and the nearest
        /// enemy within 1000 is used instead. Monsters with hatred enabled and an empty list then
        /// add that enemy to the list.
        /// </summary>
        private ActionDisplay FindNearestEnemyInMapRange(SysSkillBaseVo skillVo = null)
        {
            if (_meEnemyVo.HatredValues.Count > 0)
            {
                Hatred nearest = _meEnemyVo.HatredValues[0];
                BaseDisplay dis = null;
                if (nearest.type == EntityType.TYPE_HERO)
                {
                    if (nearest.id == MeVo.instance.Id)
                        dis = AppMap.Instance.me;
                }
                else if (nearest.type == EntityType.TYPE_PET)
                {
                    dis = AppMap.Instance.me.GetPetDisplay((uint)nearest.id);
                }

                if (dis == null) dis = AppMap.Instance.GetDisplay(nearest.id.ToString(), nearest.type);
                if (dis == null || dis.Controller == null||dis.GetMeVoByType<BaseRoleVo>().CurHp <= 0)
                {
                    _meEnemyVo.HatredValues.RemoveAt(0);
                }
                else
                {
                    return dis as ActionDisplay;
                }
            }

            ActionDisplay nearestEnemy = MeController.SkillController.FindNearestEnemy(1000f, skillVo);

            if (_meEnemyVo.isHaveHatred && _meEnemyVo.HatredValues.Count == 0)
            {
                _meEnemyVo.AddHatred(nearestEnemy);
            }
            return nearestEnemy;
        }

        /// <summary>
        /// Used while asleep: stops walking when any non-zero learned skill would cover the enemy,
        /// without casting anything.
        /// </summary>
        private bool checkSkillCover(ActionDisplay nearestEnemy)
        {
            SkillController controller = MeController.SkillController;
            Vector3 mePos = MeController.transform.position;
            Vector3 dest = nearestEnemy.Controller.transform.position;
            for (int i = 0; i < controller.LearnedSkillList.Count; i++)
            {
                if (controller.LearnedSkillList[i] == 0)
                {
                    continue;
                }
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;

                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                {
                    MeController.StopWalk(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skill use for order and probability modes. The skill at _aiIndex is tried first if it is
        /// ready; otherwise the ready skill at MinCDIndex is tried, without advancing _aiIndex.
        /// Buff skills re-pick the target with that skill's data, which is why the target is passed
        /// by ref. When the skill covers the target, the monster stops, faces it, and requests the
        /// skill either now or after a warning effect.
        /// </summary>
        private bool TryToUseSpecialSkill(ref ActionDisplay nearestEnemy)
        {
            SkillController controller = MeController.SkillController;
            // Wraps the order back to the first skill once the index passes the end of the list,
            // including after the increment made on a successful use.
            if (_aiIndex >= controller.LearnedSkillList.Count)
            {
                _aiIndex = 0;
            }
            if (controller.IsSkillCdReady(_aiIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[_aiIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                {
                    MeController.StopWalk(true);
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);

                    // With warning data, the skill is requested from the effect's callback after
                    // warnTime, and _isWarning stops Update in the meantime. The index is copied
                    // because _aiIndex is advanced before the callback runs. The callback reads
                    // enabled inside try, and skips the request if that read fails, the component
                    // is disabled or the monster is dead.
                    if (controller.WarnSkillData != null && controller.WarnSkillData.Count > _aiIndex && controller.WarnSkillData[_aiIndex] != null)
                    {
                        SkillWarnData warnData = controller.WarnSkillData[_aiIndex];
                        _isWarning = true;
                        int cacheIndex = _aiIndex;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true,
                            delegate()
                            {
                                bool flag = false;
                                try
                                {
                                    flag = enabled;
                                }
                                catch
                                {
                                }
                                if (flag && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                                {
                                    controller.RequestUseSkill(cacheIndex);
                                }
                                _isWarning = false;
                            }, true, warnData.warnTime, 0,
                            delegate(GameObject gameObject)
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                gameObject.transform.localScale = new Vector3(warnData.scaleX, 1, warnData.scaleZ);
                            }, false);
                    }
                    else
                    {
                        controller.RequestUseSkill(_aiIndex);
                    }
                    // Clearing the flag lets probability mode draw a new skill next time, and the
                    // index moves on for order mode.
                    _hasProbabilitied = false;
                    _aiIndex++;
                    return true;
                }
            }
            else if (controller.IsSkillCdReady(controller.MinCDIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[controller.MinCDIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                if (SkillController.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                {
                    MeController.StopWalk(true);
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);
                    if (controller.WarnSkillData != null && controller.WarnSkillData.Count > controller.MinCDIndex && controller.WarnSkillData[controller.MinCDIndex] != null)
                    {
                        SkillWarnData warnData = controller.WarnSkillData[controller.MinCDIndex];
                        int cacheIndex = controller.MinCDIndex;
                        _isWarning = true;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true,
                            delegate()
                            {
                                bool flag = false;
                                try
                                {
                                    flag = enabled;
                                }
                                catch
                                {
                                }
                                if (flag && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                                {
                                    controller.RequestUseSkill(cacheIndex);
                                }
                                _isWarning = false;
                            }, true, warnData.warnTime, 0,
                            delegate(GameObject gameObject)
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                gameObject.transform.localScale = new Vector3(warnData.scaleX, 1, warnData.scaleZ);
                            }, false);
                    }
                    else
                    {
                        controller.RequestUseSkill(controller.MinCDIndex);
                    }                  
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Casts a given skill id with no range or cooldown checks in this class, and always stops
        /// walking first. A warn_eff array of at least four values gives the effect id, the x and z
        /// scale in hundredths, and the warn time in thousandths, so 150 means a scale of 1.5 and
        /// 800 means 0.8 s. With isReal false, only the warning plays and its callback just clears
        /// _isWarning; without warning data, nothing is cast.
        /// </summary>
        public void TryToUseSpecialSkill(uint skillId, bool isReal = true)
        {
            damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
            damage.transform = MeController.transform;
            damage.checkedTime = 0;

            SkillWarnData warnData = null;
            int[] warnEffArr = damage.actionVo.warn_eff;
            if (warnEffArr.Length > 3)
            {
                warnData = new SkillWarnData();
                warnData.effectId = warnEffArr[0].ToString();
                warnData.scaleX = warnEffArr[1] / 100f;
                warnData.scaleZ = warnEffArr[2] / 100f;
                warnData.warnTime = warnEffArr[3] / 1000f;
            }

            SkillController controller = MeController.SkillController;
            MeController.StopWalk(true);

            if (warnData != null)
            {
                _isWarning = true;
                Effect.EffectCallback realCallFun = delegate()
                {
                    bool flag = false;
                    try
                    {
                        flag = enabled;
                    }
                    catch
                    {
                    }
                    if (flag && _meEnemyVo != null && _meEnemyVo.CurHp > 0)
                    {
                        controller.UseSkillById(skillId, -1);
                    }
                    _isWarning = false;
                };

                Effect.EffectCallback fakeCallFun = delegate()
                {
                    _isWarning = false;
                };

                Effect.EffectCallback curCallFun = isReal ? realCallFun : fakeCallFun;
                EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true, curCallFun, true, warnData.warnTime, 0,
                    delegate(GameObject gameObject)
                    {
                        gameObject.transform.rotation = MeController.transform.rotation;
                        gameObject.transform.localScale = new Vector3(warnData.scaleX, 1, warnData.scaleZ);
                    }, false);
            }
            else
            {
                if (isReal)
                    controller.UseSkillById(skillId, -1);
            }
        }

        /// <summary>
        /// Charmed attack that considers only the skill at MinCDIndex. It returns false when that
        /// skill is not ready or does not cover the target, which leaves movement to the state
        /// machine. The delayed request is skipped if the monster has since gained the no-skill
        /// flag.
        /// </summary>
        private bool TryToUseNormalSkill(ActionDisplay nearestEnemy)
        {
            Vector3 dest = nearestEnemy.Controller.transform.position;
            SkillController controller = MeController.SkillController;
            if (controller.IsSkillCdReady(controller.MinCDIndex))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[controller.MinCDIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                {
                    MeController.StopWalk(true);
                    DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);

                    if (controller.WarnSkillData != null && controller.WarnSkillData.Count > controller.MinCDIndex && controller.WarnSkillData[controller.MinCDIndex] != null)
                    {
                        SkillWarnData warnData = controller.WarnSkillData[controller.MinCDIndex];
                        int cacheIndex = controller.MinCDIndex;
                        _isWarning = true;
                        EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true,
                            delegate()
                            {
                                if (!_meEnemyVo.isNoUseSkill())
                                {
                                    controller.RequestUseSkill(cacheIndex);
                                }
                                _isWarning = false;
                            }, true, warnData.warnTime, 0,
                            delegate(GameObject gameObject)
                            {
                                gameObject.transform.rotation = MeController.transform.rotation;
                                gameObject.transform.localScale = new Vector3(warnData.scaleX, 1, warnData.scaleZ);
                            }, false);
                    }
                    else
                    {
                        controller.RequestUseSkill(controller.MinCDIndex);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AI_NORMAL skill use. The first ready, non-zero skill in list order that covers the
        /// target is used (returns 2). Otherwise the ready skill with the largest mon_spacing sets
        /// the approach range. GetCanGoDest runs with _attackRange swapped to that value and then
        /// restored, and the monster chases there (2). It returns 3 when no point is reachable, and
        /// 2 without moving inside the 0.6 s interval or at zero speed. With no ready skill, 1
        /// means some skill would cover the target and walking stops, and 0 means none would.
        /// </summary>
        private int TryToUseSkill(ActionDisplay nearestEnemy)
        {
            SkillController controller = MeController.SkillController;
            Vector3 mePos = MeController.transform.position;
            Vector3 dest = nearestEnemy.Controller.transform.position;
            SysSkillBaseVo minSkillVo = null;
            SysSkillActionVo minActionVo = null;
            float attackRange = 0f;

            for (int i = 0; i < controller.LearnedSkillList.Count; i++)
            {
                if (controller.LearnedSkillList[i] == 0)
                {
                    continue;
                }
                if (controller.IsSkillCdReady(i))
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[i]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;
                    
                    if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                    {
                        MeController.StopWalk(true);
                        DamageCheck.Instance.LookAt(MeController.transform, nearestEnemy);

                        if (controller.WarnSkillData != null && controller.WarnSkillData.Count > i && controller.WarnSkillData[i] != null)
                        {
                            SkillWarnData warnData = controller.WarnSkillData[i];
                            _isWarning = true;
                            int cacheIndex = i;
                            EffectMgr.Instance.CreateMainEffect(warnData.effectId, MeController.transform.position, true,
                                delegate()
                                {
                                    if (!_meEnemyVo.isNoUseSkill())
                                    {
                                        controller.RequestUseSkill(cacheIndex);
                                    }
                                    _isWarning = false;
                                }, true, warnData.warnTime, 0,
                                delegate(GameObject gameObject)
                                {
                                    gameObject.transform.rotation = MeController.transform.rotation;
                                    gameObject.transform.localScale = new Vector3(warnData.scaleX, 1, warnData.scaleZ);
                                }, false);
                        }
                        else
                        {
                            controller.RequestUseSkill(i);
                        }

                        return 2;
                    }
                    else
                    {
                        // Keeps the largest spacing among ready skills that do not cover the
                        // target: of skills at 1.0 and 2.5 units, the 2.5 one wins.
                        float range = ((float)damage.skillVo.mon_spacing) * 0.001f;
                        if (attackRange < range)
                        {
                            attackRange = range;
                            minSkillVo = damage.skillVo;
                            minActionVo = damage.actionVo;
                        }
                    }
                }
            }
            if (minSkillVo != null)
            {
                if ((Time.time - _lastAttackRunTime > _AttackRunTimeInterval) && MeController.MoveSpeed != 0)
                {
                    float temp = _attackRange;
                    _attackRange = attackRange;
                    Vector3 gotoPos = GetCanGoDest(transform.position, nearestEnemy.GoBase.transform.position);
                    _attackRange = temp;
                    if (gotoPos != Vector3.zero)
                    {
                        _lastAttackRunTime = Time.time;
                        MeController.MoveTo(gotoPos.x, gotoPos.z);
                        _lastZhuiJiPoint.x = nearestEnemy.GoBase.transform.position.x;
                        _lastZhuiJiPoint.z = nearestEnemy.GoBase.transform.position.z;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.z = transform.position.z;
                        _currentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                    else
                    {
                        return 3;
                    }
                }
                return 2;
            }

            // Reached only when no skill is ready: a covering skill just stops walking so the
            // monster waits in place for a cooldown.
            for (int i = 0; i < controller.LearnedSkillList.Count; i++)
            {
                if (controller.LearnedSkillList[i] == 0)
                {
                    continue;
                }
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(controller.LearnedSkillList[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, nearestEnemy))
                {
                    MeController.StopWalk(true);
                    return 1;
                }
            }
            return 0;
        }
    }
}
