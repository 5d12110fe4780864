/*
 * Holds the arena's state: the list of challengers, the hero picked, the opponent built from the
 * challenge reply and the count of new challenges. Every setter raises one of the UPDATE codes for
 * the views.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using Proto;

namespace Com.Game.Module.Arena
{
    public class ArenaMode : BaseMode<ArenaMode>
    {
        /// <summary>
        /// Compared with the current map id to tell whether the player is in the arena.
        /// </summary>
        public const uint ARENA_MAP = 60001;

        public readonly int UPDATE_RED_POINT = 1;
        public readonly int UPDATE_VS_PLAYER = 2;
        public readonly int UPDATE_CHALLENGERS = 3;

        public byte NewBeChallengedCount;
        public bool IsBattleEnd;

        public PlayerVo baseVsPlayerAttr { get; set; }
        public List<PCustomDataType.PHeroes> challengers = new List<PCustomDataType.PHeroes>();
        private PCustomDataType.PHeroes challenged;

        public override bool ShowTips
        {
            // The red point shows while any new challenge is unseen.
            get { return NewBeChallengedCount > 0; }
        }

        public void SetVsPlayer(HeroesChallengeBeginMsg_19_10 msg)
        {
            PlayerVo vo = new PlayerVo();
            // The opponent always gets this fixed id.
            vo.Id = uint.MaxValue;
            // Without a picked hero, the name, level, job and sex keep their defaults.
            if (challenged != null)
            {
                vo.Name = challenged.name;
                vo.Level = (int)challenged.level;
                vo.job = challenged.job;
                vo.sex = challenged.sex;
            }
            vo.WeaponId = msg.weapon;
            vo.fashionId = msg.fashion;
            vo.WingId = msg.wing;
            vo.WeaponStar = msg.weaponStar;
            vo.FashionStar = msg.fashionStar;
            vo.WingStar = msg.wingAwakeLevel;
            TrumpLogic.AddOtherTrumpList(vo, msg.trumpList);
            // Reads msg.role[0], so the reply needs at least one role entry.
            vo.setAttrByPBaseAttr(msg.role[0]);
            vo.SetSkillList(msg.skills);
            vo.fightCamp = 2;
            baseVsPlayerAttr = vo;
            // Reset so the new fight is counted as open again.
            IsBattleEnd = false;
            DataUpdate(UPDATE_VS_PLAYER);
        }

        public void RequestChallengers()
        {
            AppNet.gameNet.send(new MemoryStream(), 19, 2);
        }

        public void SetChallengers(List<PCustomDataType.PHeroes> list)
        {
            challengers = list;
            DataUpdate(UPDATE_CHALLENGERS);
        }

        public void Challenge(PCustomDataType.PHeroes hero)
        {
            // Stored before the request so the reply can name the opponent.
            challenged = hero;
            ulong roleId = hero.roleId;
            MemoryStream msdata = new MemoryStream();
            proto_util.writeULong(msdata, roleId);
            AppNet.gameNet.send(msdata, 19, 10);
        }

        public void SetNewBeChallenged(byte count)
        {
            NewBeChallengedCount = count;
            DataUpdate(UPDATE_RED_POINT);
        }
    }
}
