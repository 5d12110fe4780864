/*
 * Holds the client-side state of the guard copy and drives it: it sends the guard info, teammate
 * page and start-challenge requests, stores replies through the Update methods, and raises
 * DataUpdate with an UPDATE_GUARD code so views can refresh. ChangeSceneOk must run on each map
 * entry, because it resets waves, paging and selection, fixes the guard and spawn world points and
 * creates the path cache that GetCacheMovePath reads. During play, MonsterBorn, GuardBossBorn,
 * MonsterRunEnd and MonsterDeath track the boss phase and the guarded target's HP, and GuardFail
 * chains camera move, effect and fail view.
 */
using Proto;
using System;
using System.IO;
using PCustomDataType;
using Com.Game.Module.Copy;
using com.game;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.map;
using com.game.module.effect;
using com.game.start;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.controler;
using com.game.module.test;
using com.game.autoroad;
using System.Collections.Generic;
using Com.Game.Module.Trump;
using Com.Game.Module.GuardShengZong;

namespace Com.Game.Module.GuardShengZong
{
    public partial class GuardMode : BaseMode<GuardMode>
    {
        public DungeonMopUpMsg_8_15 SweepMsg;

        //天命助力，全局队友宠物信息、宠物基本属性
        public List<PlayerVo> teammateAttrs;
        public List<PlayerVo> baseTeammateAttrs;

        /// <summary>
        /// A* paths from each spawn grid cell to the centre cell; keyed by the spawn cell, so each
        /// spawn point is searched once per map entry. It is created in ChangeSceneOk and is null
        /// before the first guard map.
        /// </summary>
        private Dictionary<Vector2, List<Vector2>> cachePaths;

        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part of the state changed.
        /// </summary>
        public readonly int UPDATE_GUARD_HP_ENEMYNUM = 1;
        public readonly int UPDATE_GUARD_COPY_INFO = 2;
        public readonly int UPDATE_GUARD_TEAMMATE_INFO = 3;
        public readonly int UPDATE_GUARD_SWEEP = 4;

        /// <summary>
        /// HP taken from the guarded target when a monster reaches the end of its path;
        /// MonsterRunEnd picks 1 for normal monsters, 3 for bosses and 5 for the boss with
        /// LAST_BOSS_TYPEID.
        /// </summary>
        public readonly int MONSTER_END_REDUCE_HP = 1;
        public readonly int BOSS_END_REDUCE_HP = 3;
        public readonly int LAST_BOSS_END_REDUCE_HP = 5;

        public readonly int LAST_BOSS_TYPEID = 710099;
        /// <summary>
        /// Grid cells: the centre that monsters walk to, the looping effect spot, and the cell the
        /// camera moves to on failure. ChangeSceneOk and MoveCamera turn them into world points
        /// with (cell + 0.5) * 0.62225395.
        /// </summary>
        public readonly int DEST_CENTER_X = 27;
        public readonly int DEST_CENTER_Y = 80;
        public readonly int GUARD_EFFECT_X = 24;
        public readonly int GUARD_EFFECT_Y = 74;
        public readonly int LAST_CAMERA_X = 26;
        public readonly int LAST_CAMERA_Y = 69;

        /// <summary>
        /// Entry counter checked by CheckEnterTime; entry is allowed while useTime &lt; maxTime.
        /// </summary>
        public byte maxTime = 3;
        public byte useTime;
        public ushort curWave = 1;
        public ushort maxWave = 3;//敌人数量=总波数=3
        public bool bBoss = false;
        public bool bGuardMap = false;
        public bool bGuarding = false; //是否正在守护
        /// <summary>
        /// Leash radius for CheckRoleCanGo: 630 * 0.015 = 9.45 world units.
        /// </summary>
        public float roleActivityDis = 630 * 0.015f;

        //队友信息
        //所有队友
        public List<PDefendTeammate> allTeammates = new List<PDefendTeammate>();

        //请求队友总页码
        public byte curPage;
        public byte curPageShow;
        public byte sumPage = 1;
        public bool bApplying;

        public readonly int NUM_PER_PAGE = 6;

