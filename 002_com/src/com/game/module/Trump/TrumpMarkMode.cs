/*
 * Holds client-side mark state: wakan total, summon price and remaining count. It turns server
 * outcomes into DataUpdate codes for listeners. Success handlers look up the TrumpVo by id and
 * call setUnEmbedMarks. A summon stores the new mark id, while recycle and inlay pass 0. The
 * remaining methods are read-only lookups into config tables for hole unlock levels, upgrade cost
 * and coloured names.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Role;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using Proto;

    internal class TrumpMarkMode : BaseMode<TrumpMarkMode>
    {
        /// <summary>
        /// Update codes passed to DataUpdate. TrumpMarkView reacts only to UPDATE_ALL and
        /// UPDATE_WAKAN.
        /// </summary>
        public readonly int UPDATE_ALL = 13;
        public readonly int UPDATE_RED = 1;
        public readonly int UPDATE_WAKAN = 0x12;
        /// <summary>
        /// price and remainTime are written only by updateMarksInfo.
        /// </summary>
        public ushort price;
        public ushort remainTime;

        public TrumpMarkMode()
        {
        }

        /// <summary>
        /// Inlay and recycle both clear the trump's unembedded mark with 0 before refreshing
        /// everything.
        /// </summary>
        public void embedSucced(TrumpInlayMarkMsg_38_30 msg)
        {
            TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(msg.id);
            trumpById.setUnEmbedMarks(0);
            base.DataUpdate(this.UPDATE_ALL);
        }

        /// <summary>
        /// Quality is shifted up by one before the colour lookup, so a quality-1 mark is coloured
        /// as equipment quality 2.
        /// </summary>
        public string getMarkNameWithColor(SysTrumpMarkVo sysMark)
        {
            return ColorUtils.GetEquipColor(sysMark.quality + 1, sysMark.name);
        }

        /// <summary>
        /// Hole indexes map to guide-limit rows starting at 101: hole 1 reads row 101 and hole 6
        /// reads row 106. The result is that row's required level.
        /// </summary>
        public int getMarkOpenLv(byte holeIndex)
        {
            SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) ((101 + holeIndex) - 1));
            return dataById.lvl;
        }

        /// <summary>
        /// The cost row is keyed by the mark's current level and the column by its quality. For
        /// example, a quality-2 mark at level 3 returns row 3's quality_2. Any quality outside 1–4
        /// falls back to quality_4.
        /// </summary>
        public int getMarkUpNeedWakan(PTrumpMark pMark)
        {
            SysTrumpMarkVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);
            SysTrumpMarkGrowUpVo vo2 = BaseDataMgr.instance.GetDataById<SysTrumpMarkGrowUpVo>(pMark.lvl);
            switch (dataById.quality)
            {
                case 1:
                    return vo2.quality_1;

                case 2:
                    return vo2.quality_2;

                case 3:
                    return vo2.quality_3;

                case 4:
                    return vo2.quality_4;
            }
            return vo2.quality_4;
        }

        public void markUpSucced()
        {
            base.DataUpdate(this.UPDATE_ALL);
        }

        public void recycleMarkSucced(TrumpRecycleMarkMsg_38_29 msg)
        {
            TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(msg.id);
            trumpById.setUnEmbedMarks(0);
            base.DataUpdate(this.UPDATE_ALL);
        }

        public void setWakanValue(uint value)
        {
            this.wakan = value;
            base.DataUpdate(this.UPDATE_WAKAN);
        }

        /// <summary>
        /// Raises UPDATE_ALL first, then UPDATE_RED, matching updateMarksInfo.
        /// </summary>
        public void summomMarkSucced(uint id, ushort markId)
        {
            TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(id);
            trumpById.setUnEmbedMarks(markId);
            base.DataUpdate(this.UPDATE_ALL);
            base.DataUpdate(this.UPDATE_RED);
        }

        public void updateMarksInfo(TrumpMarksInfoMsg_38_27 msg)
        {
            this.remainTime = msg.remainTime;
            this.price = msg.price;
            base.DataUpdate(this.UPDATE_ALL);
            base.DataUpdate(this.UPDATE_RED);
        }

        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        /// <summary>
        /// True only when the price is zero and the open-state check for id 100 passes. A zero
        /// price alone is not enough.
        /// </summary>
        public bool isMarkFree
        {
            get
            {
                return ((this.price == 0) && OpenLevelLimitManager.CheckOpenState(100, false));
            }
        }

        /// <summary>
        /// Written only through setWakanValue, so every change raises UPDATE_WAKAN.
        /// </summary>
        public uint wakan { get; private set; }
    }
}
