using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using Proto;

namespace Com.Game.Module.Arena
{
    public class ArenaMode : BaseMode<ArenaMode>
    {
        public const uint ARENA_MAP = 60001;

        public readonly int UPDATE_RED_POINT = 1;
        public readonly int UPDATE_VS_PLAYER = 2;

        public byte NewBeChallengedCount;
        public bool IsBattleEnd;

        public PlayerVo baseVsPlayerAttr { get; set; }

        public override bool ShowTips
        {
            get { return NewBeChallengedCount > 0; }
        }

        public void SetVsPlayer(HeroesChallengeBeginMsg_19_10 msg)
        {
            PlayerVo vo = new PlayerVo();
            vo.Id = uint.MaxValue;
            vo.WeaponId = msg.weapon;
            vo.fashionId = msg.fashion;
            vo.WingId = msg.wing;
            vo.WeaponStar = msg.weaponStar;
            vo.FashionStar = msg.fashionStar;
            vo.WingStar = msg.wingAwakeLevel;
            TrumpLogic.AddOtherTrumpList(vo, msg.trumpList);
            vo.setAttrByPBaseAttr(msg.role[0]);
            vo.SetSkillList(msg.skills);
            vo.fightCamp = 2;
            baseVsPlayerAttr = vo;
            IsBattleEnd = false;
            DataUpdate(UPDATE_VS_PLAYER);
        }

        public void SetNewBeChallenged(byte count)
        {
            NewBeChallengedCount = count;
            DataUpdate(UPDATE_RED_POINT);
        }
    }
}
