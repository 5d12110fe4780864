/*
 * Holds the state for the floor-challenge mode: the server's info message for the floor being
 * viewed, the opponent's stats built from it, and the flags for the countdown and the end of
 * battle. UpdateChallengeInfo copies the first defender into two PlayerVo objects, and BuyNum and
 * UpdateBuyNum handle buying extra daily challenges, which raises UPDATE_BUY_NUM for the view. In
 * the arena, CountdownArena plays an intro effect with input locked and sets _isStarted when it
 * ends. setChallenger and SendHpToServer then depend on that flag, and SendChallengeResult reports
 * the outcome for curLayer unless IsBattleEnd is already set.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.test;

using Com.Game.Module.Trump;
using UnityEngine;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.module.ShenMoDian
{
    public class ShenMoDianMode : BaseMode<ShenMoDianMode>
    {
        public const int UPDATE_INFO = 1001;
        public const int UPDATE_BUY_NUM = 1002;

        /// <summary>
        /// CHALLENGE_NUM_MAX is the ceiling for infoMsg.countMax: BuyNum derives the purchase index
        /// from it, and the view hides its add button once countMax reaches it.
        /// </summary>
        public const int CHALLENGE_NUM_MAX = 10; //每天挑战次数最大值
        public const int CHALLENGE_BUY_NUM_MAX = 5;//每天购买挑战次数最大值

        public Proto.ChallengeGodInfoMsg_64_1 infoMsg;

        public Proto.ChallengeGodResultMsg_64_2 ResultMsg;

        /// <summary>
        /// The arena display whose AI is switched on when the countdown ends and whose HP and pet
        /// HP SendHpToServer reports.
        /// </summary>
        private PlayerDisplay challenger;
        PlayerVo _vsPlayerAttr = new PlayerVo(); //挑战对方玩家属性
        public PlayerVo vsPlayerAttr
        {
            get { return _vsPlayerAttr; }
        }

        //请求挑战对方信息时，保存替身信息
        public PlayerVo baseVsPlayerAttr { get; set; } //挑战对方玩家属性

        /// <summary>
        /// Price of each extra challenge, indexed by how many have already been bought.
        /// </summary>
        private int[] buyNumCost = new int[] { 10, 20, 30, 40, 50 };

        private bool _isStarted;
        private bool _isBattleEnd;

        public bool IsBattleEnd
        {
            get { return _isBattleEnd; }
            set { _isBattleEnd = value; }
        }

        public void BuyNum()
        {
            // Purchases made so far are countMax minus the base 5 (CHALLENGE_NUM_MAX minus
            // CHALLENGE_BUY_NUM_MAX). For example, countMax 5 gives index 0 and a price of 10, and
            // countMax 9 gives index 4 and a price of 50.
            int index = CHALLENGE_BUY_NUM_MAX - (CHALLENGE_NUM_MAX - Singleton<ShenMoDianMode>.Instance.infoMsg.countMax);
            // At countMax 10 the index is 5, past the last price, so no dialog is shown.
            if (index >= buyNumCost.Length)
            {
                return;
            }
            // The prompt is two localized pieces with the price between them; only OK sends the
            // purchase request.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ShenMoDianMode_100") + buyNumCost[index] +
                LanguageManager.GetWord("ShenMoDianMode_200"), "OK_CANCEL", delegate()
            {
                Singleton<ShenMoDianControl>.Instance.ReqBuyNum();
            }, NGUIText.Alignment.Automatic);
        }

        public void UpdateBuyNum(byte max)
        {
            // Only countMax is replaced; count and the rest of infoMsg stay as they were.
            infoMsg.countMax = max;
            DataUpdate(UPDATE_BUY_NUM);
        }

        public void UpdateChallengeInfo(Proto.ChallengeGodInfoMsg_64_1 msg)
        {
            // The message is stored even when no opponent is built, so the view can still show an
            // empty or already-passed floor.
            infoMsg = msg;
            // Opponent objects are rebuilt only when a defender exists and the viewed floor is the
            // player's current floor; otherwise the previous opponent is kept.
            if (infoMsg.defendRole.Count > 0 && infoMsg.layer == infoMsg.curLayer)
            {
                PCustomDataType.PChallengeGodRole pAttr = infoMsg.defendRole[0];
                _vsPlayerAttr = new PlayerVo();
                baseVsPlayerAttr = new PlayerVo();

                _vsPlayerAttr.job = baseVsPlayerAttr.job = pAttr.job;
                _vsPlayerAttr.Id = baseVsPlayerAttr.Id = 0xFFFFffff;
                _vsPlayerAttr.Name = baseVsPlayerAttr.Name = pAttr.name;
                _vsPlayerAttr.sex = baseVsPlayerAttr.sex = pAttr.sex;
                _vsPlayerAttr.Level = baseVsPlayerAttr.Level = pAttr.lvl;
                //wuqiId
                _vsPlayerAttr.WeaponId = baseVsPlayerAttr.WeaponId = pAttr.weapon;
                //huanzhuangId
                _vsPlayerAttr.fashionId = baseVsPlayerAttr.fashionId = pAttr.fashion;
                //chibangId
                _vsPlayerAttr.WingId = baseVsPlayerAttr.WingId = pAttr.wing;

                _vsPlayerAttr.WeaponStar = baseVsPlayerAttr.WeaponStar = pAttr.weaponStar;
                _vsPlayerAttr.FashionStar = baseVsPlayerAttr.FashionStar = pAttr.fashionStar;
                _vsPlayerAttr.WingStar = baseVsPlayerAttr.WingStar = pAttr.wingAwakeLvl;

                _vsPlayerAttr.SetSkillList(pAttr.skills);
                baseVsPlayerAttr.SetSkillList(pAttr.skills);

                // Only pets with HP above zero are handed to the opponent, so pets already beaten
                // in an earlier attempt do not come back.
                List<PCustomDataType.PTrumpSetInfo> _sets = new List<PCustomDataType.PTrumpSetInfo>();
                for (int i = 0; i < pAttr.trumpList.Count; i++)
                {
                    if (pAttr.trumpList[i].hp > 0)
                    {
                        _sets.Add(pAttr.trumpList[i]);
                    }
                }

                // The check is on the unfiltered list, so if every pet has zero HP an empty list
                // is still passed.
                if (pAttr.trumpList.Count > 0)
                {
                    TrumpLogic.AddOtherTrumpList(_vsPlayerAttr, _sets);
                }
                PCustomDataType.PBaseAttr pAttrData1 = pAttr.attr;
                _vsPlayerAttr.FightPoint = baseVsPlayerAttr.FightPoint = pAttrData1.fightPoint;
                _vsPlayerAttr.CurHp = baseVsPlayerAttr.CurHp = pAttrData1.hpCur;
                _vsPlayerAttr.Hp = baseVsPlayerAttr.Hp = pAttrData1.hpFull;
                _vsPlayerAttr.CurMp = baseVsPlayerAttr.CurMp = pAttrData1.mpCur;
                _vsPlayerAttr.AttGold = baseVsPlayerAttr.AttGold = pAttrData1.attGold;
                _vsPlayerAttr.AttWood = baseVsPlayerAttr.AttWood = pAttrData1.attWood;
                _vsPlayerAttr.AttWater = baseVsPlayerAttr.AttWater = pAttrData1.attWater;
                _vsPlayerAttr.AttFire = baseVsPlayerAttr.AttFire = pAttrData1.attFire;
                _vsPlayerAttr.AttEarth = baseVsPlayerAttr.AttEarth = pAttrData1.attEarth;
                _vsPlayerAttr.DefGold = baseVsPlayerAttr.DefGold = pAttrData1.defGold;
                _vsPlayerAttr.DefWood = baseVsPlayerAttr.DefWood = pAttrData1.defWood;
                _vsPlayerAttr.DefWater = baseVsPlayerAttr.DefWater = pAttrData1.defWater;
                _vsPlayerAttr.DefFire = baseVsPlayerAttr.DefFire = pAttrData1.defFire;
                _vsPlayerAttr.DefEarth = baseVsPlayerAttr.DefEarth = pAttrData1.defEarth;
                _vsPlayerAttr.Mp = baseVsPlayerAttr.Mp = pAttrData1.mpFull;
                _vsPlayerAttr.Att = baseVsPlayerAttr.Att = pAttrData1.att;
                _vsPlayerAttr.Def = baseVsPlayerAttr.Def = pAttrData1.def;
                _vsPlayerAttr.Hit = baseVsPlayerAttr.Hit = pAttrData1.hit;
                _vsPlayerAttr.Dodge = baseVsPlayerAttr.Dodge = (int)pAttrData1.dodge;
                _vsPlayerAttr.Crit = baseVsPlayerAttr.Crit = pAttrData1.crit;
                _vsPlayerAttr.Flex = baseVsPlayerAttr.Flex = pAttrData1.flex;
                _vsPlayerAttr.HurtRe = baseVsPlayerAttr.HurtRe = pAttrData1.hurtRe;
                _vsPlayerAttr.Speed = baseVsPlayerAttr.Speed = pAttrData1.speed;
                //战斗群组
                _vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = 2;
                _vsPlayerAttr.HurtAdd = baseVsPlayerAttr.HurtAdd = pAttrData1.hurtRatio;
            }
        }

        private float nextTime = 0f;

        /// <summary>
        /// Throttled to one HP report every 5 seconds; force skips the wait. The next slot is
        /// booked before the map check, so time off this map still uses up the interval.
        /// </summary>
        public void Update(bool force = false)
        {
            if (UnityEngine.Time.time > nextTime || force)
            {
                nextTime = UnityEngine.Time.time + 5.0f;
                if (!AppMap.Instance.mapParser.IsShenMoDian)
                {
                    return;
                }

                SendHpToServer();
            }
        }

        public void CountdownArena()
        {
            // Cleared first, so SendHpToServer stays silent and a newly set challenger stays idle
            // until the intro effect finishes.
            _isStarted = false;
            Singleton<com.game.module.map.MapControl>.Instance.doUICamera(false);
            com.game.module.map.MapMode.DisableInput = true;
            EffectMgr.Instance.CreateUIEffect("30021",
                Vector3.zero,
                delegate()
                {
                    _isStarted = true;
                    if (challenger != null)
                    {
                        challenger.Controller.AiController.SetAi(true);
                    }
                    Singleton<com.game.module.map.MapControl>.Instance.doUICamera(true);
                    com.game.module.map.MapMode.DisableInput = false;
                    // Runs only when the effect's callback fires; that same callback is the only
                    // place that turns on the challenger's AI.
                    Singleton<BattleView>.Instance.CheckContinueEntrust(false, 0);
                });

            // Fallback: if the effect has not finished within 5 seconds, camera and input are
            // restored, but _isStarted stays false, so AI and HP reports remain off.
            vp_Timer.In(5f, delegate
            {
                if (!_isStarted)
                {
                    Singleton<com.game.module.map.MapControl>.Instance.doUICamera(true);
                    com.game.module.map.MapMode.DisableInput = false;
                }
            }, null);
        }

        /// <summary> 记录角色类 </summary>
        public void setChallenger(PlayerDisplay roleDisplay)
        {
            challenger = roleDisplay;
            if (challenger == null)
            {
                return;
            }
            // A challenger registered before the countdown ends is kept idle, and CountdownArena
            // enables it later; one registered afterwards gets AI at once.
            if (_isStarted)
            {
                challenger.Controller.AiController.SetAi(true);
            }
            else
            {
                challenger.Controller.AiController.SetAi(false);
            }
        }

        public void SendChallengeResult(byte result)
        {
            // IsBattleEnd is only set from outside; once true, later results are dropped.
            if (_isBattleEnd)
            {
                return;
            }
            MemoryStream msg = new MemoryStream();
            // The result is sent for curLayer, the player's current floor, not for the floor shown
            // in the view.
            Proto.Module_64.write_64_2(msg, infoMsg.curLayer, result);
            AppNet.gameNet.send(msg, 64, 2);

            Singleton<com.game.module.map.MapControl>.Instance.CanChangeBody = false;
        }

        public void SendHpToServer()
        {
            if (_isStarted && challenger != null)
            {
                PlayerVo rd = challenger.GetMeVoByType<PlayerVo>();
                // A defeated or missing challenger sends nothing, so the last reported HP is never
                // overwritten with zero here.
                if (rd == null || rd.CurHp == 0)
                {
                    return;
                }
                List<TrumpVo> list = rd.lingBaoList;

                List<PCustomDataType.PChallengeGodPetHp> pets = new List<PCustomDataType.PChallengeGodPetHp>();
                // One entry per pet, tagged with group and set so the server can match it to the
                // defender's pet slots.
                for (int i = 0; i < list.Count; i++)
                {
                    PCustomDataType.PChallengeGodPetHp pet = new PCustomDataType.PChallengeGodPetHp();
                    pet.hp = (uint)list[i].CurHp;
                    pet.group = list[i].group;
                    pet.set = list[i].set;
                    pets.Add(pet);
                }

                MemoryStream msg = new MemoryStream();
                Proto.Module_64.write_64_4(msg, rd.CurHp, pets);
                AppNet.gameNet.send(msg, 64, 4);
            }
        }
    }
}
