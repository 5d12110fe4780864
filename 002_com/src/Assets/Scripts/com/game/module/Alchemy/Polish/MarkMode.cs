/*
 * Holds client-side mark state: the unembedded marks, the summon remaining time and price, and the
 * wakan amount. MarkControl calls its update methods with server replies. Each update changes this
 * state and calls DataUpdate so listeners can refresh: 13 for the mark list, 18 for wakan, and
 * READ after full list or summon updates. The lookup helpers read static tables through
 * BaseDataMgr for upgrade cost, hole open level and colored names.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using PCustomDataType;
using com.game.utils;
using com.game.consts;
using com.game.module.main;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class MarkMode : BaseMode<MarkMode>
    {
        public readonly int UPDATE_CODE_13 = 13;
        public readonly int UPDATE_CODE_18 = 18;

        //用来读取 服务器信息 已经读取，服务器信息已经更新 在需要使用共鸣珠时候监听
        public readonly int UPDATE_CODE_READ = 1;

        /// <summary>
        /// Lookups and removals match on equipId and act only on the first entry found.
        /// </summary>
        public List<PEquipMark> unEmbedMarks = new List<PEquipMark>();

        public ushort remainTime;

        public ushort price;

        public bool isMarkFree
        {
            get
            {
                // Free only when the price is 0 and open-state check 90 also passes; either alone
                // is not enough.
                return price == 0 && OpenLevelLimitManager.CheckOpenState(90);
            }
        }

        public uint wakan
        {
            private set; get;
        }

        public void setWakanValue(uint value)
        {
            this.wakan = value;
            DataUpdate(UPDATE_CODE_18);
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

        public void updateMarksInfo(Proto.SmeltMarksMsg_14_13 msg)
        {
            // Takes the message's list object itself, so later adds and removals here change that
            // same list.
            this.unEmbedMarks = msg.marks;
            this.remainTime = msg.remainTime;
            this.price = msg.price;
            DataUpdate(UPDATE_CODE_13);
            DataUpdate(UPDATE_CODE_READ);
        }

        public void summomMarkSucced(uint id,ushort markId,ushort remainTime,ushort price)
        {
            this.remainTime = remainTime;
            this.price = price;
            // The old entry for this equipment is dropped before adding the new one. If equip 7
            // held mark 3 and the reply gives markId 5, mark 3 is removed and mark 5 appended;
            // markId 0 leaves equip 7 with no entry.
            removeUnEmbedMarks(id);
            if (markId != 0)
            {
                PCustomDataType.PEquipMark m = new PCustomDataType.PEquipMark();
                m.equipId = id;
                m.markId = markId;
                this.unEmbedMarks.Add(m);
            }
            DataUpdate(UPDATE_CODE_13);
            DataUpdate(UPDATE_CODE_READ);
        }

        public void recycleMarkSucced(Proto.SmeltRecycleMarkMsg_14_15 msg)
        {
            removeUnEmbedMarks(msg.id);
            DataUpdate(UPDATE_CODE_13);
        }

        public void embedSucced(Proto.SmeltInlayMarkMsg_14_16 msg)
        {
            removeUnEmbedMarks(msg.id);
            DataUpdate(UPDATE_CODE_13);
        }

        public void markUpSucced()
        {
            DataUpdate(UPDATE_CODE_13);
        }

        /// <summary>
        /// 移除背包页显示的共鸣珠
        /// </summary>
        /// <param name="equipId"></param>
        private void removeUnEmbedMarks(uint equipId)
        {
            // Removes only the first match and stops, so the index shift from RemoveAt never skips
            // an element.
            for (int i = 0; i < unEmbedMarks.Count;i++ )
            {
                if (unEmbedMarks[i].equipId == equipId)
                {
                    unEmbedMarks.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 根据装备id，获取未镶嵌的共鸣珠
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public PEquipMark getUnEmbedMarksById(uint equipId)
        {
            foreach (PEquipMark value in unEmbedMarks)
            {
                if (equipId == value.equipId)
                {
                    return value;
                }
            }
            return null;
        }

        public int getMarkUpNeedWakan(PMarks pMark)
        {
            SysMarkVo sysMark = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMark.markId);
            SysMarkGrowUpVo sysMarkUp = BaseDataMgr.instance.GetDataById<SysMarkGrowUpVo>(pMark.lvl);
            // Quality 1 to 4 picks the matching column of the level row; any other quality falls
            // back to quality_4.
            switch (sysMark.quality)
            {
                case 1:
                    return sysMarkUp.quality_1;
                case 2:
                    return sysMarkUp.quality_2;
                case 3:
                    return sysMarkUp.quality_3;
                case 4:
                    return sysMarkUp.quality_4;
                default:
                    return sysMarkUp.quality_4;
            }
        }

        public int getMarkOpenLv(byte holeIndex)
        {
            // Unsigned arithmetic maps holeIndex 1 to row 91 and holeIndex 2 to row 92.
            return BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(91u + holeIndex - 1u).lvl;
        }

        public string getMarkNameWithColor(SysMarkVo sysMark)
        {
            // Quality is shifted up by one to become the color, so quality 1 is drawn with color
            // 2.
            return ColorUtils.GetEquipColor(sysMark.quality + 1, sysMark.name);
        }
    }
}
