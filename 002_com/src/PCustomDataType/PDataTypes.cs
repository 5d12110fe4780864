/*
 * Defines the records that travel in protocol messages, each turning its fields into bytes on a
 * MemoryStream and back through the Proto.proto_util helpers. In every record, read and write walk
 * the fields in one fixed order. That order, not the order of the field declarations, is the wire
 * layout, so the two methods must always change together. The static readLoop and writeLoop
 * methods frame a list as a signed 16-bit count followed by that many records, and records that
 * contain lists or other records call these framing helpers for them. Most records also offer
 * ShallowCopy, built on MemberwiseClone, and DeepCopy, which writes the record to a fresh stream,
 * rewinds it and reads it back into a new instance.
 */
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
    #region PShopItem
    
    /// <summary>
    /// 商店物品信息
    /// </summary>
    [System.Serializable]
    public class PShopItem
    {
        /// <summary>
        /// 物品位置
        /// </summary>
        public byte pos;
        /// <summary>
        /// 物品大类
        /// </summary>
        public byte type;
        /// <summary>
        /// 物品id
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// 物品数量
        /// </summary>
        public ushort num;
        /// <summary>
        /// 已购次数
        /// </summary>
        public ushort count;
        /// <summary>
        /// 购买次数限制
        /// </summary>
        public ushort countLimit;
        /// <summary>
        /// 价格类型
        /// </summary>
        public byte priceType;
        /// <summary>
        /// 物品价格
        /// </summary>
        public uint price;

        /// <summary>
        /// Leaves every field at its default of zero, false or the initializer's value. readLoop
        /// and DeepCopy create instances this way and then depend on read to assign every field.
        /// </summary>
        public PShopItem()
        {
        }

        /// <summary>
        /// Takes the fields from the stream in the order pos, type, goodsId, num, count,
        /// countLimit, priceType, price, one helper call after another. The next record or field in
        /// the message therefore begins where this one ends. Every field is overwritten, so a
        /// reused instance keeps nothing from an earlier read.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.pos = Proto.proto_util.readUByte(msdata);
            this.type = Proto.proto_util.readUByte(msdata);
            this.goodsId = Proto.proto_util.readUInt(msdata);
            this.num = Proto.proto_util.readUShort(msdata);
            this.count = Proto.proto_util.readUShort(msdata);
            this.countLimit = Proto.proto_util.readUShort(msdata);
            this.priceType = Proto.proto_util.readUByte(msdata);
            this.price = Proto.proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Emits the same eight fields in exactly the order read takes them. If a field is added,
        /// moved or given another width here, read must change the same way, or every later field
        /// in the message will be misread.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.pos);
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUInt(msdata, this.goodsId);
            Proto.proto_util.writeUShort(msdata, this.num);
            Proto.proto_util.writeUShort(msdata, this.count);
            Proto.proto_util.writeUShort(msdata, this.countLimit);
            Proto.proto_util.writeUByte(msdata, this.priceType);
            Proto.proto_util.writeUInt(msdata, this.price);
        }

        /// <summary>
        /// Appends rather than replaces: items already in p stay in front of the decoded ones, so
        /// callers wanting only the message's items should pass an empty list. p must be non-null
        /// whenever the count is positive, since Add is called on it once per record.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PShopItem> p)
        {
            // The count is a signed 16-bit value read before any element. If it is zero or
            // negative, the loop below runs no times and p is left unchanged, though the count
            // itself has still been consumed from the stream.
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                // A new instance for each element, so every list entry is its own object rather
                // than one object read repeatedly.
                PShopItem o = new PShopItem();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PShopItem> p)
        {
            // Writes the list length as a short before the elements, which is the count readLoop
            // expects first. With three items, the stream holds the count 3 followed by three
            // records back to back, with no separators between them.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PShopItem o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field. All of PShopItem's fields are value types, so the
        /// clone shares no mutable state with the original.
        /// </summary>
        public PShopItem ShallowCopy()
        {
            return (PShopItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds an independent copy by round-tripping the record through write and read. The copy
        /// therefore holds exactly what the wire format carries and nothing else.
        /// </summary>
        public PShopItem DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            // Rewinds after writing. Without this step read would start at the end of the freshly
            // written data and find nothing left to consume.
            dpms.Position = 0;
            PShopItem p = new PShopItem();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSilverGoods
    /// <summary>
    /// Pair of an id and a sum, written as two consecutive uint fields with id first.
    /// </summary>
    public class PSilverGoods
    {
        public uint id;
        public uint sum;

        public PSilverGoods()
        {
        }

        /// <summary>
        /// Reads id, then sum. There are no lists or strings, so decoding always consumes the same
        /// two helper reads.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUInt(msdata);
            this.sum = Proto.proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeUInt(msdata, this.sum);
        }

        /// <summary>
        /// Uses the same count-then-records framing as the other list helpers and appends the
        /// results to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSilverGoods> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSilverGoods o = new PSilverGoods();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// Writes the short count and then each pair in list order, which is the order readLoop
        /// will rebuild.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PSilverGoods> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSilverGoods o in p)
            {
                o.write(msdata);
            }
        }
    }
    #endregion

    #region PStarMazeInfo
    
    /// <summary>
    /// 星星伙伴地图信息
    /// </summary>
    [System.Serializable]
    public class PStarMazeInfo
    {
        /// <summary>
        /// 伙伴所在地图
        /// </summary>
        public uint mapid;
        /// <summary>
        /// 伙伴id
        /// </summary>
        public uint id;
        /// <summary>
        /// 伙伴npcid
        /// </summary>
        public uint npcid;
        /// <summary>
        /// 伙伴所在的地图格子坐标x
        /// </summary>
        public uint x;
        /// <summary>
        /// 伙伴所在地图格子坐标y
        /// </summary>
        public uint y;
        /// <summary>
        /// 完成度分子
        /// </summary>
        public byte curNum;
        /// <summary>
        /// 完成度分母
        /// </summary>
        public byte maxNum;
        /// <summary>
        /// 双倍奖励物品
        /// </summary>
        public List<uint> reward = new List<uint>();
        /// <summary>
        /// 第一次获得
        /// </summary>
        public bool isPass;

        /// <summary>
        /// The reward list is created by its field initializer, so a fresh instance always has a
        /// non-null list for read to fill.
        /// </summary>
        public PStarMazeInfo()
        {
        }

        /// <summary>
        /// Reads five uint fields, the two completion bytes, the reward id list and finally isPass.
        /// Because reward has variable length, the position of isPass depends on how many ids the
        /// message holds, so the fields cannot be read out of order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.mapid = Proto.proto_util.readUInt(msdata);
            this.id = Proto.proto_util.readUInt(msdata);
            this.npcid = Proto.proto_util.readUInt(msdata);
            this.x = Proto.proto_util.readUInt(msdata);
            this.y = Proto.proto_util.readUInt(msdata);
            this.curNum = Proto.proto_util.readUByte(msdata);
            this.maxNum = Proto.proto_util.readUByte(msdata);
            // Hands the existing reward list to readLoopUInt, which fills it in place instead of
            // assigning a new list.
            Proto.proto_util.readLoopUInt(msdata, this.reward);
            this.isPass = Proto.proto_util.readBool(msdata);
        }

        /// <summary>
        /// The reward list sits between maxNum and isPass, mirroring read. A field inserted
        /// anywhere here has to appear at the same place in read.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.mapid);
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeUInt(msdata, this.npcid);
            Proto.proto_util.writeUInt(msdata, this.x);
            Proto.proto_util.writeUInt(msdata, this.y);
            Proto.proto_util.writeUByte(msdata, this.curNum);
            Proto.proto_util.writeUByte(msdata, this.maxNum);
            Proto.proto_util.writeLoopUInt(msdata, this.reward);
            Proto.proto_util.writeBool(msdata, this.isPass);
        }

        /// <summary>
        /// Each decoded entry gets its own reward list from its own constructor, so entries never
        /// share reward data.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PStarMazeInfo> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PStarMazeInfo o = new PStarMazeInfo();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PStarMazeInfo> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PStarMazeInfo o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies only the reference to reward. Clone and original therefore share
        /// one list, and ids added or removed through either show up in both. Use DeepCopy when the
        /// list must be independent.
        /// </summary>
        public PStarMazeInfo ShallowCopy()
        {
            return (PStarMazeInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// The stream round trip gives the copy a separate reward list, refilled by readLoopUInt
        /// from the ids that write produced.
        /// </summary>
        public PStarMazeInfo DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PStarMazeInfo p = new PStarMazeInfo();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PStranger
    
    /// <summary>
    /// 常规结构体
    /// </summary>
    [System.Serializable]
    public class PStranger
    {
        public ulong roleId;
        /// <summary>
        /// 职业
        /// </summary>
        public byte job;
        /// <summary>
        /// 等级
        /// </summary>
        public byte lvl;
        /// <summary>
        /// 性别
        /// </summary>
        public byte sex;
        /// <summary>
        /// VIP等级
        /// </summary>
        public byte vip;
        /// <summary>
        /// 战力
        /// </summary>
        public uint fightPoint;
        /// <summary>
        /// 是否在线
        /// </summary>
        public bool isOnline;
        /// <summary>
        /// Starts as string.Empty so a fresh instance never holds null before read assigns it.
        /// </summary>
        public string name = string.Empty;

        public PStranger()
        {
        }

        /// <summary>
        /// Takes name second, right after roleId, even though it is declared last. The wire order
        /// comes from these calls and from the matching ones in write, not from the field list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.roleId = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.lvl = Proto.proto_util.readUByte(msdata);
            this.sex = Proto.proto_util.readUByte(msdata);
            this.vip = Proto.proto_util.readUByte(msdata);
            this.fightPoint = Proto.proto_util.readUInt(msdata);
            this.isOnline = Proto.proto_util.readBool(msdata);
        }

        /// <summary>
        /// Emits roleId, name, job, lvl, sex, vip, fightPoint and isOnline, which is the same
        /// sequence read expects. Any change here has to be mirrored there.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeUByte(msdata, this.lvl);
            Proto.proto_util.writeUByte(msdata, this.sex);
            Proto.proto_util.writeUByte(msdata, this.vip);
            Proto.proto_util.writeUInt(msdata, this.fightPoint);
            Proto.proto_util.writeBool(msdata, this.isOnline);
        }

        /// <summary>
        /// Entries are appended in the order the sender wrote them. Nothing here sorts or removes
        /// duplicates by roleId.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PStranger> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PStranger o = new PStranger();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PStranger> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PStranger o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// All fields are value types or strings, and strings are immutable, so the shallow clone
        /// already behaves as an independent copy.
        /// </summary>
        public PStranger ShallowCopy()
        {
            return (PStranger)this.MemberwiseClone();
        }

        /// <summary>
        /// Produces the same result as ShallowCopy for this record, but reaches it by serializing
        /// and re-reading every field.
        /// </summary>
        public PStranger DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PStranger p = new PStranger();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PString
    /// <summary>
    /// Wraps a list of strings so that a list of string lists can be framed with readLoop and
    /// writeLoop. The whole record is the element list.
    /// </summary>
    [System.Serializable]
    public class PString
    {
        /// <summary>
        /// Created by the initializer so read and write always have a non-null list to work on.
        /// </summary>
        public List<string> element = new List<string>();
        public PString()
        {
        }

        public void read(MemoryStream msdata)
        {
            // Fills element in place through readLoopString. The record adds no framing of its
            // own, so its bytes are exactly those of the string list.
            Proto.proto_util.readLoopString(msdata, this.element);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeLoopString(msdata, this.element);
        }

        /// <summary>
        /// Reads a count of lists, then for each one the string list that readLoopString decodes.
        /// Each string list carries its own framing after the outer count.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PString> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PString o = new PString();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// The outer count says how many PString records follow, not how many strings, since each
        /// record frames its own strings.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PString> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PString o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares element with the original, so strings added or removed through either
        /// are visible in both.
        /// </summary>
        public PString ShallowCopy()
        {
            return (PString)this.MemberwiseClone();
        }

        /// <summary>
        /// The round trip gives the copy a separate element list holding the same strings.
        /// </summary>
        public PString DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PString p = new PString();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSubTypeInfo

    /// <summary>
    /// 货币子类型信息
    /// </summary>
    [System.Serializable]
    public class PSubTypeInfo
    {
        /// <summary>
        /// 子类型
        /// </summary>
        public byte subType;
        /// <summary>
        /// 名字
        /// </summary>
        public string name = string.Empty;

        public PSubTypeInfo()
        {
        }

        /// <summary>
        /// Reads the subType byte first and the name string second. write emits them in the same
        /// order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.subType = Proto.proto_util.readUByte(msdata);
            this.name = Proto.proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.subType);
            Proto.proto_util.writeString(msdata, this.name);
        }

        public static void readLoop(MemoryStream msdata, List<PSubTypeInfo> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSubTypeInfo o = new PSubTypeInfo();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSubTypeInfo> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSubTypeInfo o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Copies a byte and an immutable string, so the clone is fully independent of the
        /// original.
        /// </summary>
        public PSubTypeInfo ShallowCopy()
        {
            return (PSubTypeInfo)this.MemberwiseClone();
        }

        public PSubTypeInfo DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSubTypeInfo p = new PSubTypeInfo();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSuitAttr

    /// <summary>
    /// 套装属性
    /// </summary>
    [System.Serializable]
    public class PSuitAttr
    {
        /// <summary>
        /// 套装Id
        /// </summary>
        public byte id;
        /// <summary>
        /// 套装属性（每一位代表装备位置）
        /// </summary>
        public ushort attr;
        /// <summary>
        /// 套装位置（按位表示，位置从低到高依次表示，0表示未激活，1表示激活）
        /// </summary>
        public byte pos;

        public PSuitAttr()
        {
        }

        /// <summary>
        /// Reads id, the 16-bit attr mask and the pos byte, in that order. According to the field
        /// comment, a pos of 5 (binary 00000101) marks the lowest and third-lowest positions as
        /// active.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUByte(msdata);
            this.attr = Proto.proto_util.readUShort(msdata);
            this.pos = Proto.proto_util.readUByte(msdata);
        }

        /// <summary>
        /// attr is written as a ushort between two bytes. Changing its width would shift pos for
        /// every reader.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.id);
            Proto.proto_util.writeUShort(msdata, this.attr);
            Proto.proto_util.writeUByte(msdata, this.pos);
        }

        /// <summary>
        /// Decodes one suit entry per count, appended after anything already in p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSuitAttr> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSuitAttr o = new PSuitAttr();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSuitAttr> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSuitAttr o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Only a shallow copy is offered here. Since id, attr and pos are all value types, the
        /// clone is already fully independent.
        /// </summary>
        public PSuitAttr ShallowCopy()
        {
            return (PSuitAttr)this.MemberwiseClone();
        }
    }
    #endregion

    #region PSummonBoss
    
    /// <summary>
    /// 召唤之书boss信息
    /// </summary>
    [System.Serializable]
    public class PSummonBoss
    {
        /// <summary>
        /// 序列id
        /// </summary>
        public uint seqId;
        /// <summary>
        /// 状态
        /// </summary>
        public byte bossState;
        /// <summary>
        /// 今日第一次击杀记录（0：每日第一次击杀，1：非每日第一次）
        /// </summary>
        public byte todayFirst;
        /// <summary>
        /// 当前竞拍价格
        /// </summary>
        public uint auctionPrice;
        /// <summary>
        /// 我的竞拍价格
        /// </summary>
        public uint myAuctionPrice;
        /// <summary>
        /// 剩余副本进入次数
        /// </summary>
        public byte restEnterTimes;
        /// <summary>
        /// 召唤方式
        /// </summary>
        public byte summonType;
        /// <summary>
        /// 剩余召唤次数(-1表示无次数限制)
        /// </summary>
        public byte restSummonTimes;
        /// <summary>
        /// 开始小时
        /// </summary>
        public byte bHour;
        /// <summary>
        /// 开始分钟
        /// </summary>
        public byte bMin;
        /// <summary>
        /// 结束小时
        /// </summary>
        public byte eHour;
        /// <summary>
        /// 结束分钟
        /// </summary>
        public byte eMin;

        public PSummonBoss()
        {
        }

        /// <summary>
        /// Twelve scalar fields and no lists or strings, so decoding a boss never depends on data
        /// earlier in the record.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.seqId = Proto.proto_util.readUInt(msdata);
            this.bossState = Proto.proto_util.readUByte(msdata);
            this.todayFirst = Proto.proto_util.readUByte(msdata);
            this.auctionPrice = Proto.proto_util.readUInt(msdata);
            this.myAuctionPrice = Proto.proto_util.readUInt(msdata);
            this.restEnterTimes = Proto.proto_util.readUByte(msdata);
            this.summonType = Proto.proto_util.readUByte(msdata);
            this.restSummonTimes = Proto.proto_util.readUByte(msdata);
            // The window runs from bHour:bMin to eHour:eMin as the field comments describe. For
            // example, 20, 30, 21, 0 is the half hour from 20:30 to 21:00. The values are stored
            // as given, with no range check.
            this.bHour = Proto.proto_util.readUByte(msdata);
            this.bMin = Proto.proto_util.readUByte(msdata);
            this.eHour = Proto.proto_util.readUByte(msdata);
            this.eMin = Proto.proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Writes the twelve fields in the order read takes them, so the two times at the end stay
        /// aligned with their readers.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.seqId);
            Proto.proto_util.writeUByte(msdata, this.bossState);
            Proto.proto_util.writeUByte(msdata, this.todayFirst);
            Proto.proto_util.writeUInt(msdata, this.auctionPrice);
            Proto.proto_util.writeUInt(msdata, this.myAuctionPrice);
            Proto.proto_util.writeUByte(msdata, this.restEnterTimes);
            Proto.proto_util.writeUByte(msdata, this.summonType);
            Proto.proto_util.writeUByte(msdata, this.restSummonTimes);
            Proto.proto_util.writeUByte(msdata, this.bHour);
            Proto.proto_util.writeUByte(msdata, this.bMin);
            Proto.proto_util.writeUByte(msdata, this.eHour);
            Proto.proto_util.writeUByte(msdata, this.eMin);
        }

        /// <summary>
        /// Bosses are appended in stream order. Nothing here looks up or merges entries by seqId.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSummonBoss> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSummonBoss o = new PSummonBoss();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSummonBoss> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSummonBoss o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Every field is a value type, so the clone shares nothing with the original.
        /// </summary>
        public PSummonBoss ShallowCopy()
        {
            return (PSummonBoss)this.MemberwiseClone();
        }

        /// <summary>
        /// Yields the same independent copy as ShallowCopy, but by a full serialize-and-read pass.
        /// </summary>
        public PSummonBoss DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSummonBoss p = new PSummonBoss();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSummonBossRank
    
    /// <summary>
    /// 召唤之书BOSS个人排行榜
    /// </summary>
    [System.Serializable]
    public class PSummonBossRank
    {
        /// <summary>
        /// 排行
        /// </summary>
        public ushort rank;
        /// <summary>
        /// 玩家角色唯一id
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// 玩家等级
        /// </summary>
        public ushort level;
        /// <summary>
        /// 玩家职业
        /// </summary>
        public byte job;
        /// <summary>
        /// 名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// BOSS
        /// </summary>
        public uint damage;

        public PSummonBossRank()
        {
        }

        /// <summary>
        /// Reads rank, roleId, level, job, name and then damage. level is a ushort here, unlike the
        /// single-byte lvl in PStranger, so the two layouts cannot be read with each other's code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.rank = Proto.proto_util.readUShort(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            this.level = Proto.proto_util.readUShort(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.damage = Proto.proto_util.readUInt(msdata);
        }

        /// <summary>
        /// name is written in the middle of the record, so the bytes for damage come after a string
        /// whose length varies from entry to entry.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.rank);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeUShort(msdata, this.level);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUInt(msdata, this.damage);
        }

        /// <summary>
        /// Ranking entries are appended in the order they appear in the stream. Nothing here sorts
        /// them by rank, so the list order is whatever the sender wrote.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSummonBossRank> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSummonBossRank o = new PSummonBossRank();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSummonBossRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSummonBossRank o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Value types plus an immutable string, so the clone is fully independent.
        /// </summary>
        public PSummonBossRank ShallowCopy()
        {
            return (PSummonBossRank)this.MemberwiseClone();
        }

        public PSummonBossRank DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSummonBossRank p = new PSummonBossRank();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSummonBossTrack
    
    /// <summary>
    /// Schedule entry holding a summon type plus start and end times of day, as five single-byte
    /// fields read and written in declaration order.
    /// </summary>
    [System.Serializable]
    public class PSummonBossTrack
    {
        public byte summonType;
        /// <summary>
        /// 开始小时
        /// </summary>
        public byte bHour;
        /// <summary>
        /// 开始分钟
        /// </summary>
        public byte bMin;
        /// <summary>
        /// 结束小时
        /// </summary>
        public byte eHour;
        public byte eMin;

        public PSummonBossTrack()
        {
        }

        /// <summary>
        /// Uses the same five bytes, in the same order, as the tail of PSummonBoss, but as a record
        /// of its own with no seqId or price fields in front.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.summonType = Proto.proto_util.readUByte(msdata);
            this.bHour = Proto.proto_util.readUByte(msdata);
            this.bMin = Proto.proto_util.readUByte(msdata);
            this.eHour = Proto.proto_util.readUByte(msdata);
            this.eMin = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.summonType);
            Proto.proto_util.writeUByte(msdata, this.bHour);
            Proto.proto_util.writeUByte(msdata, this.bMin);
            Proto.proto_util.writeUByte(msdata, this.eHour);
            Proto.proto_util.writeUByte(msdata, this.eMin);
        }

        /// <summary>
        /// Appends one entry per count to p. Entries with identical times are kept as separate
        /// items.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSummonBossTrack> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSummonBossTrack o = new PSummonBossTrack();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSummonBossTrack> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSummonBossTrack o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Five bytes only, so the clone is already independent of the original.
        /// </summary>
        public PSummonBossTrack ShallowCopy()
        {
            return (PSummonBossTrack)this.MemberwiseClone();
        }

        public PSummonBossTrack DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSummonBossTrack p = new PSummonBossTrack();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSummonLog
    
    /// <summary>
    /// 召唤之书boss召唤日志
    /// </summary>
    [System.Serializable]
    public class PSummonLog
    {
        /// <summary>
        /// 序列id
        /// </summary>
        public uint seqId;
        /// <summary>
        /// 角色唯一id
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// 时
        /// </summary>
        public byte hour;
        /// <summary>
        /// 分
        /// </summary>
        public byte min;
        /// <summary>
        /// 角色名
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<PKeyValue> reward = new List<PKeyValue>();
        /// <summary>
        /// 第一次击杀奖励
        /// </summary>
        public List<PKeyValue> firstReward = new List<PKeyValue>();

        public PSummonLog()
        {
        }

        /// <summary>
        /// name is read third, after roleId and before hour and min, despite being declared after
        /// them. Two PKeyValue lists follow, reward before firstReward, each framed by
        /// PKeyValue.readLoop.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.seqId = Proto.proto_util.readUInt(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.hour = Proto.proto_util.readUByte(msdata);
            this.min = Proto.proto_util.readUByte(msdata);
            // Hands in the lists created by the field initializers, so a fresh instance gets them
            // filled in place and never needs a null check.
            PKeyValue.readLoop(msdata, this.reward);
            PKeyValue.readLoop(msdata, this.firstReward);
        }

        /// <summary>
        /// Writes reward before firstReward. Swapping these two calls, or the matching two in read,
        /// would silently exchange the two reward lists.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.seqId);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUByte(msdata, this.hour);
            Proto.proto_util.writeUByte(msdata, this.min);
            PKeyValue.writeLoop(msdata, this.reward);
            PKeyValue.writeLoop(msdata, this.firstReward);
        }

        /// <summary>
        /// Each decoded log entry gets its own reward and firstReward lists from its constructor.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSummonLog> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSummonLog o = new PSummonLog();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSummonLog> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSummonLog o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares both reward lists with the original, so changes to either list show
        /// through both. Only DeepCopy gives the copy lists rebuilt from the written data.
        /// </summary>
        public PSummonLog ShallowCopy()
        {
            return (PSummonLog)this.MemberwiseClone();
        }

        /// <summary>
        /// Rebuilds both reward lists through PKeyValue.writeLoop and PKeyValue.readLoop, so the
        /// copy does not share the original's lists.
        /// </summary>
        public PSummonLog DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSummonLog p = new PSummonLog();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSummonNextTime
    
    /// <summary>
    /// 召唤之书下一次出现boss时间
    /// </summary>
    [System.Serializable]
    public class PSummonNextTime
    {
        /// <summary>
        /// Boss类型
        /// </summary>
        public byte bossType;
        /// <summary>
        /// 时
        /// </summary>
        public byte hour;
        /// <summary>
        /// 分
        /// </summary>
        public byte min;

        public PSummonNextTime()
        {
        }

        /// <summary>
        /// Reads bossType, hour and min as three bytes. hour and min are taken as given, with no
        /// range check.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.bossType = Proto.proto_util.readUByte(msdata);
            this.hour = Proto.proto_util.readUByte(msdata);
            this.min = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.bossType);
            Proto.proto_util.writeUByte(msdata, this.hour);
            Proto.proto_util.writeUByte(msdata, this.min);
        }

        /// <summary>
        /// One entry per count, appended to p in stream order.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSummonNextTime> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSummonNextTime o = new PSummonNextTime();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSummonNextTime> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSummonNextTime o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Three bytes only, so the clone is already independent.
        /// </summary>
        public PSummonNextTime ShallowCopy()
        {
            return (PSummonNextTime)this.MemberwiseClone();
        }

        public PSummonNextTime DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSummonNextTime p = new PSummonNextTime();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSuperGift
    
    /// <summary>
    /// (主角)超级礼包
    /// </summary>
    [System.Serializable]
    public class PSuperGift
    {
        /// <summary>
        /// 礼包id
        /// </summary>
        public uint id;
        /// <summary>
        /// 礼包类型
        /// </summary>
        public byte type;
        /// <summary>
        /// 开始时间
        /// </summary>
        public uint startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public uint endTime;
        /// <summary>
        /// 标记(左侧超级礼包)
        /// </summary>
        public string tag = string.Empty;
        /// <summary>
        /// 描述
        /// </summary>
        public string desc = string.Empty;
        /// <summary>
        /// 子描述
        /// </summary>
        public string subdesc = string.Empty;
        /// <summary>
        /// Tiers of this gift, decoded from a count followed by PSuperGiftData records. The
        /// initializer ensures read always has a list to fill.
        /// </summary>
        public List<PSuperGiftData> data = new List<PSuperGiftData>();

        public PSuperGift()
        {
        }

        /// <summary>
        /// Reads the header (id, type, startTime, endTime), the three strings tag, desc and
        /// subdesc, and finally the tier list. Since the strings and the list vary in length, each
        /// later field's position depends on everything before it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUInt(msdata);
            this.type = Proto.proto_util.readUByte(msdata);
            this.startTime = Proto.proto_util.readUInt(msdata);
            this.endTime = Proto.proto_util.readUInt(msdata);
            this.tag = Proto.proto_util.readString(msdata);
            this.desc = Proto.proto_util.readString(msdata);
            this.subdesc = Proto.proto_util.readString(msdata);
            // Each tier is decoded by PSuperGiftData.read, which in turn decodes its own reward
            // list. One gift therefore nests three levels deep: gift, tiers and rewards.
            PSuperGiftData.readLoop(msdata, this.data);
        }

        /// <summary>
        /// Writes the same sequence as read, ending with the tier list. Anything added after it
        /// would have to be read after the whole nested structure.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUInt(msdata, this.startTime);
            Proto.proto_util.writeUInt(msdata, this.endTime);
            Proto.proto_util.writeString(msdata, this.tag);
            Proto.proto_util.writeString(msdata, this.desc);
            Proto.proto_util.writeString(msdata, this.subdesc);
            PSuperGiftData.writeLoop(msdata, this.data);
        }

        /// <summary>
        /// Each gift decoded here carries its own tier list, and each tier its own reward list.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSuperGift> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSuperGift o = new PSuperGift();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PSuperGift> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSuperGift o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the data list, and with it the very same PSuperGiftData objects.
        /// Changing a tier's count through the clone therefore changes the original as well.
        /// </summary>
        public PSuperGift ShallowCopy()
        {
            return (PSuperGift)this.MemberwiseClone();
        }

        /// <summary>
        /// The round trip rebuilds the tier list with new PSuperGiftData objects and new reward
        /// lists, at the cost of serializing the whole nested structure.
        /// </summary>
        public PSuperGift DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSuperGift p = new PSuperGift();
            p.read(dpms);
            return p;
        }
    }
    #endregion

    #region PSuperGiftData
    
    /// <summary>
    /// 超级礼包档次
    /// </summary>
    [System.Serializable]
    public class PSuperGiftData
    {
        /// <summary>
        /// 索引
        /// </summary>
        public byte index;
        /// <summary>
        /// vip|游戏币
        /// </summary>
        public uint value;
        /// <summary>
        /// vip显示
        /// </summary>
        public byte vip;
        /// <summary>
        /// 已领次数|领取状态0未购买，1已领取，2已购买
        /// </summary>
        public byte count;
        /// <summary>
        /// 次数限制|剩余购买次数
        /// </summary>
        public byte limit;
        /// <summary>
        /// 状态
        /// </summary>
        public byte state;
        /// <summary>
        /// Created by the initializer and filled in place by PKeyValue.readLoop during read.
        /// </summary>
        public List<PKeyValue> reward = new List<PKeyValue>();

        public PSuperGiftData()
        {
        }

        /// <summary>
        /// Reads index, value, vip, count, limit, state and then the reward list. value is the only
        /// uint among the single-byte fields, so it is the width to watch when changing the layout.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.index = Proto.proto_util.readUByte(msdata);
            this.value = Proto.proto_util.readUInt(msdata);
            this.vip = Proto.proto_util.readUByte(msdata);
            this.count = Proto.proto_util.readUByte(msdata);
            this.limit = Proto.proto_util.readUByte(msdata);
            this.state = Proto.proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, this.reward);
        }

        /// <summary>
        /// Writes the reward list last, so each tier's end position depends on how many rewards it
        /// carries.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.index);
            Proto.proto_util.writeUInt(msdata, this.value);
            Proto.proto_util.writeUByte(msdata, this.vip);
            Proto.proto_util.writeUByte(msdata, this.count);
            Proto.proto_util.writeUByte(msdata, this.limit);
            Proto.proto_util.writeUByte(msdata, this.state);
            PKeyValue.writeLoop(msdata, this.reward);
        }

        /// <summary>
        /// Called from PSuperGift.read to decode one gift's tiers, appending them to that gift's
        /// data list.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PSuperGiftData> p)
        {
            short loopnum = Proto.proto_util.readShort(msdata);
            for (short i = 0; i < loopnum; i++)
            {
                PSuperGiftData o = new PSuperGiftData();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// Writes the tier count as a short and then each tier with its nested rewards, which is
        /// the shape PSuperGift.read expects.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PSuperGiftData> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSuperGiftData o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares reward with the original, so rewards changed through either copy show
        /// in both.
        /// </summary>
        public PSuperGiftData ShallowCopy()
        {
            return (PSuperGiftData)this.MemberwiseClone();
        }

        /// <summary>
        /// The stream round trip gives the copy a reward list of its own, rebuilt from the written
        /// data.
        /// </summary>
        public PSuperGiftData DeepCopy()
        {
            MemoryStream dpms = new MemoryStream();
            write(dpms);
            dpms.Position = 0;
            PSuperGiftData p = new PSuperGiftData();
            p.read(dpms);
            return p;
        }
    }
    #endregion

}