        /// <summary>
        /// Three fighting slots; an empty slot is sent as role id 0 by ApplyStartChallenge.
        /// </summary>
        public PDefendTeammate[] selectTeammates = new PDefendTeammate[3];
        public MonsterVo guardBoss;
        public MonsterDisplay guardBossDisplay;
        public Vector3 guardPoint;
        public Vector3 effectPoint;

        //刷新点
        Vector2[] refreshGridPoints = new Vector2[] { new Vector2(7, 40), new Vector2(57, 33), new Vector2(33, 13), new Vector2(33, 34) };
        /// <summary>
        /// World positions of refreshGridPoints, index for index, filled in ChangeSceneOk and
        /// compared against in GetRefreshPoint and GetRefreshTempIndex.
        /// </summary>
        public Vector3[] refreshPoints = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };

        EffectControler _guardEffect;

        bool bMoveCamera;

        public int enemyNum
        {
            get { return AppMap.Instance.MonsterNumber - 2; }
        }

        public void ApplyGuradInfo()
        {
            var stream = new MemoryStream();
            //申请数据：守护者生长信息
            Module_8.write_8_33(stream);
            AppNet.gameNet.send(stream, 8, 33);
        }

        //第一页请求3条（已上阵不算），点击刷新展示和已得到数据。第二页申请6条。
        public void ApplyTeammateInfo()
        {
            // A page that has already arrived but is not yet shown is revealed locally with no
            // request; bApplying is raised only around DataUpdate so listeners can see that a page
            // change is in progress.
            if (curPageShow < curPage) //有下一页数据
            {
                bApplying = true;
                curPageShow++;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
                bApplying = false;
                return;
            }

            // No request while one is pending or once every page reported by the server has been
            // received.
            if (bApplying || curPage >= sumPage)
                return;

            bApplying = true;//请求中
            //申请数据：队友列表
            var stream = new MemoryStream();
            // Asks for the page after the last one received, e.g. curPage 1 requests page 2.
            Module_8.write_8_34(stream, (byte)(curPage + 1));
            AppNet.gameNet.send(stream, 8, 34);
        }

        public void UpdateSweep(DungeonMopUpMsg_8_15 msg)
        {
            SweepMsg = msg;
            DataUpdate(UPDATE_GUARD_SWEEP);
        }

