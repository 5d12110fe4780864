/*
 * Keeps the client-side guild state and sends the guild requests. Each request method writes its
 * arguments into a MemoryStream and passes it to Send, which sends it under module 31 with a
 * command byte. The Set methods take decoded answers, fill the caches keyed by guild id, and then
 * call DataUpdate with one of the UPDATE_ codes so listeners redraw. Two requests leave state for
 * the step that follows: GetOtherGuildInfo decides whether the next guild list is appended, and
 * ModifyGuildNotice keeps the text that SetNoticeModified later copies into the cached info.
 * Position and permission checks read the cached member list of the player's own guild.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildMode : BaseMode<GuildMode>
    {
        /// <summary>
        /// Codes handed to DataUpdate so that listeners such as GuildView can tell which part
        /// changed; they are instance fields, so listeners compare against them through the
        /// singleton.
        /// </summary>
        public readonly int UPDATE_GUILD_INFO = 1;
        public readonly int UPDATE_GUILD_MEMBERS = 2;
        public readonly int UPDATE_POS_INFO = 3;
        public readonly int UPDATE_OTHERGUILD_LIST = 4;
        public readonly int UPDATE_VERIFY_LIST = 5;
        public readonly int UPDATE_VEVIRY_FINISHED = 6;
        public readonly int UPDATE_LOG_LIST = 7;
        public readonly int UPDATE_MOBAI_REWARD = 8;
        public readonly int UPDATE_GUILD_SKILL_INFO = 9;
        public readonly int UPDATE_GUILD_SKILL_LEARN = 10;
        public readonly int UPDATE_DEVOTION = 11;
        public readonly int UPDATE_MY_RENT = 12;
        public readonly int UPDATE_ALL_RENT = 13;
        public readonly int UPDATE_Mail_Num = 14;
        public readonly int UPDATE_CONTRIBUTION = 15;
        public readonly int UPDATE_PRAY = 16;

        // first level of each of the 15 guild skills
        public readonly uint[] initGuildSkills =
        {
            910001, 910101, 910201, 910301, 910401, 910501, 910601, 910701,
            910801, 910901, 911001, 911101, 911201, 911301, 911401
        };

        // guild level at which each office opens, and its seats once open
        public readonly Dictionary<byte, byte> OpenLevels = new Dictionary<byte, byte>
        {
            { (byte)GuildPosition.VicePresident, 1 },
            { (byte)GuildPosition.Defend1, 2 },
            { (byte)GuildPosition.Defend2, 3 },
            { (byte)GuildPosition.Defend3, 4 },
            { (byte)GuildPosition.Defend4, 5 },
            { (byte)GuildPosition.Defend5, 6 }
        };
        /// <summary>
        /// Rebuilt on every SetGuildInfo as office to seat count, holding only the offices the
        /// guild's level has opened; an office that is missing has no seats.
        /// </summary>
        public Dictionary<byte, int> PosNums = new Dictionary<byte, int>();

        /// <summary>
        /// The fields from here to maxDevoteVigour are overwritten by SetGuildInfo from whichever
        /// info message arrives last.
        /// </summary>
        public byte worshipTime;
        public byte maxWorshipedTime;
        public uint worshipedTime;
        public uint worshipReward;
        public uint active;
        public ushort devoteVigour;
        public ushort maxDevoteVigour;
        public uint Devotion;
        public uint contribution;
        public byte mailRemainNum;
        public uint LearnSkillId;
        public List<uint> guildSkills = new List<uint>();
        /// <summary>
        /// Pending applications; besides being cleared in ClearMyGuild, this class only reads it,
        /// for ShowTips.
        /// </summary>
        public List<PGuildApplyMember> VerifyList = new List<PGuildApplyMember>();
        public List<PGuildLog> LogList = new List<PGuildLog>();
        public List<PTrump> rentTrumps = new List<PTrump>();
        public List<TrumpVo> myrentTrumps = new List<TrumpVo>();

        /// <summary>
        /// Last info message per guild id; GetGuildItem returns null for a guild that has not been
        /// received yet.
        /// </summary>
        private readonly Dictionary<uint, GuildBasicInfoMsg_31_6> guildItems = new Dictionary<uint, GuildBasicInfoMsg_31_6>();
        /// <summary>
        /// Member list per guild id, stored as received; SetGuildMembers replaces the whole list.
        /// </summary>
        private readonly Dictionary<uint, List<PGuildMember>> guildMembers = new Dictionary<uint, List<PGuildMember>>();
        /// <summary>
        /// Guild list built from one or more pages; SetOtherGuildList clears it unless
        /// appendOtherList is set.
        /// </summary>
        private readonly List<PGuildBase> otherGuildList = new List<PGuildBase>();
        /// <summary>
        /// Set by GetOtherGuildInfo before its request goes out and read when the next list
        /// arrives, so it applies to whichever list comes next.
        /// </summary>
        private bool appendOtherList;
        /// <summary>
        /// Holds the notice sent by ModifyGuildNotice until SetNoticeModified copies it into the
        /// cached info; it is not cleared afterwards.
        /// </summary>
        private string pendingNotice;

        public override bool ShowTips
        {
            // Only a president or vice president with at least one pending application gets the
            // tip.
            get { return CheckPermission() && VerifyList.Count > 0; }
        }

        public List<PGuildBase> OtherGuildListWithoutMe
        {
            // Builds a new filtered list on every read, leaving out the player's own guild.
            get { return otherGuildList.FindAll(g => g.id != MeVo.instance.guildId); }
        }

        public GuildBasicInfoMsg_31_6 GetGuildItem(uint guildId)
        {
            GuildBasicInfoMsg_31_6 item;
            guildItems.TryGetValue(guildId, out item);
            return item;
        }

        public List<PGuildMember> GetGuildMembersList(uint guildId)
        {
            List<PGuildMember> list;
            guildMembers.TryGetValue(guildId, out list);
            return list;
        }

        public GuildPosition GetMyPosition()
        {
            List<PGuildMember> list = GetGuildMembersList(MeVo.instance.guildId);
            PGuildMember me = list == null ? null : list.Find(m => m.id == MeVo.instance.Id);
            // Falls back to NormalMember when the member list is not cached or the player is not
            // in it, so CheckPermission stays false until the members have arrived.
            return me == null ? GuildPosition.NormalMember : (GuildPosition)me.position;
        }

        public bool IsPosition(GuildPosition pos)
        {
            return GetMyPosition() == pos;
        }

        public bool CheckPermission()
        {
            return IsPosition(GuildPosition.President) || IsPosition(GuildPosition.VicePresident);
        }

        public string GetPositionStr(GuildPosition pos)
        {
            // The language key is the position's number appended to "Guild.Position"; a position
            // whose value is 2 looks up "Guild.Position2".
            return LanguageManager.GetWord("Guild.Position" + (int)pos);
        }

        public int GetMemberNumByPos(byte pos)
        {
            List<PGuildMember> list = GetGuildMembersList(MeVo.instance.guildId);
            // Counts only members of the player's own guild and returns 0 while that list is not
            // cached.
            return list == null ? 0 : list.FindAll(m => m.position == pos).Count;
        }

        public bool isTrumpRent(uint trumpId)
        {
            // Compares against pTrump.trumpId of each entry in myrentTrumps.
            return myrentTrumps.Exists(t => t.pTrump.trumpId == trumpId);
        }

        public void CheckMemberInfos()
        {
            // Asks once per guild: nothing is requested when the player has no guild or the list
            // is already cached.
            if (MeVo.instance.guildId != 0 && !guildMembers.ContainsKey(MeVo.instance.guildId))
            {
                GetGuildMembersInfo(MeVo.instance.guildId);
            }
        }

        public void SetGuildInfo(GuildBasicInfoMsg_31_6 msg)
        {
            // The message is cached under its own guild id, but the counters below are copied from
            // it whatever guild it describes.
            guildItems[msg.info.id] = msg;
            worshipTime = msg.worshipTime;
            maxWorshipedTime = msg.maxWorshipTime;
            worshipedTime = msg.worshipedTime;
            worshipReward = msg.worshipReward;
            active = msg.activeValue;
            devoteVigour = msg.devoteVigour;
            maxDevoteVigour = msg.maxDevoteVigour;
            PosNums.Clear();
            foreach (KeyValuePair<byte, byte> item in OpenLevels)
            {
                // Example: at guild level 3, VicePresident (1), Defend1 (2) and Defend2 (3) are
                // open, so PosNums gets VicePresident 2 seats and Defend1 and Defend2 1 seat each;
                // Defend3 to Defend5 stay absent.
                if (msg.info.lvl >= item.Value)
                {
                    PosNums[item.Key] = item.Key == (byte)GuildPosition.VicePresident ? 2 : 1;
                }
            }
            DataUpdate(UPDATE_GUILD_INFO);
            DataUpdate(UPDATE_POS_INFO);
        }

        public void SetGuildMembers(uint guildId, List<PGuildMember> list)
        {
            guildMembers[guildId] = list;
            DataUpdate(UPDATE_GUILD_MEMBERS);
            // Position info is raised as well because the occupied seat counts depend on this
            // list.
            DataUpdate(UPDATE_POS_INFO);
        }

        public void SetOtherGuildList(List<PGuildBase> list)
        {
            if (!appendOtherList)
            {
                otherGuildList.Clear();
            }
            otherGuildList.AddRange(list);
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void SetApplied(uint guildId)
        {
            PGuildBase guild = otherGuildList.Find(g => g.id == guildId);
            if (guild != null)
            {
                // The flag is changed on the cached entry itself; no update is raised when the
                // guild is not in the list.
                guild.isApply = true;
                DataUpdate(UPDATE_OTHERGUILD_LIST);
            }
        }

        public void SetNoticeModified()
        {
            GuildBasicInfoMsg_31_6 item = GetGuildItem(MeVo.instance.guildId);
            // The new text is only applied when the guild info is cached and a notice was sent;
            // the update is raised either way.
            if (item != null && pendingNotice != null)
            {
                item.info.notice = pendingNotice;
            }
            DataUpdate(UPDATE_GUILD_INFO);
        }

        public void ClearMyGuild()
        {
            // The caches are removed before guildId is reset, because both are keyed by the
            // current guildId and would be missed once it is 0.
            guildItems.Remove(MeVo.instance.guildId);
            guildMembers.Remove(MeVo.instance.guildId);
            VerifyList.Clear();
            LogList.Clear();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildName = string.Empty;
            DataUpdate(UPDATE_GUILD_INFO);
        }

        public void RequestGuildInfo()
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, MeVo.instance.guildId);
            // Sends the player's own guild id, so a player with no guild sends 0.
            Send(6, msdata);
        }

        public void GetGuildMembersInfo(uint guildId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, guildId);
            Send(7, msdata);
        }

        public void GetOtherGuildInfo(ushort page, bool append)
        {
            // Stored before sending so that the answer to this page is appended or replaces the
            // list as asked.
            appendOtherList = append;
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUShort(msdata, page);
            Send(8, msdata);
        }

        public void JoinGuild(uint guildId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, guildId);
            Send(11, msdata);
        }

        public void VerifyGuildList()
        {
            Send(12, new MemoryStream());
        }

        public void Verify(ulong roleId, bool agree)
        {
            MemoryStream msdata = new MemoryStream();
            // The payload is the role id followed by a single bool: agree or reject.
            proto_util.writeULong(msdata, roleId);
            proto_util.writeBool(msdata, agree);
            Send(13, msdata);
        }

        public void GetNoticeList()
        {
            Send(15, new MemoryStream());
        }

        public void LeaveGuild()
        {
            Send(4, new MemoryStream());
        }

        public void ModifyGuildNotice(string notice)
        {
            // Saved before sending so that SetNoticeModified can apply the same text once the
            // change is confirmed.
            pendingNotice = notice;
            MemoryStream msdata = new MemoryStream();
            proto_util.writeString(msdata, notice);
            Send(5, msdata);
        }

        public void ModifySetting(uint logo, byte type, byte lvlLimit)
        {
            MemoryStream msdata = new MemoryStream();
            // Payload order: logo as uint, then type and level limit as one byte each.
            proto_util.writeUInt(msdata, logo);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, lvlLimit);
            Send(17, msdata);
        }

        /// <summary>
        /// type 0 hands the presidency over, 1 appoints to pos, 2 dismisses from office, 3 expels;
        /// the member list is asked for again so the change shows.
        /// </summary>
        public void ManageGuild(byte type, ulong roleId, byte pos)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUByte(msdata, type);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUByte(msdata, pos);
            Send(18, msdata);
            GetGuildMembersInfo(MeVo.instance.guildId);
        }

        public void Mobai(ulong roleId, byte type)
        {
            MemoryStream msdata = new MemoryStream();
            // Payload order: the role id, then a one-byte type.
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUByte(msdata, type);
            Send(21, msdata);
        }

        public void GetMobaiReward()
        {
            Send(22, new MemoryStream());
        }

        public void RentTrump(uint id)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, id);
            Send(23, msdata);
        }

        public void CallOffRent(uint id)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, id);
            Send(24, msdata);
        }

        public void GetAllRents()
        {
            Send(25, new MemoryStream());
        }

        public void GetMyRents()
        {
            Send(26, new MemoryStream());
        }

        public void RequestGuildContribution()
        {
            Send(30, new MemoryStream());
        }

        /// <summary>The prayer: its times today (31_39), and a prayer made (31_40, its goods).</summary>
        public byte prayTimes, maxPrayTimes;

        public void RequestPrayInfo()
        {
            Send(39, new MemoryStream());
        }

        public void Pray()
        {
            Send(40, new MemoryStream());
        }

        public void RequestSkillInfo()
        {
            Send(36, new MemoryStream());
        }

        public void LearnSkill(uint skillId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeUInt(msdata, skillId);
            Send(37, msdata);
        }

        /// <summary>
        /// Every guild request goes out under module 31 with the given command byte; the answer
        /// does not come back through this call.
        /// </summary>
        public void Send(byte cmd, MemoryStream msdata)
        {
            AppNet.gameNet.send(msdata, 31, cmd);
        }
    }
}
