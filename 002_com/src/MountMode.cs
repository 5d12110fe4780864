/*
 * Holds the player's mount list and the level and experience of the mount being worked on, and
 * turns server results into update codes for listeners. Each handler patches the matching mount in
 * MountList by mountId, then raises UPDATE_MOUNTLIST and UPDATE_MOUNT or a narrower code.
 * getPMount picks the current mount and copies its level, experience and pending training into the
 * shared fields that the feed screen reads. Static helpers turn mount table data into grades and
 * fight points.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;

public class MountMode : BaseMode<MountMode>
{
    public List<PCustomDataType.PMount> MountList { get; private set; }

    /// <summary>
    /// Level and experience of the current mount, set by getPMount and OnFeed.
    /// </summary>
    public byte MountLvl = 1;
    public uint MountExp = 1;

    public const byte UPDATE_MOUNTLIST = 1;
    public const byte UPDATE_MOUNT = 2;
    public const byte UPDATE_STAR = 3;
    public const byte UPDATE_TRAIN = 11;
    public const byte UPDATE_TRAINSAVE = 12;
    public const byte UPDATE_MOUNTFEED = 13;

    public PCustomDataType.PMount CurrentMountInfo;

    private List<PCustomDataType.PKeyValue> _listTrain;
    public List<PCustomDataType.PKeyValue> listTrain
    {   // 培养中的属性
        get { return _listTrain; }
        // Also writes the value onto CurrentMountInfo.talentTmp, so a current mount must be chosen
        // first.
        set { _listTrain = value; CurrentMountInfo.talentTmp = value; }
    }

    /// <summary>
    /// 培养已保存
    /// </summary>
    public List<PCustomDataType.PKeyValue> listTrainSave { get; private set; }

    public void OnMountList(List<PCustomDataType.PMount> list)
    {
        MountList = list;
        DataUpdateWithParam(UPDATE_MOUNTLIST, list);
    }

    public void OnGetMount(PCustomDataType.PMount mount)
    {
        if (MountList == null)
        {
            return;
        }
        // A mount with a known id is replaced and a new one appended, then both update codes are
        // raised.
        int index = MountList.FindIndex(pm => pm.mountId == mount.mountId);
        if (index >= 0)
        {
            MountList[index] = mount;
        }
        else
        {
            MountList.Add(mount);
        }
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mount.mountId);
    }

    public void OnTrainSave(uint mountId, List<PCustomDataType.PKeyValue> talent)
    {
        listTrainSave = talent;
        // Pending training is cleared once the saved talents arrive, and the update is raised
        // before the mount's talents are replaced.
        _listTrain.Clear();
        Singleton<MountMode>.Instance.DataUpdate(MountMode.UPDATE_TRAINSAVE);

        PCustomDataType.PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.talent = talent;
        }
    }

    public void OnRide(uint mountId, byte grade, uint oldId)
    {
        if (MountList == null)
        {
            return;
        }
        PCustomDataType.PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            // The new mount takes the given grade and the mount found by oldId is set to grade 0.
            mount.grade = grade;
        }
        mount = MountList.Find(pm => pm.mountId == oldId);
        if (mount != null)
        {
            mount.grade = 0;
        }
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
    }

    public void OnFeed(uint mountId, byte lvl, uint exp)
    {
        MountLvl = lvl;
        MountExp = exp;
        // Raised before the list entry is patched; listeners such as the feed screen read MountLvl
        // and MountExp. The list and mount codes follow only when the level did not change.
        DataUpdate(UPDATE_MOUNTFEED);
        bool lvlChanged = false;
        PCustomDataType.PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            lvlChanged = mount.lvl != lvl;
            mount.lvl = lvl;
            mount.exp = exp;
        }
        if (!lvlChanged)
        {
            DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
            DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
        }
    }

    public void OnMountEvolve(uint mountId, byte star)
    {
        if (MountList == null)
        {
            return;
        }
        // UPDATE_STAR is raised for every call; UPDATE_MOUNT only when the stored star already
        // equals the new one, checked before it is overwritten.
        DataUpdateWithParam(MountMode.UPDATE_STAR, star);
        PCustomDataType.PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            if (mount.star == star)
            {
                DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
            }
            mount.star = star;
        }
    }


    public void OnAttrUpdate(uint mountId, uint fightPoint, PCustomDataType.PBaseAttr attr)
    {
        if (MountList == null)
        {
            return;
        }
        PCustomDataType.PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.fightPoint = fightPoint;
            mount.attr = attr;
        }
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
    }

    public static byte GetGradeFromStar(uint mountId, byte star)
    {
        // Row key is mountId times 100 plus star, so mount 12 at star 3 reads row 1203; grade 1 is
        // returned when there is no row.
        SysMountStar data = BaseDataMgr.instance.GetDataById<SysMountStar>(mountId * 100 + star);
        if (data != null)
        {
            return (byte)data.grade;
        }
        return 1;
    }

    public uint GetMountFightPoint()
    {
        uint f = 0;
        if (MountList != null)
        {
            foreach (PCustomDataType.PMount mount in MountList)
            {
                if (mount == null)
                {
                    continue;
                }
                f += mount.fightPoint;
            }
        }
        return f;
    }

    public static uint DefFightPoint(uint mountId)
    {
        Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
        SysMount sm = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        // Each entry is a property id and talent pair; a repeated property keeps its last value.
        foreach (uint[] att in sm.att)
        {
            dict[(PropertyConst)att[0]] = talentToAttr(att[0], att[1]);
        }
        return GoodsConst.CalcFightPoint(dict);
    }

    public static int talentToAttr(uint property, uint talent)
    {
        // Integer division by property: hp 1 to 1, hurt_re, def_re and hurt by 20, hit, dodge,
        // crit and flex by 5, everything else by 10. Example: hit 47 gives 9.
        switch ((PropertyConst)property)
        {
            case PropertyConst.hp:
                return (int)talent;
            case PropertyConst.hurt_re:
            case PropertyConst.def_re:
            case PropertyConst.hurt:
                return (int)talent / 20;
            case PropertyConst.hit:
            case PropertyConst.dodge:
            case PropertyConst.crit:
            case PropertyConst.flex:
                return (int)talent / 5;
            default:
                return (int)talent / 10;
        }
    }

    public PCustomDataType.PMount getPMount(uint id)
    {
        // The whole list is scanned and the last matching entry wins; with no match the previous
        // CurrentMountInfo is returned unchanged.
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                CurrentMountInfo = MountList[i];
                listTrain = CurrentMountInfo.talentTmp;
                MountLvl = CurrentMountInfo.lvl;
                MountExp = CurrentMountInfo.exp;
            }
        }

        return CurrentMountInfo;
    }
}