        public void ApplyStartChallenge()
        {
            List<ulong> chooseMemberList = new List<ulong>();
            // Always sends three ids in slot order, so the server can tell which slot each
            // teammate holds.
            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    chooseMemberList.Add(selectTeammates[i].roleId);
                }
                else
                {
                    chooseMemberList.Add(0);
                }
            }

            MemoryStream msm = new MemoryStream();
            Module_8.write_8_35(msm, chooseMemberList, Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.NORMAL));
            AppNet.gameNet.send(msm, 8, 35);
            // The temporary trump state is cleared only after the request has been written with
            // the NORMAL group trump sets.
            Singleton<LingBaoGroupMode>.Instance.clearTempVO();
        }

        /// <summary>
        /// Builds the list for one slot: the teammate already in that slot comes first, then
        /// teammates not in any slot, in allTeammates order. The loop stops once the list reaches
        /// curPageShow * 6, e.g. 6 entries with one page shown or 12 with two.
        /// </summary>
        public List<PDefendTeammate> GetCanFights(int index)
        {
            List<PDefendTeammate> mates = new List<PDefendTeammate>();
            List<ulong> matesId = new List<ulong>();

            if (selectTeammates[index] != null)
            {
                mates.Add(selectTeammates[index]);
            }

            //所有已选
            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    matesId.Add(selectTeammates[i].roleId);
                }
            }
            //个体可选择
            for (int i = 0; i < allTeammates.Count; i++)
            {
                if (!matesId.Contains(allTeammates[i].roleId))
                {
                    mates.Add(allTeammates[i]);
                }
                if (mates.Count >= curPageShow * NUM_PER_PAGE)
                {
                    break;
                }
            }
            return mates;
        }

        public void UpdateGuardCopyInfo(byte max, byte use)
        {
            maxTime = max;
            useTime = use;
            DataUpdate(UPDATE_GUARD_COPY_INFO);
        }

        public void UpdateWaveInfo(ushort wave, ushort waveSum)
        {
            curWave = wave;
            maxWave = waveSum;
            DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        public void UpdateGuardTeammateInfo(byte page, byte pageSum, List<PDefendTeammate> teammates)
        {
            curPage = page;
            // curPageShow advances with every reply, so the new page is shown at once.
            curPageShow++;
            sumPage = pageSum;
            // Appends only when the page follows the data already held: with 6 teammates stored,
            // page 2 gives (2 - 1) * 6 = 6 and is accepted, while a repeated page 1 gives 0 and is
            // dropped.
            if ((curPage - 1) * NUM_PER_PAGE == allTeammates.Count)
            {
                allTeammates.AddRange(teammates);
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
            }
        }

        /// <summary>
        /// Comparison for sorting: entries with flag 1 go after the others, and the rest go in
        /// descending fightPoint order.
        /// </summary>
        int SortTeammate(PDefendTeammate a, PDefendTeammate b)
        {
            if (a.flag == 1)
            {
                return 1;
            }
            if (b.flag == 1)
            {
                return -1;
            }
            if (a.fightPoint <= b.fightPoint)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        public void ChangeSceneOk()
        {
            bGuardMap = IsGuardMap();
            if (bGuardMap)
            {
                // Paging is reset before DataUpdate so views redraw from an empty teammate list.
                ClearTeamateData();//重置队友数据
                curWave = 1;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);

                bBoss = false;
                bGuarding = true;

                Singleton<MapControl>.Instance.CreateGuardTeammates();
                for (int i = 0; i < selectTeammates.Length; i++)
                {
                    selectTeammates[i] = null;
                }

                // Cell centre to world, e.g. DEST_CENTER_X 27 gives 27.5 * 0.62225395 = 17.11 and
                // DEST_CENTER_Y 80 gives 50.09.
                guardPoint = new Vector3((DEST_CENTER_X + 0.5f) * 0.62225395f, 0, (DEST_CENTER_Y + 0.5f) * 0.62225395f);
                effectPoint = new Vector3((GUARD_EFFECT_X + 0.5f) * 0.62225395f, 0, (GUARD_EFFECT_Y + 0.5f) * 0.62225395f);

                guardBoss = null;
                guardBossDisplay = null;
                // The looping effect starts two seconds after the scene is ready.
                vp_Timer.In(2, StartTeammateAi);
                // A fresh cache for each entry, so paths from an earlier map are not reused.
                cachePaths = new Dictionary<Vector2, List<Vector2>>();

                // Only x and z are set, so the points keep y = 0 from the initializer.
                for (int i = 0; i < refreshGridPoints.Length; i++)
                {
                    refreshPoints[i].x = (refreshGridPoints[i].x + 0.5f) * 0.62225395f;
                    refreshPoints[i].z = (refreshGridPoints[i].y + 0.5f) * 0.62225395f;
                }

                Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(47, null);
            }
            else
            {
                // Leaving the guard map releases the camera in case a failure sequence had locked
                // it.
                bGuarding = false;
                MyCamera.stopMove = false;
            }
        }

        private void StartTeammateAi()
        {
            //出边界动画
            EffectMgr.Instance.CreateMainEffect("20032", effectPoint, true, null, true, 0, 0, guardEffectLoadCallBack1);
        }

        /// <summary>
        /// Keeps the loaded effect so ClearGuardEffect can remove it on success or failure.
        /// </summary>
        private void guardEffectLoadCallBack1(GameObject go)
        {
            _guardEffect = go.GetComponent<EffectControler>();
            _guardEffect.SetLoop(true);
        }

        public void GuardSuccess()
        {
            if (bGuardMap)
            {
                bGuarding = false;
                ClearGuardEffect();
            }
        }

        public void GuardFail()
        {
            if (bGuardMap)
            {
                bGuarding = false;
                // Monsters outside camp 1 that are not transparent stop walking before the failure
                // sequence starts.
                for (int i = 0; i < AppMap.Instance.monsterList.Count; i++)
                {
                    var dis = AppMap.Instance.monsterList[i];
                    if (dis.MonsterVo.camp != 1 && !dis.isTransparent)
                    {
                        (dis.Controller as ActionControler).StopWalk(true);
                    }
                }

                MoveCamera();
            }
        }

        void ClearTeamateData()
        {
            curPage = 0;
            curPageShow = 0;
            allTeammates.Clear();
        }

        /// <summary>
        /// When the effect point projects within 50 pixels of a screen edge, or off screen, the
        /// camera is locked and tweened to the LAST_CAMERA cell; otherwise CameraStop runs at once.
        /// Either way CameraStop runs once the camera is in place.
        /// </summary>
        void MoveCamera()
        {
            Vector3 vec = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(effectPoint);

            if (vec.x < 50 || vec.y < 50 || vec.x > Screen.width - 50 || vec.y > Screen.height - 50)
            {
                bMoveCamera = true;
                // Camera position to grid cell; 1.6070609 is the inverse of 0.62225395, so the
                // distance below is measured between cell centres.
                int gi = (int)(Camera.main.gameObject.transform.position.x * 1.6070609f);
                int gj = (int)(Camera.main.gameObject.transform.position.z * 1.6070609f);
                float dis = Vector3.Distance(new Vector3((gi + 0.5f) * 0.62225395f, 0, (gj + 0.5f) * 0.62225395f), new Vector3((LAST_CAMERA_X + 0.5f) * 0.62225395f, 0, (LAST_CAMERA_Y + 0.5f) * 0.62225395f));

                MyCamera.stopMove = true;
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(Camera.main.gameObject);
                tp.from = Camera.main.gameObject.transform.position;
                Vector3 vect = new Vector3((LAST_CAMERA_X + 0.5f) * 0.62225395f, 0, (LAST_CAMERA_Y + 0.5f) * 0.62225395f);
                // The target is backed off 100 units along the camera's forward vector, so the
                // camera ends up looking at the cell rather than sitting on it.
                vect = vect - Camera.main.transform.forward * 100f;
                tp.to = vect;
                tp.style = UITweener.Style.Once;
                tp.method = UITweener.Method.EaseInOut;
                // Duration grows with distance, e.g. a distance of 58 gives 1.5 * 58 / 116 = 0.75
                // seconds.
                tp.duration = 1.5f * dis / 116;

                EventDelegate.Add(tp.OnEnd, CameraStop);
            }
            else
            {
                bMoveCamera = false;
                CameraStop();
            }
        }

        //删除动效
        void CameraStop()
        {
            if (Camera.main.gameObject.GetComponent<TweenPosition>() != null)
            NGUITools.RemoveComponent<TweenPosition>(Camera.main.gameObject);

            ClearGuardEffect();

            // One-shot failure effect; GuardFailEffectEnd is its completion callback, so the fail
            // view opens only after it has played.
            EffectMgr.Instance.CreateMainEffect("20033", effectPoint, true, GuardFailEffectEnd, true, 0, 0, null, false);
        }

        void GuardFailEffectEnd()
        {
            MyCamera.stopMove = false;
            // After a camera move, the player is placed on the cell the camera moved to before the
            // camera is released.
            if (bMoveCamera)
            {
                AppMap.Instance.me.GoBase.transform.position = new Vector3((LAST_CAMERA_X + 0.5f) * 0.62225395f, 0, (LAST_CAMERA_Y + 0.5f) * 0.62225395f);
            }
            bMoveCamera = false;

            Singleton<CopyControl>.Instance.OpenCopyFailView(1, 0);
        }

        private void ClearGuardEffect()
        {
            if (_guardEffect != null)
            {
                _guardEffect.Clear(true);
                _guardEffect = null;
            }
        }

        float nextTime;
        /// <summary>
        /// On the guard map this only moves nextTime 30 seconds ahead each time it passes; nothing
        /// else is done here.
        /// </summary>
        public void Update()
        {
            if (bGuardMap && Time.time > nextTime)
            {
                nextTime = Time.time + 30;
            }
        }


        public bool IsGuardMap()
        {
            return AppMap.Instance.mapParser.MapVo.type == (int)MapType.COPY && AppMap.Instance.mapParser.MapVo.subtype == (int)CopyType.guard;
        }

        /// <summary>
        /// Called when a monster finishes its path. guardBoss must already be set by GuardBossBorn.
        /// </summary>
        public void MonsterRunEnd(int typeId, int monsterType)
        {
            if (IsGuardMap())
            {
                int reduceHp = MONSTER_END_REDUCE_HP;
                if (monsterType == 3) //boss
                {
                    if (typeId == LAST_BOSS_TYPEID)
                    {
                        reduceHp = LAST_BOSS_END_REDUCE_HP;
                    }
                    else
                    {
                        reduceHp = BOSS_END_REDUCE_HP;
                    }
                }

                // Clamped at zero, e.g. 2 HP hit by the last boss gives 2 - 5 = -3, stored as 0.
                guardBoss.CurHp = (uint)Math.Max(0, guardBoss.CurHp - reduceHp);
                ShowFailEffect();
            }
        }

        public void MonsterDeath()
        {
            if (IsGuardMap())
            {
                DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
            }
        }

        void ShowFailEffect()
        {
            // Once the guarded target's HP is zero, its display plays death.
            if (guardBoss.CurHp <= 0)
            {
                guardBossDisplay.Controller.DoDeath();
            }
        }

        public void TestEffect()
        {
            MoveCamera();
        }

        public bool CheckEnterTime()
        {
            if (useTime < maxTime)
                return true;

            MessageManager.ShowError(LanguageManager.GetWord("GuardMode_100"));
            return false;
        }

        /// <summary>
        /// True when a slot is still empty and some teammate without flag 1 is not yet selected;
        /// false when all three slots are filled.
        /// </summary>
        public bool CheckNeedTips()
        {
            //检查是否有未选中
            List<ulong> matesId = new List<ulong>();

            //所有已选
            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    matesId.Add(selectTeammates[i].roleId);
                }
            }
            if (matesId.Count == 3)
            {
                return false;
            }

            //默认通知已经选择
            for (int i = 0; i < allTeammates.Count; i++)
            {
                if (allTeammates[i].flag != 1 && !matesId.Contains(allTeammates[i].roleId))
                {
                    return true;
                }
            }

            return false;
        }

        public bool CheckRoleCanGo(Vector3 bornPoint, Vector3 enemyPoint)
        {
            // The leash applies only on the guard map before the last boss spawns; after that, or
            // on other maps, roles may chase freely.
            if (!bGuardMap || bBoss)
            {
                return true;
            }

            float dis = Vector3.Distance(bornPoint, enemyPoint);
            if (dis <= roleActivityDis)
            {
                return true;
            }
            return false;
        }

        public void MonsterBorn(MonsterVo monsterVo)
        {
            // The spawn of the last boss switches on the boss phase, which lifts the leash in
            // CheckRoleCanGo.
            if (monsterVo.MonsterVO.id == LAST_BOSS_TYPEID)
            {
                bBoss = true;
            }
            DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        public void GuardBossBorn(MonsterVo monsterVo, MonsterDisplay md)
        {
            guardBoss = monsterVo;
            guardBossDisplay = md;
        }

        /// <summary>
        /// Both attribute lists are rebuilt from scratch on each call, so teammates from an earlier
        /// call do not remain.
        /// </summary>
        public void UpdateTeammateAttr(List<PDefendTeammateAllInfo> allTeammates)
        {
            teammateAttrs = new List<PlayerVo>();
            baseTeammateAttrs = new List<PlayerVo>();
            for (int i = 0; i < allTeammates.Count; i++)
            {
                UpdateTeammateAttr(allTeammates[i].roleId, allTeammates[i].skills, allTeammates[i].role, allTeammates[i].weapon, allTeammates[i].fashion, allTeammates[i].wing, allTeammates[i].weaponStar, allTeammates[i].fashionStar, allTeammates[i].wingAwakeLevel,allTeammates[i].trumpList,allTeammates[i].posX,allTeammates[i].posY);
            }
        }

        PDefendTeammate GetDefendInfo(ulong roleId)
        {
            for (int i = 0; i < allTeammates.Count; i++)
            {
                if (allTeammates[i].roleId == roleId)
                {
                    return allTeammates[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds two PlayerVo per teammate from the same data: pe goes to teammateAttrs and bpe to
        /// baseTeammateAttrs, which GetBaseAttr reads. Name, job, sex, level and fight point come
        /// from the matching allTeammates entry, so roleId must be in that list or mate is null.
        /// </summary>
        public void UpdateTeammateAttr(ulong roleId, List<uint> skills, PBaseAttr recRoleBaseAttr, uint weaponId, uint fashionId, uint wingId, byte weaponStar, byte fashionStar, byte wingStar, List<PTrumpSetInfo> trumpList, ushort posX, ushort posY)
        {
            PlayerVo pe = new PlayerVo();
            PlayerVo bpe = new PlayerVo();
            PDefendTeammate mate = GetDefendInfo(roleId);
                //属性
                pe.Id = bpe.Id = roleId;
                pe.job = bpe.job = mate.job;
                pe.Name = bpe.Name = mate.name;
                pe.sex = bpe.sex = mate.sex;
                pe.Level = bpe.Level = mate.level;
                pe.WeaponId = bpe.WeaponId = weaponId;
                pe.fashionId = bpe.fashionId = fashionId;
                pe.WingId = bpe.WingId = wingId;
                pe.WeaponStar = bpe.WeaponStar = weaponStar;
                pe.FashionStar = bpe.FashionStar = fashionStar;
                pe.WingStar = bpe.WingStar = wingStar;
               // Only pe receives the trump list; bpe keeps the attributes without it.
               TrumpLogic.AddOtherTrumpList(pe,trumpList);

            pe.FightPoint = bpe.FightPoint = mate.fightPoint;
            // Both copies start at full HP, whatever the current HP in the received attributes.
            pe.CurHp = bpe.CurHp = recRoleBaseAttr.hpFull;
            pe.Hp = bpe.Hp = recRoleBaseAttr.hpFull;
            pe.CurMp = bpe.CurMp = recRoleBaseAttr.mpCur;
            pe.X = bpe.X = posX;
            pe.Y = bpe.Y = posY;
            pe.AttGold = bpe.AttGold = recRoleBaseAttr.attGold;
            pe.AttWood = bpe.AttWood = recRoleBaseAttr.attWood;
            pe.AttWater = bpe.AttWater = recRoleBaseAttr.attWater;
            pe.AttFire = bpe.AttFire = recRoleBaseAttr.attFire;
            pe.AttEarth = bpe.AttEarth = recRoleBaseAttr.attEarth;
            pe.DefGold = bpe.DefGold = recRoleBaseAttr.defGold;
            pe.DefWood = bpe.DefWood = recRoleBaseAttr.defWood;
            pe.DefWater = bpe.DefWater = recRoleBaseAttr.defWater;
            pe.DefFire = bpe.DefFire = recRoleBaseAttr.defFire;
            pe.DefEarth = bpe.DefEarth = recRoleBaseAttr.defEarth;

            pe.Mp = bpe.Mp = recRoleBaseAttr.mpFull;
            pe.Att = bpe.Att = recRoleBaseAttr.att;
            pe.Def = bpe.Def = recRoleBaseAttr.def;
            pe.Hit = bpe.Hit = recRoleBaseAttr.hit;
            pe.Dodge = bpe.Dodge = (int)recRoleBaseAttr.dodge;
            pe.Crit = bpe.Crit = recRoleBaseAttr.crit;
            pe.Flex = bpe.Flex = recRoleBaseAttr.flex;
            pe.HurtRe = bpe.HurtRe = recRoleBaseAttr.hurtRe;
            pe.Speed = bpe.Speed = recRoleBaseAttr.speed;

            pe.SetSkillList(skills);
            bpe.SetSkillList(skills);
            pe.HurtAdd = bpe.HurtAdd = recRoleBaseAttr.hurtRatio;

            teammateAttrs.Add(pe);
            baseTeammateAttrs.Add(bpe);
        }

        public PlayerVo GetBaseAttr(ulong roleId)
        {
            for (int i = 0; i < baseTeammateAttrs.Count; i++)
            {
                if (baseTeammateAttrs[i].Id == roleId)
                {
                    return baseTeammateAttrs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Nearest spawn cell by world distance; a born point 10000 or more from every spawn point
        /// falls back to index 0.
        /// </summary>
        Vector2 GetRefreshPoint(Vector3 bornPoint)
        {
            //计算寻路终点
            int index = 0;
            float dis = 10000;
            for (int i = 0; i < refreshGridPoints.Length; i++)
            {
                if (Vector3.Distance(refreshPoints[i], bornPoint) < dis)
                {
                    index = i;
                    dis = Vector3.Distance(refreshPoints[i], bornPoint);
                }
            }

            return refreshGridPoints[index];
        }

        /// <summary>A grid cell next to the world point (x, z), chosen at random so that monsters do not stack;
        /// destPoint is that cell's world position.</summary>
        Vector2 GetRandomDest(float x, float z, out Vector3 destPoint)
        {
            // Random.Range(-1, 2) returns -1, 0 or 1, e.g. x = 10 gives cell 16 then 15, 16 or 17.
            int gx = (int)(x * 1.6070609f) + UnityEngine.Random.Range(-1, 2);
            int gy = (int)(z * 1.6070609f) + UnityEngine.Random.Range(-1, 2);
            destPoint = new Vector3((gx + 0.5f) * 0.62225395f, 0, (gy + 0.5f) * 0.62225395f);
            return new Vector2(gx, gy);
        }

        public int GetRefreshTempIndex(Vector3 point)
        {
            //计算寻路终点
            int index = 0;
            float dis = 10000;
            for (int i = 0; i < refreshGridPoints.Length; i++)
            {
                if (Vector3.Distance(refreshPoints[i], point) < dis)
                {
                    index = i;
                    dis = Vector3.Distance(refreshPoints[i], point);
                }
            }
            return index;
        }

        /// <summary>
        /// Path from a monster's born point to the centre, as PPath waypoints of (cell + 0.5) *
        /// 0.62225395 * 100 truncated to ushort, e.g. cell 27 gives 1711. The A* result for the
        /// nearest spawn cell is cached, and the path must hold at least one cell because its last
        /// cell is read below.
        /// </summary>
        public List<PPath> GetCacheMovePath(Vector3 bornPoint, out Vector3 destPoint)
        {
            int movex = (int)(bornPoint.x * 1.6070609f);
            int movey = (int)(bornPoint.z * 1.6070609f);

            Vector2 refreshPoint = GetRefreshPoint(bornPoint);
            Vector2 startGrid = new Vector2(refreshPoint.x, refreshPoint.y);

            List<Vector2> paths;
            if (cachePaths.ContainsKey(refreshPoint))
            {
                paths = cachePaths[refreshPoint];
            }
            else
            {
                paths = AutoRoad.intance.GetAstar().FindPath(startGrid, new Vector2(DEST_CENTER_X, DEST_CENTER_Y), 2, true);
                cachePaths.Add(refreshPoint, paths);
            }

            List<PPath> curPath = new List<PPath>();
            // When the monster was not born on the spawn cell, the spawn cell is added first so it
            // walks onto the cached path.
            if (movex != startGrid.x || movey !=  startGrid.y)
            {
                PPath ss = new PPath();
                ss.x = (ushort)((startGrid.x + 0.5f) * 100 * 0.62225395f);
                ss.y = (ushort)((startGrid.y + 0.5f) * 100 * 0.62225395f);
                curPath.Add(ss);
            }
            for (int i = 0; i < paths.Count; i++)
            {
                PPath s = new PPath();
                s.x = (ushort)((paths[i].x + 0.5f) * 100 * 0.62225395f);
                s.y = (ushort)((paths[i].y + 0.5f) * 100 * 0.62225395f);
                curPath.Add(s);
            }

            // The final waypoint is a random neighbour of the path's last cell, so monsters do not
            // stack on one cell; destPoint returns it in world space.
            Vector2 dest = GetRandomDest((paths[paths.Count - 1].x + 0.5f) * 0.62225395f, (paths[paths.Count - 1].y + 0.5f) * 0.62225395f, out destPoint);

            PPath s1 = new PPath();
            s1.x = (ushort)((dest.x + 0.5f) * 100 * 0.62225395f);
            s1.y = (ushort)((dest.y + 0.5f) * 100 * 0.62225395f);
            curPath.Add(s1);
            return curPath;
        }
    }
}
