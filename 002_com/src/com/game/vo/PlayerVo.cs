/*
 * A player on the map: the role data of BaseRoleVo plus the player's own fields, its companions
 * (lingBaoList, grouped in groupTrumpList), its guard, titles and skills.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.vo
{
    public class PlayerVo : BaseRoleVo
    {
        public byte sex;
        public byte vip;
        public byte fightCamp;
        public uint fightPoint;
        public ulong loveId;
        public string loveName;
        public bool isMachine;
        public bool CanRandomMove = true;
        public GuardVo guardVO;
        public List<uint> titleList = new List<uint>();
        public List<uint> topSkills = new List<uint>();
        public List<uint> skills = new List<uint>();
        public List<TrumpVo> lingBaoList = new List<TrumpVo>();
        /// <summary>
        /// Starts with three empty groups, so indices 0 to 2 can be read without adding a group
        /// first.
        /// </summary>
        public List<List<TrumpVo>> groupTrumpList = new List<List<TrumpVo>> { new List<TrumpVo>(), new List<TrumpVo>(), new List<TrumpVo>() };
        public int currTrumpGroup;
        public ulong followMasterId;
        public float followEndTime;

        public SysRoleBaseInfoVo SysRoleBaseInfo
        {
            // Each read scans the role base table again for the row whose JobId equals job, and
            // gives null when no row matches.
            get { return BaseDataMgr.instance.GetDataListByType<SysRoleBaseInfoVo>().Find(vo => vo.JobId == job); }
        }

        public void SetSkillList(List<uint> list)
        {
            // Copies the list, so later changes to the caller's list do not reach skills.
            skills = new List<uint>(list);
        }

        public bool IsFollow()
        {
            // Following holds only while a master id is set and game time is before followEndTime;
            // e.g. end 12.0 is true at 11.5 and false at 12.0.
            return followMasterId != 0 && Time.time < followEndTime;
        }

        public void AddLingBaoVO(TrumpVo vo)
        {
            // The back reference to this player is set before the companion joins the list.
            vo.MasterVo = this;
            lingBaoList.Add(vo);
        }

        public TrumpVo GetLingBaoVO(uint id)
        {
            // Gives null when no companion has that id.
            return lingBaoList.Find(vo => vo.Id == id);
        }

        public void ClearLingBaoList()
        {
            lingBaoList.Clear();
        }

        public void UpdateTitleInfo()
        {
            // The title is set only when the controller's display is a PlayerDisplay; otherwise
            // nothing happens.
            PlayerDisplay display = Controller != null ? Controller.Me as PlayerDisplay : null;
            if (display != null)
            {
                display.SetTitleId(titleList);
            }
        }
    }
}
