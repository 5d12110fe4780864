/*
 * Runs the duel as a lazily created singleton whose Update the overlay calls each frame.
 * StartFight swaps in the attack group's creatures, places them at a random start point, hides and
 * shields the player, and adds the rival stored on ZiFuMode. While checking is on, each frame
 * tests both sides for a living creature and reports the outcome once. An invisible cameraTarget
 * object trails the chosen creature, and onExitFightMap destroys the helper objects.
 */
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.vo;
using com.game;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using UnityEngine;
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using Proto;
using com.game.utils;
using PCustomDataType;
using com.game.module.effect;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuFightHelpClass
    {
        public const int ziFuRolePos = 2000000;
        private static ZiFuFightHelpClass _instance;

        public static ZiFuFightHelpClass Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ZiFuFightHelpClass();
                }
                return _instance;
            }
        }
        public ZiFuFightHelpClass()
        {
            
        }

        public void Update()
        {
            if (check)
            {
                checkFightResult();
            }
            moveCameraFollowPet();
        }
        GameObject cameraTarget;
        GameObject meBornPosGo;
        GameObject enemyBornPosGo;

        Vector2[] bronPos = new Vector2[]{
            new Vector2(11,24),//左上
            new Vector2(34,27 )//右下

        };

        /// <summary>
        /// StartFight turns checking on. It is turned off once a result is sent or shown, or when
        /// the map is left.
        /// </summary>
        private bool check;
        private List<TrumpVo> ownLingBaoList;

        public uint cameraFollowPetId;
        /// <summary>
        /// Copies the followed creature's world position onto cameraTarget, which StartFight made
        /// the camera's target. Nothing moves until the first creature's controller exists, or when
        /// no creature matches the Id.
        /// </summary>
        private void moveCameraFollowPet()
        {
            if (AppMap.Instance.me.PetList.Count > 0 && AppMap.Instance.me.PetList[0].Controller != null)
                foreach (PetDisplay vo in AppMap.Instance.me.PetList)
                {
                    if (vo.GetMeVoByType<TrumpVo>().Id == cameraFollowPetId)
                    {
                        if (cameraTarget != null)
                        {
                            cameraTarget.transform.position = vo.Controller.transform.position;
                        }
                        return;
                    }
                }
        }

        public void SetCameraFollowPet(uint petId)
        {
            cameraFollowPetId = petId;
            moveCameraFollowPet();
        }

        public void setStartCheck(bool boo)
        {
            check = boo;
        }

        /// <summary>
        /// The rival is checked first, so if both sides lose their last creature in the same frame,
        /// the value sent is 1. Sending also stops checking, so only one result goes out.
        /// </summary>
        private void checkFightResult()
        {
            if (!AppMap.Instance.mapParser.IsZiFuFight)
            {
                return;
            }
            if (!enemyLive())
            {
                Singleton<ZiFuControl>.Instance.sendAttackResult(1);
                setStartCheck(false);
                return;
            }
            if (!selfLive())
            {
                Singleton<ZiFuControl>.Instance.sendAttackResult(0);
                setStartCheck(false);
                return;
            }
        }

        /// <summary>
        /// A side counts as alive while any creature has HP above zero, so an empty list counts as
        /// defeated.
        /// </summary>
        private bool enemyLive()
        {
            foreach (TrumpVo vo in Singleton<ZiFuMode>.Instance.enemyPlayerVo.lingBaoList)
            {
                if (vo.CurHp > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool selfLive()
        {
            foreach (TrumpVo vo in MeVo.instance.lingBaoList)
            {
                if (vo.CurHp > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing unless a ZiFuAttack group exists. Each creature gets 50000 added to Hp and
        /// starts at full HP.
        /// </summary>
        public void StartFight()
        {
            if (!Singleton<LingBaoGroupMode>.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.ZiFuAttack))
            {
                return;
            }
            LingBaoGroupVO _trumpGroup = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.ZiFuAttack];
            List<TrumpVo> _zifuLingaoList = _trumpGroup.GetZiFuLingBaoList();
            ownLingBaoList = new List<TrumpVo>(MeVo.instance.lingBaoList);
            MeVo.instance.ClearLingBaoList();

            foreach (TrumpVo o in _zifuLingaoList)
            {
                o.Hp += 50000;
                o.CurHp = o.Hp;
                MeVo.instance.AddLingBaoVO(o);
            }

            int i = UnityEngine.Random.Range(0, bronPos.Length);
            if (meBornPosGo == null)
            {
                meBornPosGo = new GameObject("meBornPosGo");
            }
            // The cell centre is scaled by a constant. For example, cell (11,24) gives x = 11.5 ×
            // 0.62225395 ≈ 7.156 and z = 24.5 × 0.62225395 ≈ 15.245.
            meBornPosGo.transform.position = new Vector3((bronPos[i].x+0.5f) * 0.62225395f, 0, (bronPos[i].y+0.5f) * 0.62225395f);

            if (cameraTarget == null)
            {
                cameraTarget = new GameObject("cameraTarget");
            }
            cameraTarget.transform.position = meBornPosGo.transform.position;

            // cameraTarget must exist before this call, because the follow moves it straight away.
            if (MeVo.instance.lingBaoList.Count > 0)
            {
                SetCameraFollowPet(TrumpVo.long2int(MeVo.instance.lingBaoList[0].Id));
            }

            Singleton<MapControl>.Instance.MyCamera.MeTransform = cameraTarget.transform;
            
            if (AppMap.Instance.me.Controller == null) MeVo.instance.ModelLoadCallBack += display => AppMap.Instance.me.ResetAllPet(meBornPosGo.transform);
            else AppMap.Instance.me.ResetAllPet(meBornPosGo.transform);
            // The player character is made unbeatable, unfindable and hidden, and checking starts
            // only after the rival has been added.
            MeVo.instance.SetUnbeatFlag();
            AppMap.Instance.me.NoBeFind = true;
            AppMap.Instance.me.setVisible(false);
            PlayerMgr.instance.addPlayer(Singleton<ZiFuMode>.Instance.enemyPlayerVo);

            setStartCheck(true);
        }
        //玩家addplayer完成
        public void playerCreateOver(PlayerDisplay display)
        {
            // The rival player is likewise unfindable and hidden, and its creatures are reset to a
            // fixed point rather than a random one.
            display.NoBeFind = true;
            display.setVisible(false,true);
            if (enemyBornPosGo == null)
            {
                enemyBornPosGo = new GameObject("enemyBornPosGo");
            }
            enemyBornPosGo.transform.position = new Vector3(15.8674755f, 0, 7.1559205f);
            display.ResetAllPet(enemyBornPosGo.transform);
        }

        public void fightResult(bool win = false)
        {
            setStartCheck(false);

            Singleton<ZiFuCopyTipsView>.Instance.openResultView(win);
        }

        public void onExitFightMap()
        {
            // Destroyed objects compare equal to null in Unity, so the next StartFight and
            // playerCreateOver create fresh ones.
            check = false;
            if (ownLingBaoList != null) MeVo.instance.lingBaoList = ownLingBaoList;
            ownLingBaoList = null;
            //清除摄像机目标
            UnityEngine.GameObject.Destroy(cameraTarget);

            //清除玩家站位禁区
            UnityEngine.GameObject.Destroy(meBornPosGo);
            UnityEngine.GameObject.Destroy(enemyBornPosGo);
        }

        /// <summary>
        /// Name, level and job come from the message, while weapon and map come from the local
        /// player. The rival body itself gets 1 HP, and its X and Y equal ziFuRolePos.
        /// </summary>
        public PlayerVo createEnemyVo(ZifuAttackMsg_60_10 msg)
        {
            List<PTrumpSetInfo> argumentsList = msg.trumpList;
            PlayerVo _playerVo = new PlayerVo();
            _playerVo.mapId = MeVo.instance.mapId;

            _playerVo.Id = 0;
            _playerVo.Name = msg.name;
            _playerVo.Level = msg.lvl;



            _playerVo.CurHp = 1;
            _playerVo.Hp = 1;
            _playerVo.job = msg.job;

            _playerVo.X = 2000000;
            _playerVo.Y = 2000000;

            _playerVo.sex = 1;
            _playerVo.titleList = new List<uint>();
            _playerVo.WeaponId = MeVo.instance.WeaponId;
            _playerVo.fashionId = 0;
            _playerVo.WingId = 0;
            _playerVo.WingStar = 0;
            _playerVo.fightCamp = 2;
            _playerVo.fightPoint = 1000;
            _playerVo.vip = 0;

            _playerVo.FashionStar = 0;
            _playerVo.WeaponStar = 0;

            // i runs from 0 to Count - 1. Entries with an empty list are skipped, so the rival may
            // have fewer creatures than the message lists.
            for (int i = -1; ++i < argumentsList.Count; )
            {
                if (argumentsList[i].list.Count > 0)
                {
                    TrumpVo _temp = TrumpLogic.GeneralActiveTrumpVo(argumentsList[i].list, 0);
                    // This is the same HP boost and full starting HP the player's creatures get in
                    // StartFight.
                    _temp.Hp += 50000;
                    _temp.CurHp = _temp.Hp;
                    _playerVo.AddLingBaoVO(_temp);
                }
            }
            _playerVo.SetUnbeatFlag();
            _playerVo.ModelLoadCallBack = display => playerCreateOver(display as PlayerDisplay);
            return _playerVo;
        }
    }
}
