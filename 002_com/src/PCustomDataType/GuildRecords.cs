/*
 * Defines the data records that are sent to and received from the server: guild applicants, guild
 * summaries, boss and war rankings, log entries, war strongholds, matchups, teams and damage
 * events. Each record's write sends its fields one after another through the proto_util writers,
 * and its read reads them back in the same positional order, so a read and its write must always
 * be changed together. readLoop and writeLoop send a list as a short count followed by that many
 * records. DeepCopy runs write then read over a scratch MemoryStream, so it works only as long as
 * those two stay symmetric.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType {
    [System.Serializable]
    public class PGuildApplyMember {
        public ulong id;
        public string name = string.Empty;
        public byte lvl;
        public byte sex;
        public byte job;
        public byte vip;
        public uint time;

        /// <summary>
        /// Reads seven values in a fixed order: id, name, four single bytes, then time. The caller
        /// must have the stream positioned at the start of this record, and afterwards the stream
        /// is left just past it, ready for the next record in a list.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            lvl = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Writes in exactly the order read expects. If a field is added, it must be appended at
        /// the same position in both methods, or every later value is read from the wrong offset.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, lvl);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeUInt(msdata, time);
        }

        /// <summary>
        /// Reads a signed short count and then that many records, appending them to p without
        /// clearing it, so any entries already in the list are kept. A count of zero or below runs
        /// no iterations and adds nothing. Passing a null list throws as soon as the first record
        /// is added.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildApplyMember> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildApplyMember tmp = new PGuildApplyMember();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// Writes the list length as a short before the records, matching the count readLoop reads.
        /// The list must therefore hold no more than 32767 entries, and every element must be
        /// non-null, because val.write is called on each one.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildApplyMember> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildApplyMember val in p) {
                val.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field. All fields here are value types or strings, and
        /// strings are immutable, so changing a field on the clone does not affect the original.
        /// </summary>
        public PGuildApplyMember ShallowCopy() {
            return (PGuildApplyMember)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds an independent copy by writing this record into a fresh stream and reading it
        /// back into a new object. For example, an applicant with id 5 and name "a" is written, the
        /// stream is rewound, and a new instance is filled with id 5 and name "a".
        /// </summary>
        public PGuildApplyMember DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            // write leaves the position at the end of the stream, so without this rewind read
            // would start past the data and find nothing to read.
            tmpMS.Position = 0;
            PGuildApplyMember retObj = new PGuildApplyMember();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// Guild summary record with the same read, write, list and copy pattern as the applicant
    /// record.
    /// </summary>
    [System.Serializable]
    public class PGuildBase {
        public uint id;
        public string name = string.Empty;
        public uint icon;
        public string notice = string.Empty;
        public string ownerName = string.Empty;
        public byte type;
        public byte lvlLimit;
        public byte memberNum;
        public byte memberMax;
        public bool isApply;
        public ushort lvl;

        /// <summary>
        /// Wire order follows declaration order: id, name, icon, the notice and owner strings, four
        /// single bytes, the isApply flag, and finally lvl as an unsigned short. lvl is the last
        /// field, so a reader that stops early only loses the level.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            icon = proto_util.readUInt(msdata);
            notice = proto_util.readString(msdata);
            ownerName = proto_util.readString(msdata);
            type = proto_util.readUByte(msdata);
            lvlLimit = proto_util.readUByte(msdata);
            memberNum = proto_util.readUByte(msdata);
            memberMax = proto_util.readUByte(msdata);
            isApply = proto_util.readBool(msdata);
            lvl = proto_util.readUShort(msdata);
        }

        /// <summary>
        /// Must stay in step with read; for example, moving writeBool for isApply after writeUShort
        /// would make read take the first byte of lvl as the flag.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUInt(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, icon);
            proto_util.writeString(msdata, notice);
            proto_util.writeString(msdata, ownerName);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, lvlLimit);
            proto_util.writeUByte(msdata, memberNum);
            proto_util.writeUByte(msdata, memberMax);
            proto_util.writeBool(msdata, isApply);
            proto_util.writeUShort(msdata, lvl);
        }

        /// <summary>
        /// Appends to p after reading a short count; a non-positive count leaves p unchanged.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildBase> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildBase tmp = new PGuildBase();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The Count is narrowed to short, so the list length must fit in a short for readLoop to
        /// read back the same number of entries.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildBase> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildBase val in p) {
                val.write(msdata);
            }
        }

        public PGuildBase ShallowCopy() {
            return (PGuildBase)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies via a write and read round trip; the rewind before read is what lets the new
        /// object see the bytes just written.
        /// </summary>
        public PGuildBase DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildBase retObj = new PGuildBase();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// Boss damage ranking entry; its wire order differs from its field declaration order.
    /// </summary>
    [System.Serializable]
    public class PGuildBossRank {
        public ushort rank;
        public ulong roleId;
        public string name = string.Empty;
        public ushort level;
        public byte job;
        public uint damage;

        /// <summary>
        /// Fields are read as rank, roleId, level, job, name, damage, which places name after job
        /// rather than where it is declared. Reordering the field declarations has no effect on the
        /// wire; reordering these read calls does.
        /// </summary>
        public void read(MemoryStream msdata) {
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            level = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            damage = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Mirrors read's order, with name written between job and damage.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUShort(msdata, rank);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUShort(msdata, level);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, damage);
        }

        /// <summary>
        /// Reads a short count and appends that many entries to p, keeping whatever it already
        /// held.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildBossRank> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildBossRank tmp = new PGuildBossRank();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The count is written as a short, so lists longer than a short can hold are outside what
        /// readLoop expects.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildBossRank> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildBossRank val in p) {
                val.write(msdata);
            }
        }

        public PGuildBossRank ShallowCopy() {
            return (PGuildBossRank)this.MemberwiseClone();
        }

        /// <summary>
        /// The new instance is filled entirely from the bytes written by this record, so it shares
        /// nothing with the original.
        /// </summary>
        public PGuildBossRank DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildBossRank retObj = new PGuildBossRank();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// Log entry record; time is the second value on the wire even though it is declared fourth.
    /// </summary>
    [System.Serializable]
    public class PGuildLog {
        public byte type;
        public string name1 = string.Empty;
        public string name2 = string.Empty;
        public uint time;
        public byte pos;

        /// <summary>
        /// Order on the wire is type, time, name1, name2, pos; name1 and name2 are read in that
        /// order, so swapping the two read calls would swap the names.
        /// </summary>
        public void read(MemoryStream msdata) {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
            name1 = proto_util.readString(msdata);
            name2 = proto_util.readString(msdata);
            pos = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Must keep time directly after type to match read.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, time);
            proto_util.writeString(msdata, name1);
            proto_util.writeString(msdata, name2);
            proto_util.writeUByte(msdata, pos);
        }

        /// <summary>
        /// Appends records to p after reading a short count; nothing is added for a count of zero
        /// or less.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildLog> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildLog tmp = new PGuildLog();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// Every element must be non-null, because each one's write is called in turn after the
        /// short count.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildLog> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildLog val in p) {
                val.write(msdata);
            }
        }

        public PGuildLog ShallowCopy() {
            return (PGuildLog)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips through a scratch stream that is rewound before reading.
        /// </summary>
        public PGuildLog DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildLog retObj = new PGuildLog();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War stronghold record made only of numeric and flag fields, with no strings.
    /// </summary>
    [System.Serializable]
    public class PGuildWarFoothold {
        public ushort id;
        public byte type;
        public ushort score;
        public byte state;
        public bool isOccupy;
        public byte roleNum;

        /// <summary>
        /// Reads id, type, score, state, the isOccupy flag and roleNum, in declaration order; id
        /// and score use the unsigned short reader and the rest are single bytes or a bool.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            score = proto_util.readUShort(msdata);
            state = proto_util.readUByte(msdata);
            isOccupy = proto_util.readBool(msdata);
            roleNum = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Writes the same six values in the same order read consumes them.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUShort(msdata, score);
            proto_util.writeUByte(msdata, state);
            proto_util.writeBool(msdata, isOccupy);
            proto_util.writeUByte(msdata, roleNum);
        }

        /// <summary>
        /// Appends after reading a signed short count, so existing list contents are preserved.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarFoothold> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarFoothold tmp = new PGuildWarFoothold();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The short count written here is the only framing for the list; the records that follow
        /// carry no count or separator of their own.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarFoothold> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarFoothold val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarFoothold ShallowCopy() {
            return (PGuildWarFoothold)this.MemberwiseClone();
        }

        /// <summary>
        /// Produces an independent copy by serialising and deserialising through a rewound
        /// MemoryStream.
        /// </summary>
        public PGuildWarFoothold DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarFoothold retObj = new PGuildWarFoothold();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War match result record: group and pos bytes, followed by the role's id, name and job.
    /// </summary>
    [System.Serializable]
    public class PGuildWarMatchResult {
        public byte group;
        public byte pos;
        public ulong roleId;
        public string name = string.Empty;
        public byte job;

        /// <summary>
        /// Reads group, pos, roleId, name, job; the string sits between two fixed-width values, so
        /// its encoding determines where job is read from.
        /// </summary>
        public void read(MemoryStream msdata) {
            group = proto_util.readUByte(msdata);
            pos = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Keeps the same order as read so that DeepCopy and the list methods round-trip correctly.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, group);
            proto_util.writeUByte(msdata, pos);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
        }

        /// <summary>
        /// Adds one new record per counted entry to the end of p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarMatchResult> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarMatchResult tmp = new PGuildWarMatchResult();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The list size is sent as a short, which bounds it to what a short can represent.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarMatchResult> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarMatchResult val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarMatchResult ShallowCopy() {
            return (PGuildWarMatchResult)this.MemberwiseClone();
        }

        /// <summary>
        /// The rewind to position zero must come between write and read for the copy to be filled.
        /// </summary>
        public PGuildWarMatchResult DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarMatchResult retObj = new PGuildWarMatchResult();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War ranking record holding pos, type, a guild id and the guild name.
    /// </summary>
    [System.Serializable]
    public class PGuildWarRank {
        public byte pos;
        public byte type;
        public uint guildId;
        public string name = string.Empty;

        /// <summary>
        /// Reads the two bytes first, then guildId, then name; the string is last, so fixed-width
        /// fields never follow it.
        /// </summary>
        public void read(MemoryStream msdata) {
            pos = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);
            guildId = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
        }

        /// <summary>
        /// Writes in the same order read consumes.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, guildId);
            proto_util.writeString(msdata, name);
        }

        /// <summary>
        /// A zero or negative count produces no records; otherwise that many are read and appended
        /// to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarRank> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarRank tmp = new PGuildWarRank();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// Writes Count as a short and then each record back to back.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarRank> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarRank val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarRank ShallowCopy() {
            return (PGuildWarRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies by writing to a scratch stream and reading into a fresh object.
        /// </summary>
        public PGuildWarRank DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarRank retObj = new PGuildWarRank();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War score ranking record: rank, guild id, guild name and score.
    /// </summary>
    [System.Serializable]
    public class PGuildWarScoreRank {
        public ushort rank;
        public uint guildId;
        public string name = string.Empty;
        public uint score;

        /// <summary>
        /// Reads rank as an unsigned short, then guildId, name and score; score follows the
        /// variable-length name.
        /// </summary>
        public void read(MemoryStream msdata) {
            rank = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Must emit rank, guildId, name, score in this order to match read.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUShort(msdata, rank);
            proto_util.writeUInt(msdata, guildId);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, score);
        }

        /// <summary>
        /// Appends the counted records to p without clearing it first.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarScoreRank> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarScoreRank tmp = new PGuildWarScoreRank();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The count is cast to short, so callers must keep lists within that range.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarScoreRank> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarScoreRank val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarScoreRank ShallowCopy() {
            return (PGuildWarScoreRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Relies on read and write being symmetric; any mismatch would make the copy differ from
        /// the original.
        /// </summary>
        public PGuildWarScoreRank DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarScoreRank retObj = new PGuildWarScoreRank();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War team record: team id, leader id, leader name, then four single-byte values.
    /// </summary>
    [System.Serializable]
    public class PGuildWarTeamInfo {
        public uint teamId;
        public ulong leaderId;
        public string name = string.Empty;
        public byte lvl;
        public byte job;
        public byte num;
        public byte max;

        /// <summary>
        /// Reads teamId, leaderId, name, then lvl, job, num and max as single bytes, in that order.
        /// </summary>
        public void read(MemoryStream msdata) {
            teamId = proto_util.readUInt(msdata);
            leaderId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            lvl = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            num = proto_util.readUByte(msdata);
            max = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Writes the fields in the same order read takes them; num and max are written as separate
        /// unsigned bytes.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUInt(msdata, teamId);
            proto_util.writeULong(msdata, leaderId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, lvl);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, max);
        }

        /// <summary>
        /// Reads a short count, then appends that many team records to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarTeamInfo> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarTeamInfo tmp = new PGuildWarTeamInfo();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// Each element is written in list order, so readLoop rebuilds the list in the same order.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarTeamInfo> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarTeamInfo val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarTeamInfo ShallowCopy() {
            return (PGuildWarTeamInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// Fills a new object from a rewound copy of this record's own bytes.
        /// </summary>
        public PGuildWarTeamInfo DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarTeamInfo retObj = new PGuildWarTeamInfo();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// War matchup record: type, a posMin and posMax pair, then an id and name for guild A followed
    /// by the same for guild B.
    /// </summary>
    [System.Serializable]
    public class PGuildWarVsInfo {
        public byte type;
        public byte posMin;
        public byte posMax;
        public uint guildIdA;
        public string guildNameA = string.Empty;
        public uint guildIdB;
        public string guildNameB = string.Empty;

        /// <summary>
        /// Reads the three bytes, then guild A's id and name, then guild B's id and name. Swapping
        /// the A and B groups here without also swapping them in write would exchange the two
        /// sides.
        /// </summary>
        public void read(MemoryStream msdata) {
            type = proto_util.readUByte(msdata);
            posMin = proto_util.readUByte(msdata);
            posMax = proto_util.readUByte(msdata);
            guildIdA = proto_util.readUInt(msdata);
            guildNameA = proto_util.readString(msdata);
            guildIdB = proto_util.readUInt(msdata);
            guildNameB = proto_util.readString(msdata);
        }

        /// <summary>
        /// Writes A before B, each as an id followed by a name, mirroring read.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, posMin);
            proto_util.writeUByte(msdata, posMax);
            proto_util.writeUInt(msdata, guildIdA);
            proto_util.writeString(msdata, guildNameA);
            proto_util.writeUInt(msdata, guildIdB);
            proto_util.writeString(msdata, guildNameB);
        }

        /// <summary>
        /// Appends the counted matchups to p; a non-positive count adds none.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarVsInfo> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PGuildWarVsInfo tmp = new PGuildWarVsInfo();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The count is written as a short ahead of the records.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarVsInfo> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarVsInfo val in p) {
                val.write(msdata);
            }
        }

        public PGuildWarVsInfo ShallowCopy() {
            return (PGuildWarVsInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// A write and read round trip through a rewound stream yields a copy that shares nothing
        /// with this instance.
        /// </summary>
        public PGuildWarVsInfo DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PGuildWarVsInfo retObj = new PGuildWarVsInfo();
            retObj.read(tmpMS);
            return retObj;
        }
    }

    /// <summary>
    /// Damage event record carrying a target id, petId, type, the hurt amount, and the actor's
    /// type, id and skillId.
    /// </summary>
    [System.Serializable]
    public class PHurt {
        public ulong id;
        public uint petId;
        public byte type;
        public uint hurt;
        public byte actorType;
        public ulong actorId;
        public uint skillId;

        /// <summary>
        /// Reads id, petId, type, hurt, actorType, actorId, skillId, in declaration order; id and
        /// actorId use the unsigned long reader, while petId, hurt and skillId use the unsigned int
        /// reader.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readULong(msdata);
            petId = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            hurt = proto_util.readUInt(msdata);
            actorType = proto_util.readUByte(msdata);
            actorId = proto_util.readULong(msdata);
            skillId = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Writes the seven values in the same order read expects them.
        /// </summary>
        public void write(MemoryStream msdata) {
            proto_util.writeULong(msdata, id);
            proto_util.writeUInt(msdata, petId);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, hurt);
            proto_util.writeUByte(msdata, actorType);
            proto_util.writeULong(msdata, actorId);
            proto_util.writeUInt(msdata, skillId);
        }

        /// <summary>
        /// Reads a short count and appends that many damage records to p in stream order.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PHurt> p) {
            int len = proto_util.readShort(msdata);
            for(int i = 0; i < len; i++) {
                PHurt tmp = new PHurt();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }

        /// <summary>
        /// The list length must fit in a short because it is written with writeShort.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PHurt> p) {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PHurt val in p) {
                val.write(msdata);
            }
        }

        public PHurt ShallowCopy() {
            return (PHurt)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies through a scratch stream that must be rewound before reading, as in every other
        /// record here.
        /// </summary>
        public PHurt DeepCopy() {
            MemoryStream tmpMS = new MemoryStream();
            this.write(tmpMS);
            tmpMS.Position = 0;
            PHurt retObj = new PHurt();
            retObj.read(tmpMS);
            return retObj;
        }
    }
}
