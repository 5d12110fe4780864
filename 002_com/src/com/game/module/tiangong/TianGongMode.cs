/*
 * Holds the client's tiangong state: the server list, the selected item VO and derived totals.
 * updateAllFightPoint is the way to refresh totals. It first recounts active suits and their
 * bonus, then sums each entry's fightPoint plus that bonus. A suit is active when every trump id
 * in its config group is inlaid in some tiangong. The total's setter broadcasts only on change,
 * while the suit count's setter broadcasts every time. tiangongAddExp previews exp gains on the
 * item VO held by TianGongView.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Trump;
using System.Collections.Generic;

namespace com.game.module.tiangong
{
    public class TianGongMode : BaseMode<TianGongMode>
    {
        /// <summary>
        /// TianGongView reacts to TIANGONG_VO_UPDATE, TIANGONG_ALL_FIGHT_POINT_UPDATE and
        /// TIANGONG_SUIT_ACTIVE_NUM_UPDATE; the other ids are not handled there.
        /// </summary>
        public const int GET_TIANGONG_LIST = 5201;
        public const int TIANGONG_LEVEL_UP = 5202;
        public const int TIANGONG_VO_UPDATE = 5203;
        public const int TIANGONG_ALL_FIGHT_POINT_UPDATE = 5204;
        public const int TIANGONG_FIGHT_POINT_UPDATE = 5205;
        public const int TIANGONG_SUIT_ACTIVE_NUM_UPDATE = 5206;

        public const int LEVEL_MAX = 130;
        public static List<TRUMP_GROUP_TYPE> ConflictGrounTypeList = new List<TRUMP_GROUP_TYPE>() { TRUMP_GROUP_TYPE.NORMAL, TRUMP_GROUP_TYPE.FENG_YUN_BANG, TRUMP_GROUP_TYPE.ZiFuAttack, TRUMP_GROUP_TYPE.ZiFuDefense };
        public TianGongItemVO selectTianGongVO;
        public List<PCustomDataType.PTiangong> tiangongList = new List<PCustomDataType.PTiangong>();

        public static uint[] tiangongdan = new uint[] { 110100, 110101, 110102, 110103 };

        private uint _tiangongFightPoint;
        private uint suitFightPoint = 0;
        private uint _suitActiveNum;

        public TianGongMode()
        {
        }

        /// <summary>
        /// Each stored trumpId is resolved through TrumpMode, and the argument is compared with the
        /// resolved TrumpVo's trumpId, not with the stored id. Entries that resolve to null are
        /// skipped, and an empty list gives false.
        /// </summary>
        public bool checkHaveTrump(uint trumpId)
        {
            foreach (PCustomDataType.PTiangong tiangong in tiangongList)
            {
                TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(tiangong.trumpId);
                if(trump != null && trump.trumpId == trumpId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same search as checkHaveTrump, but it returns the first matching TrumpVo or null.
        /// </summary>
        public TrumpVo GetHaveTrump(uint trumpId)
        {
            foreach (PCustomDataType.PTiangong tiangong in tiangongList)
            {
                TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(tiangong.trumpId);
                if (trump != null && trump.trumpId == trumpId)
                {
                    return trump;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes only the local item VO; nothing is sent. Example, with the player above the
        /// item's level: threshold 100, exp 80, add 50. remain is 20, so 30 is left, lvl rises and
        /// exp resets to 0. If the next threshold is 120, the loop stops and exp ends at 30. At the
        /// top level, where nextGrowUpVO is null, exp just accumulates.
        /// </summary>
        public void tiangongAddExp(byte id,uint addExp)
        {
            TianGongItemVO vo = Singleton<TianGongView>.Instance.tiangongItemDic[id].itemVO;
            while (vo.nextGrowUpVO != null && (vo.growUpVO.exp <= (vo.pvo.exp + addExp)))
            {
                if (vo.pvo.lvl == MeVo.instance.Level)
                {//如果当前等级等于人物等级  不用等级也加满
                    vo.pvo.exp = (uint)(vo.growUpVO.exp - 1);
                    addExp = 0;
                    break;
                }
                else
                {
                    // update() after the level change loads the next threshold that the loop
                    // condition tests.
                    uint remain = (uint)(vo.growUpVO.exp - vo.pvo.exp);//刚好升级的经验
                    addExp -= remain;
                    vo.pvo.exp = 0;
                    vo.pvo.lvl += 1;
                    vo.update();
                }
            }
            vo.pvo.exp += addExp;
        }

        public uint tiangongFightPoint
        {
            get { return _tiangongFightPoint; }
            // The event fires only when the value really changes.
            set
            {
                if (value != _tiangongFightPoint)
                {
                    _tiangongFightPoint = value;
                    DataUpdateWithParam(TIANGONG_ALL_FIGHT_POINT_UPDATE, _tiangongFightPoint);
                }
            }
        }

        /// <summary>
        /// Linear search by id that returns the live list entry or null. Edits made through the
        /// result change tiangongList itself.
        /// </summary>
        public PCustomDataType.PTiangong getPTiangongVO(int id)
        {
            foreach (PCustomDataType.PTiangong vo in tiangongList)
            {
                if (vo.id == id)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the suitFightPoint left by the last updateSuitActiveNum, so it should run after
        /// that method, as updateAllFightPoint does.
        /// </summary>
        public uint getAllFightPoint()
        {
            uint rnt = 0;
            foreach (PCustomDataType.PTiangong vo in tiangongList)
            {
                rnt += vo.fightPoint;
            }
            rnt += suitFightPoint;
            return rnt;
        }

        public uint suitActiveNum
        {
            get { return _suitActiveNum; }
            // Unlike tiangongFightPoint, this broadcasts even when the value is unchanged.
            set
            {
                _suitActiveNum = value;
                DataUpdateWithParam(TIANGONG_SUIT_ACTIVE_NUM_UPDATE, _suitActiveNum);
            }
        }

        /// <summary>
        /// Both counters are reset first, so each call recounts from scratch. Example: two suits,
        /// one fully inlaid with fight_point 500, gives suitFightPoint 500 and a count of 1. A
        /// group that parses to no ids counts as active, because active starts true.
        /// </summary>
        public void updateSuitActiveNum()
        {
            suitFightPoint = 0;
            _suitActiveNum = 0;
            List<SysTianGongSuitVo> list = BaseDataMgr.instance.GetTianGongSuitList();
            foreach(SysTianGongSuitVo vo in list)
            {
                int[] trumpList = StringUtils.GetStringToInt(vo.group);
                bool active = true;
                foreach(int id in trumpList)
                {
                    // The && short-circuits, so once one id is missing, the remaining ids are not
                    // looked up.
                    active = active && checkHaveTrump((uint)id);
                }
                if (active)
                {
                    suitFightPoint += (uint)vo.fight_point;
                    _suitActiveNum++;
                }
            }

            // Going through the setter broadcasts the recounted value.
            suitActiveNum = _suitActiveNum;
        }

        public void updateAllFightPoint()
        {
            // Suits go first because getAllFightPoint adds suitFightPoint.
            updateSuitActiveNum();
            tiangongFightPoint = getAllFightPoint();
        }
    }
}
