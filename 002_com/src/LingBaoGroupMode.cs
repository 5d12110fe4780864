/*
 * Holds the player's spirit-treasure team layouts, keyed by group type, and converts them to and
 * from the 38_14 protocol messages. setGroupData turns a server message into a LingBaoGroupVO
 * through createGroupVo, stores it in groupDic, and calls DataUpdate with the group type as the
 * code. GetGroupPTrumpSetList does the reverse, turning a stored layout back into PTrumpSet
 * entries. Every layout is a 2×2 grid of slots, and groupConfig mirrors that shape. initConfig has
 * to run before createGroupVo, because createGroupVo indexes into groupConfig.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using Proto;
using com.game.Public.Message;
using com.game.manager;

public class LingBaoGroupMode : BaseMode<LingBaoGroupMode>
{
    public const int UPDATE_PET_GROUP = 9001;

    public const int groupNum = 2;
    public const int groupItemNum = 2;
    public List<List<TrumpVo>> PetGroup = new List<List<TrumpVo>>();
    public int nowPetGroup = -1;
    public List<TrumpVo> lingbaoVoList = new List<TrumpVo>();
    public List<TrumpVo> trumpVoList = new List<TrumpVo>();

    public Dictionary<TRUMP_GROUP_TYPE, LingBaoGroupVO> groupDic = new Dictionary<TRUMP_GROUP_TYPE, LingBaoGroupVO>();
    public List<List<LingBaoGroupConfigVO>> groupConfig = new List<List<LingBaoGroupConfigVO>>();

    public LingBaoGroupMode()
    {
    }
    /// <summary>
    /// Maps a 1-based group and set to a flat 0-based slot index. For example, group 2 and set 1
    /// give (2-1)*2+(1-1)=2, so the four slots map to 0..3.
    /// </summary>
    public static int GetGroupIndex(byte group, byte set)
    {
        return (group - 1) * groupItemNum + (set - 1);
    }

    public void initConfig()
    {//初始化灵宝组队配置
        // This stores a null Temp entry, so groupDic.ContainsKey(Temp) is true from the start even
        // though no layout has been made yet.
        Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.Temp] = null;

        groupConfig.Add(new List<LingBaoGroupConfigVO>());
        groupConfig.Add(new List<LingBaoGroupConfigVO>());

        // Each group gets one config per set, in the same 2×2 order as the slots. Only the first
        // slot's config has an empty label.
        groupConfig[0].Add(new LingBaoGroupConfigVO(9, string.Empty));
        groupConfig[0].Add(new LingBaoGroupConfigVO(45, LanguageManager.GetWord("LingBaoGroupMode_100")));
        groupConfig[1].Add(new LingBaoGroupConfigVO(50, LanguageManager.GetWord("LingBaoGroupMode_200")));
        groupConfig[1].Add(new LingBaoGroupConfigVO(55, LanguageManager.GetWord("LingBaoGroupMode_300")));
    }

    public void initAllVO()
    {
        lingbaoVoList = Singleton<TrumpMode>.Instance.GetAllLingBao();
        trumpVoList = Singleton<TrumpMode>.Instance.GetAllTrump(false);
    }

    /// <summary>
    /// Builds a fresh 2×2 grid, then overwrites only the slots named in activeList. Any slot not
    /// named keeps the values set by its constructor. ts.group and ts.set are 1-based and must be 1
    /// or 2, or the grid lookup goes out of range.
    /// </summary>
    public LingBaoGroupVO createGroupVo(TrumpActiveMsg_38_14 msg)
    {
        LingBaoGroupVO groupVO = new LingBaoGroupVO();
        List<List<LingBaoGroupItemVO>> group = new List<List<LingBaoGroupItemVO>>();
        group.Add(new List<LingBaoGroupItemVO>());
        group.Add(new List<LingBaoGroupItemVO>());

        group[0].Add(new LingBaoGroupItemVO((TRUMP_GROUP_TYPE)msg.type, 1, 1));
        group[0].Add(new LingBaoGroupItemVO((TRUMP_GROUP_TYPE)msg.type, 1, 2));

        group[1].Add(new LingBaoGroupItemVO((TRUMP_GROUP_TYPE)msg.type, 2, 1));
        group[1].Add(new LingBaoGroupItemVO((TRUMP_GROUP_TYPE)msg.type, 2, 2));

        groupVO.group = group;
        groupVO.groupType = (TRUMP_GROUP_TYPE)msg.type;

        //灵宝id列表
        foreach (PCustomDataType.PTrumpSet ts in msg.activeList)
        {
            // Entries with no ids are skipped, so their slot stays as the constructor left it.
            if (ts.list == null || ts.list.Count == 0)
                continue;

            LingBaoGroupItemVO item = group[ts.group - 1][ts.set - 1];
            item.groupType = (TRUMP_GROUP_TYPE)msg.type;
            item.group = ts.group;
            item.set = ts.set;
            item.config = groupConfig[ts.group - 1][ts.set - 1];
            // The first id in each set is the spirit treasure itself. All the following ids are
            // its attached trumps.
            item.lingbaoID = ts.list[0].id;
            item.trumpIDList = new List<uint>();
            for (int n = 1; n < ts.list.Count; n++)
		    {
                item.trumpIDList.Add(ts.list[n].id);
		    }
        }

        //别人的天赋列表
        groupVO.theirTrumpDic = new Dictionary<uint, PCustomDataType.PTrump>();
        foreach (PCustomDataType.PTrump tt in msg.theirTrump)
		{
            groupVO.theirTrumpDic[tt.id] = tt;

            // Other players' trumps are also added to TrumpChoiceMode.rentList, but only when an
            // entry with that id is not already there. This keeps repeated messages from adding
            // duplicates.
            if(Singleton<TrumpChoiceMode>.Instance.findPTrumpById(tt.id,Singleton<TrumpChoiceMode>.Instance.rentList) == null)
                Singleton<TrumpChoiceMode>.Instance.rentList.Add(tt);
		}

        //灵宝hp
        groupVO.hpData = new Dictionary<uint, uint>();
        foreach (PCustomDataType.PKeyValue kv in msg.petHpInfo)
        {
            groupVO.hpData[kv.key] = kv.val;
        }

        return groupVO;
    }

    public void setGroupData(TrumpActiveMsg_38_14 msg)
    {
        TRUMP_GROUP_TYPE type = (TRUMP_GROUP_TYPE)msg.type;
        // This replaces any existing layout of this type. The group type is then passed as the
        // update code, which is the value the panel compares with its own type.
        groupDic[type] = createGroupVo(msg);

        DataUpdate((int)type);
    }

    public List<PCustomDataType.PTrumpSet> GetGroupPTrumpSetList(TRUMP_GROUP_TYPE type)
    {
        // The groupDic indexer throws if the type was never stored. A stored null, such as the
        // initial Temp entry, gives back an empty list.
        LingBaoGroupVO groupMsg = groupDic[type];
        return GetGroupPTrumpSetList(groupMsg);
    }

    /// <summary>
    /// Builds the reverse of createGroupVo. Each occupied slot becomes one PTrumpSet, with group
    /// and set taken from the slot's position in the grid. The spirit treasure comes first in the
    /// list, followed by its trumps.
    /// </summary>
    public List<PCustomDataType.PTrumpSet> GetGroupPTrumpSetList(LingBaoGroupVO vo)
    {
        List<PCustomDataType.PTrumpSet> rsp = new List<PCustomDataType.PTrumpSet>();
        if (vo == null)
        {
            return rsp;
        }
        for (int g = 0; g < vo.group.Count; g++)
        {
            List<LingBaoGroupItemVO> groupItem = vo.group[g];
            for (int s = 0; s < groupItem.Count; s++)
            {
                LingBaoGroupItemVO itemVO = groupItem[s];
                // Slots with lingbaoID 0 count as empty and are left out of the result.
                if (itemVO.lingbaoID == 0)
                {
                    continue;
                }
                PCustomDataType.PTrumpSet ts = new PCustomDataType.PTrumpSet();
                ts.group = (byte)(g + 1);
                ts.set = (byte)(s + 1);
                ts.list = new List<PCustomDataType.PActiveTrump>();
                PCustomDataType.PActiveTrump pat = new PCustomDataType.PActiveTrump();
                pat.id = itemVO.lingbaoID;
                pat.self = 1;
                ts.list.Add(pat);
                foreach (var id in itemVO.trumpIDList)
                {
                    PCustomDataType.PActiveTrump pat_ = new PCustomDataType.PActiveTrump();
                    pat_.id = id;
                    // A trump is marked self=1 when TrumpMode knows its id, and self=0 otherwise.
                    if (Singleton<TrumpMode>.Instance.GetTrumpById(id) != null)
                    {
                        pat_.self = 1;
                    }
                    else
                    {
                        pat_.self = 0;
                    }
                    ts.list.Add(pat_);
                }
                rsp.Add(ts);
            }
        }
        return rsp;
    }

    /// <summary>
    /// Opens every slot in the groups before `group`. In group `group` itself, only the first `set`
    /// slots open. For example, group=2 and set=1 opens both slots of group 0 and slot 0 of group
    /// 1, and closes slot 1 of group 1. Groups after `group` are not touched.
    /// </summary>
    public void SetGroupOpenState(int group, int set)
    {
        for (int i = 0; i < group; i++)
        {
            List<LingBaoGroupConfigVO> list = groupConfig[i];
            for (int k = 0; k < list.Count; k++)
            {
                LingBaoGroupConfigVO config = list[k];
                config.isOpen = true;
                if (i == group - 1 && k >= set)
                {
                    config.isOpen = false;
                }
            }
        }
    }

    public uint getPetHp(TRUMP_GROUP_TYPE type, uint id)
    {
        if (groupDic.ContainsKey(type))
        {
            LingBaoGroupVO vo = groupDic[type];
            if (vo != null && vo.hpData.ContainsKey(id))
            {
                return vo.hpData[id];
            }
        }
        // 10000 is returned whenever the type has no layout, the layout is null, or the id has no
        // recorded hp.
        return 10000;
    }

    //获取别人的天赋
    public PCustomDataType.PTrump getTheirTrump(TRUMP_GROUP_TYPE type ,uint id)
    {
        if (groupDic.ContainsKey(type))
        {
            LingBaoGroupVO vo = groupDic[type];
            if (vo != null && vo.theirTrumpDic.ContainsKey(id))
                return vo.theirTrumpDic[id];
        }

        // Returns null under the same conditions in which getPetHp falls back to its default.
        return null; 
    }

    public void FirstGetLingBao(uint id)
    {
        // Requires a NORMAL layout to already be stored. The new id goes into group 1, set 1, and
        // the layout is then saved.
        LingBaoGroupVO vo = groupDic[TRUMP_GROUP_TYPE.NORMAL];
        vo.group[0][0].lingbaoID = id;
        Singleton<LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.NORMAL);
    }

    public void clearTempVO()
    {
        Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.Temp] = null;
    }
}
