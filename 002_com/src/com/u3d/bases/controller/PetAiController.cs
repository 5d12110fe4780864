/*
 * Drives a companion pet each frame. It follows its owner, jumps back beside the owner when 8 or
 * more units away, picks a target and casts learned skills on it, and reports its moves to the
 * server on synced maps. Start sets the speed and the sync flags. Update then runs a fixed chain
 * of target choices, and when no cast happens it falls back to approaching the target (GoToDest,
 * GoLine) or following the owner (DoIdleLogic, GetCanGoDest). Every AI move goes through MoveTo so
 * that SendPosition can report it. Each successful move or teleport resets the shared _waitTime,
 * which gates the next move.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
using System.Collections.Generic;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class PetAiController : AiControllerBase
    {
        /// <summary>
        /// Follow radius. DoIdleLogic and GetCanGoDest write 2.5 as a literal, and Update and
        /// DoIdleLogic do the same with 8 and 5, so editing these constants alone changes none of
        /// them.
        /// </summary>
        public const float MAX_DISTANCE = 2.5f;

        public const float FLY_MAX_DISTANCE = 8f;

        public const float SMOOTH_ANGLE_TIME = 5f;

        /// <summary>
        /// Seconds that must pass after a move, teleport or facing change before Update moves the
        /// pet again. For example, a pet that just reached its spot re-plans no sooner than 0.6 s
        /// later.
        /// </summary>
        private float WAIT_INTERVAL = 0.6f;

        private TrumpVo _meVo;

        private PlayerVo _masterVo;

        private bool _isMyPet;

        private Transform _master;

        /// <summary>
        /// The pet's index in its owner's lingBaoList. Index 0 makes GetCanGoDest try one side
        /// behind the owner first, and any other index tries the opposite side first.
        /// </summary>
        private int _masterPetIndex;

        private float _waitTime;

        private int _currentMapType;

        /// <summary>
        /// Set only for the player's own pet on a synced map whose type is not 1. It gates every
        /// send in SendPosition.
        /// </summary>
        public bool needSendPosition;

        /// <summary>
        /// Set for other players' pets on such maps, and makes Update return before any AI runs.
        /// </summary>
        private bool notAi = false;

        private SkillController _skillController;

        /// <summary>
        /// Scratch object shared by all skill checks. Its skillVo, actionVo, transform and
        /// checkedTime are set again before each use.
        /// </summary>
        private Damage damage = new Damage();

        /// <summary>
        /// The last position sent, so that SendPosition can skip unchanged sends that are not
        /// forced.
        /// </summary>
        private float sendX;

        private float sendY;

        public com.u3d.bases.display.ActionDisplay _currentTarget;

        /// <summary>
        /// Cached cooldown and slot of the learned skill with the smallest positive cd, filled by
        /// DoUseNormalSkillToTarget.
        /// </summary>
        private int NormalSkillCd;

        private int NormalSkillIndex;

        /// <summary>
        /// The owner's position at the last follow move, teleport or facing change. DoIdleLogic
        /// does nothing while the owner stays exactly here.
        /// </summary>
        private Vector3 _lastMasterPosition;

        private float _lastSmoothAngleTime;

        /// <summary>
        /// Unity runs this before the first Update, which depends on _meVo and _master being set
        /// here.
        /// </summary>
        private void Start()
        {
            _meVo = MeController.GetMeVoByType<TrumpVo>();
            _masterVo = _meVo.MasterVo;
            _isMyPet = _masterVo is MeVo;
            _masterPetIndex = _masterVo.lingBaoList.IndexOf(_meVo);
            BaseRoleVo = _meVo;
            _waitTime = 0f;
            _master = _masterVo.Controller.transform;
            _currentMapType = AppMap.Instance.mapParser.MapVo.type;
            if (_currentMapType == 1)
            {
                MeController.ChangeSpeed(3110);
            }
            else
            {
                MeController.ChangeSpeed(3888);
            }
            _skillController = MeController.SkillController;
            // Both flags start false. Only a synced map of a type other than 1 sets one of them:
            // reporting for the own pet, or no AI for other players' pets.
            needSendPosition = (notAi = false);
            if (AppMap.Instance.mapParser.NeedSyn && _currentMapType != 1)
            {
                if (_isMyPet)
                {
                    needSendPosition = true;
                }
                else
                {
                    notAi = true;
                }
            }
        }

        /// <summary>
        /// Other players' pets always count as free to move. The own pet counts as free only in
        /// follow mode; otherwise it stays put and fights from where it stands.
        /// </summary>
        private bool CheckCanMove()
        {
            if (!_isMyPet)
            {
                return true;
            }
            if (Singleton<MapMode>.Instance.MyPetOperationMode == MapMode.PET_OPERATION_MODE_FOLLOW)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Teleports the pet beside the owner, or to (x, y) when sync is set, then resets the
        /// follow state so the pet does not walk off again at once. Does nothing in IsZiFuFight
        /// mode.
        /// </summary>
        public void ReturnToMaster(bool sync = false, float x = 0f, float y = 0f)
        {
            if (AppMap.Instance.mapParser.IsZiFuFight)
            {
                return;
            }
            if (sync)
            {
                MeController.Me.Pos(x, y);
            }
            else
            {
                // The owner's position is scaled by 1.6070609 for checkNode, and the returned node
                // is scaled back by the reciprocal 0.62225395. If no node is found, the pet stays
                // where it is but the resets below still run.
                Vector2 start = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
                Node node = AutoRoad.intance.GetAstar().checkNode(start, 4);
                if (node != null)
                {
                    MeController.Me.Pos((float)node.x * 0.62225395f, (float)node.y * 0.62225395f);
                }
            }
            _lastMasterPosition = _master.position;
            _waitTime = 0f;
            if (needSendPosition)
            {
                // isMoment forces the send even when the position equals the last one sent.
                SendPosition(base.transform.position.x, base.transform.position.z, true);
            }
            MeController.StopWalk(true);
            PetDisplay petDisplay = MeController.Me as PetDisplay;
            if (petDisplay != null)
            {
                petDisplay.ClearPetTarget();
                if (_isMyPet)
                {
                    petDisplay.ShowReliveEffect();
                }
            }
            EffectMgr.Instance.Clear(MeController.SkillController);
            MeController.trumpSkillController.AddAroundSkillEffect();
        }

        /// <summary>
        /// Sends positions as hundredths truncated to ushort; for example, x = 12.345 is sent as
        /// 1234. Skips the send when needSendPosition is off, or when nothing changed and isMoment
        /// is false.
        /// </summary>
        public void SendPosition(float x, float z, bool isMoment)
        {
            if (needSendPosition && (sendX != x || sendY != z || isMoment))
            {
                sendX = x;
                sendY = z;
                Singleton<MapMode>.Instance.SendPetPosition(_meVo.Id, (ushort)(sendX * 100f), (ushort)(sendY * 100f), isMoment);
            }
        }

        /// <summary>
        /// Reports the destination, not the current position.
        /// </summary>
        private void MoveTo(float x, float z)
        {
            MeController.MoveTo(x, z, null);
            if (needSendPosition)
            {
                SendPosition(x, z, false);
            }
        }

        /// <summary>
        /// Each frame: dispose the pet if its owner is gone; otherwise cast at the best target,
        /// approach it, or follow the owner.
        /// </summary>
        private void Update()
        {
            if (_master == null)
            {
                // A missing owner transform disposes the pet unless the owner's display is a
                // MeDisplay with ChangedBody set.
                MeDisplay meDisplay = _meVo.MasterDisplay as MeDisplay;
                if (meDisplay == null || !meDisplay.ChangedBody)
                {
                    MeController.Me.Dispose();
                }
            }
            else if (MapMode.InStory)
            {
                return;
            }
            else if (notAi)
            {
                return;
            }
            else
            {
                // The timer keeps running in frames that return early below, so a move can be
                // issued as soon as one is allowed.
                _waitTime += Time.deltaTime;
                if (_meVo.MasterVo == MeVo.instance && _meVo.CurHp > 0u)
                {
                    MeController.GetMeByType<PetDisplay>().SpeakWord();
                }
                int state = MeController.ACTControler.State;
                if (state == 11)
                {
                    return;
                }
                if (!AppMap.Instance.mapParser.IsZiFuFight)
                {
                    float num = base.transform.position.x - _master.position.x;
                    float num2 = base.transform.position.z - _master.position.z;
                    // Planar distance, ignoring height. For example, a pet at (10, 0) and an owner
                    // at (2, 0) are 8 apart, which teleports the pet if CheckCanMove allows it.
                    float num3 = Mathf.Sqrt(num * num + num2 * num2);
                    if (num3 >= 8f && CheckCanMove())
                    {
                        ReturnToMaster();
                        return;
                    }
                }
                // Targeting and movement run only in action states 0 and 1.
                if (MeController.ACTControler.State != 0 && MeController.ACTControler.State != 1)
                {
                    return;
                }
                PetDisplay petDisplay = MeController.Me as PetDisplay;
                // In IsZiFuFight mode, a nearest enemy is chosen only when no target is held, and
                // the chain below still runs.
                if (AppMap.Instance.mapParser.IsZiFuFight)
                {
                    if (_currentTarget == null)
                    {
                        _currentTarget = FindNearestEnemyInMapRange();
                        if (_currentTarget != null)
                        {
                            DoUseSkillToTarget(_currentTarget);
                        }
                    }
                }
                else if (!CheckCanMove())
                {
                    // Outside follow mode, the pet keeps no target and only casts at the nearest
                    // enemy that is already within a skill's reach.
                    _currentTarget = null;
                    com.u3d.bases.display.ActionDisplay actionDisplay = FindNearestEnemyInMapRange();
                    if (actionDisplay != null)
                    {
                        DoUseSkillToTarget(actionDisplay);
                    }
                    return;
                }
                // Target priority is: the charm target, then the held target if alive, then
                // whoever attacks the owner, then whoever attacks the pet, then the owner's
                // target. A branch returns only after a cast; otherwise control falls through to
                // movement toward that target.
                if (_meVo.IsCharm())
                {
                    _currentTarget = GetCharmTarget();
                    if (_currentTarget != null && _currentTarget.Controller != null && DoUseNormalSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (_currentTarget != null && !(_currentTarget.Controller == null) && _currentTarget.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (petDisplay.attackMasterDisplay != null && !(petDisplay.attackMasterDisplay.Controller == null) && petDisplay.attackMasterDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = (MeController.Me as PetDisplay).attackMasterDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (petDisplay.attackPetDisplay != null && !(petDisplay.attackPetDisplay.Controller == null) && petDisplay.attackPetDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = (MeController.Me as PetDisplay).attackPetDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else if (petDisplay.masterAttackDisplay != null && !(petDisplay.masterAttackDisplay.Controller == null) && petDisplay.masterAttackDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0)
                {
                    _currentTarget = (MeController.Me as PetDisplay).masterAttackDisplay;
                    if (DoUseSkillToTarget(_currentTarget))
                    {
                        return;
                    }
                }
                else
                {
                    // No living candidate: every remembered target is dropped, so the movement
                    // step below does the idle follow.
                    _currentTarget = null;
                    petDisplay.attackMasterDisplay = null;
                    petDisplay.attackPetDisplay = null;
                    petDisplay.masterAttackDisplay = null;
                }
                if (MeController.MoveSpeed != 0 && !MeController.GetMeVoByType<BaseRoleVo>().IsNoMove() && !(_waitTime < WAIT_INTERVAL))
                {
                    if (!CheckCanMove())
                    {
                        // Reached only in IsZiFuFight mode, because outside it non-follow pets
                        // already returned above.
                        if (MeController.IsWalking)
                        {
                            MeController.StopWalk(true);
                        }
                    }
                    else if (_currentTarget != null && _currentTarget.Controller != null)
                    {
                        // A successful approach restarts the wait. An unreachable target is
                        // dropped along with all remembered attackers.
                        if (GoToDest(_currentTarget))
                        {
                            _waitTime = 0f;
                            return;
                        }
                        _currentTarget = null;
                        petDisplay.attackMasterDisplay = null;
                        petDisplay.attackPetDisplay = null;
                        petDisplay.masterAttackDisplay = null;
                    }
                    else
                    {
                        DoIdleLogic();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the learned skill with the smallest positive cd; for example, cds of 3000 and 1500
        /// pick the 1500 slot, and slots holding id 0 are skipped. The lookup is cached and runs
        /// again only while NormalSkillCd is not positive. The pet turns to face the target before
        /// casting.
        /// </summary>
        private bool DoUseNormalSkillToTarget(com.u3d.bases.display.ActionDisplay target)
        {
            if (NormalSkillCd <= 0)
            {
                for (int i = 0; i < _skillController.LearnedSkillList.Count; i++)
                {
                    if (_skillController.LearnedSkillList[i] != 0)
                    {
                        SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                        if (NormalSkillCd <= 0 || sysSkillBaseVo.cd < NormalSkillCd)
                        {
                            NormalSkillCd = sysSkillBaseVo.cd;
                            NormalSkillIndex = i;
                        }
                    }
                }
            }
            if (_skillController.IsSkillCdReady(NormalSkillIndex) && CheckSkillOpen(_skillController.LearnedSkillList[NormalSkillIndex]))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[NormalSkillIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = MeController.transform;
                damage.checkedTime = 0;
                if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true))
                {
                    MeController.StopWalk(true);
                    MeController.transform.LookAt(target.Controller.transform.position);
                    _skillController.RequestUseSkill(NormalSkillIndex);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the slots from the second-to-last down to 0, so the last slot is never cast here.
        /// Casts the first skill that is ready, open and covers the target, and returns true.
        /// LockEnemy is set only when RequestUseSkill returns a nonzero value.
        /// </summary>
        private bool DoUseSkillToTarget(com.u3d.bases.display.ActionDisplay target)
        {
            for (int num = _skillController.LearnedSkillList.Count - 2; num >= 0; num--)
            {
                if (_skillController.LearnedSkillList[num] != 0 && _skillController.IsSkillCdReady(num) && CheckSkillOpen(_skillController.LearnedSkillList[num]))
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[num]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;
                    if (DamageCheck.Instance.IsSkillCovered(damage, MeController.transform, target, true))
                    {
                        MeController.StopWalk(true);
                        if (_skillController.RequestUseSkill(num) != 0f)
                        {
                            _skillController.LockEnemy = target;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Closest living enemy by squared distance. The starting limit of 1000000 excludes
        /// anything 1000 or more units away. In IsZiFuFight mode, enemies of Type 100 are skipped.
        /// </summary>
        private com.u3d.bases.display.ActionDisplay FindNearestEnemyInMapRange()
        {
            com.u3d.bases.display.ActionDisplay result = null;
            float num = 1000000f;
            IList<com.u3d.bases.display.ActionDisplay> enemyDisplay = MeController.SkillController.GetEnemyDisplay();
            foreach (com.u3d.bases.display.ActionDisplay item in enemyDisplay)
            {
                if (!(item.Controller == null))
                {
                    if (item.GetMeVoByType<BaseRoleVo>().CurHp != 0 && (!AppMap.Instance.mapParser.IsZiFuFight || item.Type != 100))
                    {
                        float sqrMagnitude = (item.Controller.transform.position - base.transform.position).sqrMagnitude;
                        if (sqrMagnitude < num)
                        {
                            result = item;
                            num = sqrMagnitude;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A skill missing from normalSkillList counts as open; for a listed skill, the first
        /// match's isOpen decides.
        /// </summary>
        private bool CheckSkillOpen(uint skillId)
        {
            List<TrumpNormalSkillVo> normalSkillList = MeController.Me.GetMeVoByType<TrumpVo>().normalSkillList;
            for (int i = 0; i < normalSkillList.Count; i++)
            {
                if (normalSkillList[i].id == skillId)
                {
                    return normalSkillList[i].isOpen;
                }
            }
            return true;
        }

        /// <summary>
        /// Nothing happens until the owner leaves _lastMasterPosition. Within 2.5 units the pet
        /// only realigns its facing. Farther away, it walks to a reachable point behind the owner,
        /// or else follows an A* path to the owner.
        /// </summary>
        private void DoIdleLogic()
        {
            if (AppMap.Instance.mapParser.IsZiFuFight)
            {
                return;
            }
            if (_lastMasterPosition == _master.position)
            {
                return;
            }
            float num = base.transform.position.x - _master.position.x;
            float num2 = base.transform.position.z - _master.position.z;
            float num3 = Mathf.Sqrt(num * num + num2 * num2);
            if (num3 < 2.5f)
            {
                // Realigns at most every 5 seconds, and only while both pet and owner are in state
                // 0. Until that happens _lastMasterPosition is not updated, so the check repeats
                // every frame.
                if (Time.time - _lastSmoothAngleTime > 5f && MeController.ACTControler.State == 0 && _masterVo.Controller != null && _masterVo.Controller.ACTControler.State == 0)
                {
                    MeController.SmoothAngleChangeByAngle((int)_master.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _master.position;
                    _waitTime = 0f;
                }
                return;
            }
            Vector3 canGoDest = GetCanGoDest();
            if (canGoDest != Vector3.zero)
            {
                _lastMasterPosition = _master.position;
                MoveTo(canGoDest.x, canGoDest.z);
                _waitTime = 0f;
                return;
            }
            Vector2 start = new Vector2(base.transform.position.x * 1.6070609f, base.transform.position.z * 1.6070609f);
            Vector2 end = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
            // Path points are offset by 0.5 and scaled to hundredths; for example, x = 10 gives
            // 10.5 × 100 × 0.62225395 ≈ 653. A path set this way is not passed to SendPosition.
            List<Vector2> list = AutoRoad.intance.GetAstar().FindPath(start, end, 2);
            if (list != null && list.Count > 0)
            {
                List<PCustomDataType.PPath> list2 = new List<PCustomDataType.PPath>();
                for (int i = 0; i < list.Count; i++)
                {
                    PCustomDataType.PPath item = default(PCustomDataType.PPath);
                    item.x = (ushort)((list[i].x + 0.5f) * 100f * 0.62225395f);
                    item.y = (ushort)((list[i].y + 0.5f) * 100f * 0.62225395f);
                    list2.Add(item);
                }
                MeController.SetMovePath(list2, null);
                _lastMasterPosition = _master.position;
                _waitTime = 0f;
            }
        }

        /// <summary>
        /// Desired range is the smallest mon_spacing among non-last slots, times 0.001 and the
        /// pet's x scale; for example, 1500 at scale 2 gives 3. If GoLine fails at that range, the
        /// pet tries walking straight onto the target.
        /// </summary>
        private bool GoToDest(com.u3d.bases.display.ActionDisplay target)
        {
            float num = float.MaxValue;
            for (int i = 0; i < _skillController.LearnedSkillList.Count - 1; i++)
            {
                if (_skillController.LearnedSkillList[i] != 0)
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_skillController.LearnedSkillList[i]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = MeController.transform;
                    damage.checkedTime = 0;
                    float num2 = (float)damage.skillVo.mon_spacing * 0.001f;
                    if (num > num2)
                    {
                        num = num2;
                    }
                }
            }
            if (num != float.MaxValue && GoLine(target, num * base.transform.localScale.x))
            {
                return true;
            }
            if (GoLine(target, 0f))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when already within distance or when a move was issued. A distance of 0
        /// walks straight to the target. Otherwise up to 10 random points at 20 to 80 % of the
        /// distance around the target are tried. Only the own pet checks checkCanGo.
        /// </summary>
        private bool GoLine(com.u3d.bases.display.ActionDisplay target, float distance)
        {
            float num = target.Controller.transform.position.x - base.transform.position.x;
            float num2 = target.Controller.transform.position.z - base.transform.position.z;
            float num3 = Mathf.Sqrt(num * num + num2 * num2);
            if (num3 <= distance)
            {
                return true;
            }
            if (distance == 0f)
            {
                if (!_isMyPet || AutoRoad.intance.GetAstar().checkCanGo(base.transform.position.x, base.transform.position.z, target.Controller.transform.position.x, target.Controller.transform.position.z))
                {
                    MoveTo(target.Controller.transform.position.x, target.Controller.transform.position.z);
                    return true;
                }
                return false;
            }
            int num4 = 10;
            while (num4 > 0)
            {
                num4--;
                Vector3 vector = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
                float num5 = Random.Range(0.2f, 0.8f);
                vector = vector.normalized;
                vector = target.Controller.transform.position + vector * (num5 * distance);
                if (_isMyPet)
                {
                    if (!AutoRoad.intance.GetAstar().checkCanGo(base.transform.position.x, base.transform.position.z, vector.x, vector.z))
                    {
                        continue;
                    }
                }
                MoveTo(vector.x, vector.z);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries 20 random points 1.5 to 2 units from the owner, turned from directly behind by up
        /// to 90 degrees. Returns the first reachable point, or Vector3.zero if none is reachable.
        /// </summary>
        private Vector3 GetCanGoDest()
        {
            Vector3 position = base.transform.position;
            int num = 20;
            while (num > 0)
            {
                float num2 = Random.Range(0.6f, 0.8f);
                num--;
                float num3 = 0f;
                // num is already decremented, so tries 19 to 15 use one sign and the rest use the
                // other. Negative angles make RotateTowards turn away from _master.right.
                num3 = ((_masterPetIndex == 0) ? ((num >= 15) ? Random.Range(-1f, 0f) : Random.Range(0f, 1f)) : ((num >= 15) ? Random.Range(0f, 1f) : Random.Range(-1f, 0f)));
                Vector3 vector = Vector3.RotateTowards(-_master.forward, _master.right, num3 * 3.14159274f / 2f, 1f);
                vector = vector.normalized;
                Vector3 vector2 = _master.position + vector * 2.5f * num2;
                if (!_isMyPet || AutoRoad.intance.GetAstar().checkCanGo(position.x, position.z, vector2.x, vector2.z))
                {
                    return vector2;
                }
            }
            return Vector3.zero;
        }
    }
}
