/*
 * Keeps per-copy server info keyed by map id and claimed all-star phases keyed by group id. It
 * answers whether a copy is open, how many stars it has, whether a difficulty or section is
 * cleared, and which star boxes can be claimed. The dungeon tree comes from comma lists in
 * GetSysDungeonTree nodes. DicCopyTypeId flattens that tree once into each difficulty's group ids.
 * SetMapInfos and SetAllstars raise UPDATE_COPYS_INFO, which CopyDetailView listens to. It also
 * sends the sweep and reset requests.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本点数据：已开启副本的信息(8_3/8_2)、全星奖励领取情况(8_28)。
    /// 副本树：根(0)下为区域，区域下按 CopyType 顺序为普通/精英/困难组，组下为副本点。
    /// </summary>
    public class CopyPointMode : BaseMode<CopyPointMode>
    {
        public readonly int UPDATE_COPYS_INFO = 1;

        /// <summary>
        /// Holds the copy id that CopyDetailView shows. It is set before that view or CopyView
        /// opens.
        /// </summary>
        public uint selectedCopyPoint;
        public int fightNum;
        public bool bCopyInfoComplete;
        private readonly Dictionary<uint, PDungeonMapInfo> mapInfos = new Dictionary<uint, PDungeonMapInfo>();
        private readonly Dictionary<uint, PAllstarInfo> allstars = new Dictionary<uint, PAllstarInfo>();
        private Dictionary<CopyType, List<uint>> dicCopyTypeId;

        /// <summary>
        /// 各难度下，每个区域的副本组编号(按区域顺序)
        /// </summary>
        public Dictionary<CopyType, List<uint>> DicCopyTypeId
        {
            get
            {
                // The map is built on first access and cached for the life of this instance.
                if (dicCopyTypeId == null)
                {
                    dicCopyTypeId = new Dictionary<CopyType, List<uint>>();
                    foreach (string section in GroupCopies(0))
                    {
                        string[] groups = GroupCopies(uint.Parse(section));
                        // Position i in a section's list becomes key (CopyType)i. For example, a
                        // section listing groups 11,12,13 adds 11, 12 and 13 to the lists for
                        // types 0, 1 and 2.
                        for (int i = 0; i < groups.Length; i++)
                        {
                            if (!dicCopyTypeId.ContainsKey((CopyType)i))
                            {
                                dicCopyTypeId[(CopyType)i] = new List<uint>();
                            }
                            dicCopyTypeId[(CopyType)i].Add(uint.Parse(groups[i]));
                        }
                    }
                }
                return dicCopyTypeId;
            }
        }

        public void SetMapInfos(List<PDungeonMapInfo> list)
        {
            foreach (PDungeonMapInfo info in list)
            {
                // Entries are overwritten by map id, and copies absent from the list keep their
                // old info.
                mapInfos[info.mapid] = info;
            }
            DataUpdate(UPDATE_COPYS_INFO);
        }

        public void SetAllstars(List<PAllstarInfo> list)
        {
            foreach (PAllstarInfo info in list)
            {
                allstars[info.groupid] = info;
            }
            DataUpdate(UPDATE_COPYS_INFO);
        }

        public void AddAllstar(PAllstarInfo info)
        {
            PAllstarInfo old;
            if (allstars.TryGetValue(info.groupid, out old))
            {
                // Phases for a group already known are appended to its record. No update is raised
                // here.
                old.info.AddRange(info.info);
            }
            else
            {
                allstars[info.groupid] = info;
            }
        }

        public PDungeonMapInfo GetPointInfo(uint copyId)
        {
            PDungeonMapInfo info;
            mapInfos.TryGetValue(copyId, out info);
            return info;
        }

        public bool IsOpendCopy(uint copyId)
        {
            return mapInfos.ContainsKey(copyId);
        }

        /// <summary>
        /// 未开启为 -1，否则为通关星数(0 为未通关)
        /// </summary>
        public int GetStarNum(uint copyId)
        {
            PDungeonMapInfo info = GetPointInfo(copyId);
            return info == null ? -1 : info.grade;
        }

        private static string[] GroupCopies(uint copyTypeId)
        {
            // Looks up the tree node and splits its list by commas into child ids.
            return StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(copyTypeId).list, ',');
        }

        private bool TypeIsOpen(CopyType type)
        {
            List<uint> groups;
            // A difficulty counts as open when the first copy of its first group is open.
            return DicCopyTypeId.TryGetValue(type, out groups) && groups.Count > 0 && IsOpendCopy(uint.Parse(GroupCopies(groups[0])[0]));
        }

        public bool CopyEliteIsOpen()
        {
            return TypeIsOpen(CopyType.Elite);
        }

        public bool CopyHardIsOpen()
        {
            return TypeIsOpen(CopyType.Hard);
        }

        /// <summary>
        /// 该难度下最后一个已开启副本所在的区域
        /// </summary>
        public uint getSectionIdByProgress(CopyType type)
        {
            uint section = 0;
            List<uint> groups;
            if (DicCopyTypeId.TryGetValue(type, out groups))
            {
                foreach (uint group in groups)
                {
                    // A zero section is replaced by the current group's parent, which sets a
                    // default from the first group. Each later group whose first copy is open
                    // moves the result on. For example, if the first copies of groups A and B are
                    // open but C's is not, the result is B's parent. A type with no entry gives 0.
                    if (IsOpendCopy(uint.Parse(GroupCopies(group)[0])) || section == 0)
                    {
                        section = (uint)BaseDataMgr.instance.GetSysDungeonTree(group).parentId;
                    }
                }
            }
            return section;
        }

        public bool sectionAllCopyClear(uint sectionId, CopyType type, int star)
        {
            string[] groups = GroupCopies(sectionId);
            // A section with no group for this difficulty does not count as cleared.
            if ((int)type >= groups.Length)
            {
                return false;
            }
            foreach (string copy in GroupCopies(uint.Parse(groups[(int)type])))
            {
                // Each copy needs strictly more than star stars. With star 2, only three-star
                // copies pass, and an unopened copy (-1) fails.
                if (GetStarNum(uint.Parse(copy)) <= star)
                {
                    return false;
                }
            }
            return true;
        }

        public int getSectionTotalStars(uint copyTypeId)
        {
            int total = 0;
            foreach (string copy in GroupCopies(copyTypeId))
            {
                // Unopened copies count as 0 rather than -1.
                total += System.Math.Max(0, GetStarNum(uint.Parse(copy)));
            }
            return total;
        }

        public StringUtils.SingleKeyAndKeyPairArrayData getStarRewradInfo(uint copyTypeId, int phase)
        {
            // phase is a zero-based index into the parsed allstars list.
            return StringUtils.GetGetSingleKeyAndKeyPairArrayList(BaseDataMgr.instance.GetSysDungeonTree(copyTypeId).allstars)[phase];
        }

        /// <summary>
        /// 全星宝箱：已领(8_28 的领取记录)、星数够、不够
        /// </summary>
        public List<CopyBoxAwardStatus> getStarAwardStatusList(uint copyTypeId)
        {
            List<CopyBoxAwardStatus> list = new List<CopyBoxAwardStatus>();
            int stars = getSectionTotalStars(copyTypeId);
            PAllstarInfo info;
            allstars.TryGetValue(copyTypeId, out info);
            List<StringUtils.SingleKeyAndKeyPairArrayData> phases = StringUtils.GetGetSingleKeyAndKeyPairArrayList(BaseDataMgr.instance.GetSysDungeonTree(copyTypeId).allstars);
            for (int i = 0; i < phases.Count; i++)
            {
                // Claimed phases are stored one-based, so list position i checks for byte i + 1.
                // An unclaimed box compares the section's total stars with the phase's key, so 20
                // stars against key 18 gives Enough.
                if (info != null && info.info.Contains((byte)(i + 1)))
                {
                    list.Add(CopyBoxAwardStatus.Get);
                }
                else
                {
                    list.Add(stars >= int.Parse(phases[i].key) ? CopyBoxAwardStatus.Enough : CopyBoxAwardStatus.NotEnough);
                }
            }
            return list;
        }

        /// <summary>
        /// 进入副本的前置任务已完成(或不需要)
        /// </summary>
        public bool takePreTask(uint copyId)
        {
            int preTask = BaseDataMgr.instance.GetMapVo(copyId).pre_taskid;
            // Returns true when no pre-task is set, when there is no current main task, or when
            // the current main task id is at least pre_taskid. For example, pre_taskid 1005 with
            // current task 1004 gives false.
            return preTask == 0 || Singleton<com.game.module.Task.TaskModel>.Instance.CurrentMainTaskVo == null
                || Singleton<com.game.module.Task.TaskModel>.Instance.CurrentMainTaskVo.TaskId >= preTask;
        }

        public bool preMapFinished(uint copyId)
        {
            foreach (string map in StringUtils.GetValueListFromString(BaseDataMgr.instance.GetMapVo(copyId).pre_mapid, ','))
            {
                // Entries of 0 are skipped. Every other listed map must be opened with at least
                // one star.
                if (map != "0" && GetStarNum(uint.Parse(map)) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        public void ApplyFastFight(uint copyId, byte count)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, copyId);
            proto_util.writeUByte(ms, count);
            AppNet.gameNet.send(ms, 8, 15);
        }

        public void ResetCopyCount(uint copyId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, copyId);
            AppNet.gameNet.send(ms, 8, 25);
        }
    }
}
