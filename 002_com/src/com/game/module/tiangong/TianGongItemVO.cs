/*
 * Pairs one server PTiangong record with the config rows it needs. Setting pvo stores the record
 * and calls update. update reloads the tiangong config, the grow-up rows for lvl and lvl+1, the
 * inlaid trump when its id changed, and the lock flag. Code that edits pvo fields in place must
 * call update itself.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.tiangong
{
    public class TianGongItemVO
    {
        public SysTianGongVo tiangongVO;
        public TrumpVo trumpVO;
        public SysTianGongGrowUpVo growUpVO;
        public SysTianGongGrowUpVo nextGrowUpVO;
        private PCustomDataType.PTiangong _pro;

        public bool isLock = true;

        public TianGongItemVO()
        {
        }

        public PCustomDataType.PTiangong pvo
        {
            get { return _pro; }
            set
            {
                _pro = value;
                update();
            }
        }

        public void update()
        {
            tiangongVO = BaseDataMgr.instance.GetSysTianGongVo(pvo.id);
            growUpVO = BaseDataMgr.instance.GetSysTiangongGrowUpVO(pvo.lvl);
            // A null nextGrowUpVO marks the top level; tiangongAddExp and the view both branch on
            // it.
            nextGrowUpVO = BaseDataMgr.instance.GetSysTiangongGrowUpVO(pvo.lvl + 1u);
            if(trumpVO == null || trumpVO.Id != pvo.trumpId)
            {
                trumpVO = Singleton<TrumpMode>.Instance.GetTrumpById(pvo.trumpId);
            }
            // Example: player level 40 with config lvl 45 gives true.
            isLock = MeVo.instance.Level < tiangongVO.lvl;
        }
    }
}
