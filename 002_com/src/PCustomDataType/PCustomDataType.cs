/*
 * Defines plain records that the client and server pass through a binary stream. Each class pairs
 * a read and a write method that visit its fields in one fixed order, and both sides must share
 * that order. Lists travel as a signed 16-bit count followed by that many records, handled by each
 * class's static readLoop and writeLoop. Nested records and PKeyValue lists are handed to the
 * inner type's own methods at their place in that order. DeepCopy reuses this path by writing into
 * a fresh stream, rewinding it and reading a new object back, while ShallowCopy clones the fields
 * and shares every list and nested record with the source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType{
/// <summary>
/// One exchange entry whose only variable-length parts are the name string and costList. The
/// Serializable attribute concerns .NET's own serializers and has no effect on the read/write wire
/// format below.
/// </summary>
[Serializable]
public class PExchange{
    public ushort id;         // 兑换ID
    public uint countdown;         // 倒计时
    public uint goodsId;         // 物品Id
    public ushort num;         // 物品个数
    public string name              = string.Empty;    // 物品名字
    /// <summary>
    /// Built up front so that read can fill it and write can emit it on a fresh object without a
    /// null check.
    /// </summary>
    public List<PKeyValue> costList = new List<PKeyValue>();    // 价格列表
    
    public PExchange() {
    }

    /// <summary>
    /// The wire order is id, name, countdown, goodsId, num, costList, which is not the declaration
    /// order. Write must mirror this sequence exactly: a single swapped field shifts every later
    /// read and garbles the rest of the stream.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readUShort(msdata);    // 兑换ID
        name = proto_util.readString(msdata);    // 物品名字
        countdown = proto_util.readUInt(msdata);    // 倒计时
        goodsId = proto_util.readUInt(msdata);    // 物品Id
        num = proto_util.readUShort(msdata);    // 物品个数
        // The price list comes last, so the record's end is known only after PKeyValue.readLoop
        // has consumed its count and entries.
        PKeyValue.readLoop(msdata, costList);    // 价格列表
    }
    /// <summary>
    /// Mirrors read step by step. Adding a field means inserting it at the same position in both
    /// methods and in the peer's layout.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeUShort(msdata, id);    // 兑换ID
        proto_util.writeString(msdata, name);    // 物品名字
        proto_util.writeUInt(msdata, countdown);    // 倒计时
        proto_util.writeUInt(msdata, goodsId);    // 物品Id
        proto_util.writeUShort(msdata, num);    // 物品个数
        PKeyValue.writeLoop(msdata, costList); // 价格列表
    }

    /// <summary>
    /// Reads a signed 16-bit count, then that many records back to back, and appends them to p
    /// without clearing it. A count of 0 or below reads nothing more. Example: a count of 2 leads
    /// to two read calls, the second starting where the first record ended.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PExchange> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PExchange _p = new PExchange();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    /// <summary>
    /// p.Count is cast to short ahead of the records, so the list must hold at most 32767 entries
    /// for the count to read back unchanged.
    /// </summary>
    public static void writeLoop(MemoryStream msdata, List<PExchange> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PExchange _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// MemberwiseClone copies field values only, so the clone and the source share one costList,
    /// and adding to either list changes both. The name string is shared too, which is harmless
    /// because strings are immutable.
    /// </summary>
    public PExchange ShallowCopy() {
        return (PExchange)MemberwiseClone();
    }
    
    /// <summary>
    /// Writing this object into a new stream and reading it back gives the copy its own costList,
    /// separate from the source's.
    /// </summary>
    public PExchange DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        // The rewind is required: after write the position sits at the end of the data, and read
        // would start past it.
        ms.Position = 0;
        PExchange copy = new PExchange();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Invite reward entry whose wire layout places the goods list between id and state.
/// </summary>
[Serializable]
public class PFbInviteGoods{
    public ushort id;         // 奖励标识
    public byte state;         // 状态：0-未完成 1-可领取 2-已领取
    public List<PKeyValue> goodsList = new List<PKeyValue>();    // 奖励物品列表
    
    public PFbInviteGoods() {
    }

    /// <summary>
    /// The order is id, goodsList, state, so state can only be reached after the whole
    /// variable-length list has been consumed.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readUShort(msdata);    // 奖励标识
        PKeyValue.readLoop(msdata, goodsList);    // 奖励物品列表
        state = proto_util.readUByte(msdata);    // 状态：0-未完成 1-可领取 2-已领取
    }
    public void write(MemoryStream msdata) {
        proto_util.writeUShort(msdata, id);    // 奖励标识
        PKeyValue.writeLoop(msdata, goodsList); // 奖励物品列表
        proto_util.writeUByte(msdata, state);    // 状态：0-未完成 1-可领取 2-已领取
    }

    /// <summary>
    /// Same count-then-records scheme as the other list helpers, and results are appended to
    /// whatever p already holds.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFbInviteGoods> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFbInviteGoods _p = new PFbInviteGoods();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFbInviteGoods> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFbInviteGoods _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// The clone shares goodsList with the source, so use DeepCopy when either list will be edited.
    /// </summary>
    public PFbInviteGoods ShallowCopy() {
        return (PFbInviteGoods)MemberwiseClone();
    }
    
    /// <summary>
    /// The stream round trip gives the copy a goodsList separate from the source's.
    /// </summary>
    public PFbInviteGoods DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFbInviteGoods copy = new PFbInviteGoods();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Field boss status made only of scalar fields, so copies never share state.
/// </summary>
[Serializable]
public class PFieldBoss{
    public byte id;         // 野外BOSS标识 参考javaconfig.xml
    public uint mapId;         // 地图ID 参考javaconfig.xml
    public byte state;         // Boss状态 0-等待 1-进入 2-死亡
    public byte curNum;         // 当前场次 1-6
    public byte maxNum;         // 最大场次 1-6
    public byte curGuildNum;         // 帮派当前个数
    public byte maxGuildNum;         // 帮派最大个数
    
    public PFieldBoss() {
    }

    /// <summary>
    /// Here the read order equals the declaration order. All counters travel as unsigned bytes,
    /// which caps each one at 255 on the wire.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readUByte(msdata);    // 野外BOSS标识 参考javaconfig.xml
        mapId = proto_util.readUInt(msdata);    // 地图ID 参考javaconfig.xml
        state = proto_util.readUByte(msdata);    // Boss状态 0-等待 1-进入 2-死亡
        curNum = proto_util.readUByte(msdata);    // 当前场次 1-6
        maxNum = proto_util.readUByte(msdata);    // 最大场次 1-6
        curGuildNum = proto_util.readUByte(msdata);    // 帮派当前个数
        maxGuildNum = proto_util.readUByte(msdata);    // 帮派最大个数
    }
    /// <summary>
    /// Must keep the same seven steps in the same order as read.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeUByte(msdata, id);    // 野外BOSS标识 参考javaconfig.xml
        proto_util.writeUInt(msdata, mapId);    // 地图ID 参考javaconfig.xml
        proto_util.writeUByte(msdata, state);    // Boss状态 0-等待 1-进入 2-死亡
        proto_util.writeUByte(msdata, curNum);    // 当前场次 1-6
        proto_util.writeUByte(msdata, maxNum);    // 最大场次 1-6
        proto_util.writeUByte(msdata, curGuildNum);    // 帮派当前个数
        proto_util.writeUByte(msdata, maxGuildNum);    // 帮派最大个数
    }

    /// <summary>
    /// Reads the 16-bit count first, then one fixed layout per boss, appending to p.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFieldBoss> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFieldBoss _p = new PFieldBoss();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFieldBoss> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFieldBoss _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// With no reference-type fields, this clone is already independent of the source and gives the
    /// same result as DeepCopy without a stream round trip.
    /// </summary>
    public PFieldBoss ShallowCopy() {
        return (PFieldBoss)MemberwiseClone();
    }
    
    /// <summary>
    /// Gives the same result as ShallowCopy for this type, at the cost of allocating a stream.
    /// </summary>
    public PFieldBoss DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFieldBoss copy = new PFieldBoss();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Summary of a role, with its job, sex, level and fight value.
/// </summary>
[Serializable]
public class PFirstKiller{
    public ulong id;         // 角色ID
    public byte job;         // 职业：1-战士 2-魔法师 3-刺客
    public byte sex;         // 性别：1-男 2-女
    public byte lvl;         // 等级
    public uint fight;         // 战力
    public string name              = string.Empty;    // 角色名
    
    public PFirstKiller() {
    }

    /// <summary>
    /// name is read second, right after id, although it is declared last. Keep this position in
    /// both read and write.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readULong(msdata);    // 角色ID
        name = proto_util.readString(msdata);    // 角色名
        job = proto_util.readUByte(msdata);    // 职业：1-战士 2-魔法师 3-刺客
        sex = proto_util.readUByte(msdata);    // 性别：1-男 2-女
        lvl = proto_util.readUByte(msdata);    // 等级
        fight = proto_util.readUInt(msdata);    // 战力
    }
    public void write(MemoryStream msdata) {
        proto_util.writeULong(msdata, id);    // 角色ID
        proto_util.writeString(msdata, name);    // 角色名
        proto_util.writeUByte(msdata, job);    // 职业：1-战士 2-魔法师 3-刺客
        proto_util.writeUByte(msdata, sex);    // 性别：1-男 2-女
        proto_util.writeUByte(msdata, lvl);    // 等级
        proto_util.writeUInt(msdata, fight);    // 战力
    }

    /// <summary>
    /// Appends count-prefixed records to p, and reads nothing past the count when the count is
    /// zero.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFirstKiller> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFirstKiller _p = new PFirstKiller();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFirstKiller> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFirstKiller _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// Only the immutable name string is shared, so this clone behaves as an independent copy.
    /// </summary>
    public PFirstKiller ShallowCopy() {
        return (PFirstKiller)MemberwiseClone();
    }
    
    public PFirstKiller DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFirstKiller copy = new PFirstKiller();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Flower gift record that embeds two PFlowerRole records inline.
/// </summary>
[Serializable]
public class PFlowerGlobal{
    public uint presentTime;         // 赠送时间
    public byte type;         // 花的种类  1普通 2杯 3捧 4束 5300 6520 7999
    public uint num;         // 花的数量
    /// <summary>
    /// Built in advance so that read can fill it in place. read never replaces the instance, so any
    /// holder of sender sees the newly read values.
    /// </summary>
    public PFlowerRole sender = new PFlowerRole();    // 发送者（赠送者）
    public PFlowerRole receiver = new PFlowerRole();    // 接收者
    
    public PFlowerGlobal() {
    }

    public void read(MemoryStream msdata) {
        presentTime = proto_util.readUInt(msdata);    // 赠送时间
        type = proto_util.readUByte(msdata);    // 花的种类  1普通 2杯 3捧 4束 5300 6520 7999
        num = proto_util.readUInt(msdata);    // 花的数量
        // The sender is read before the receiver. Both use the same PFlowerRole layout with no
        // prefix or tag, so this position is the only thing that tells them apart.
        sender.read(msdata);    // 发送者（赠送者）
        receiver.read(msdata);    // 接收者
    }
    /// <summary>
    /// Must write sender before receiver, matching read.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeUInt(msdata, presentTime);    // 赠送时间
        proto_util.writeUByte(msdata, type);    // 花的种类  1普通 2杯 3捧 4束 5300 6520 7999
        proto_util.writeUInt(msdata, num);    // 花的数量
        sender.write(msdata);    // 发送者（赠送者）
        receiver.write(msdata);    // 接收者
    }

    /// <summary>
    /// Each record in the list carries two full role records, so one record's length depends on
    /// both names.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFlowerGlobal> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFlowerGlobal _p = new PFlowerGlobal();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFlowerGlobal> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFlowerGlobal _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// The clone shares the same sender and receiver objects as the source, so editing a role
    /// through one changes the other.
    /// </summary>
    public PFlowerGlobal ShallowCopy() {
        return (PFlowerGlobal)MemberwiseClone();
    }
    
    /// <summary>
    /// The round trip gives the copy its own sender and receiver instances.
    /// </summary>
    public PFlowerGlobal DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFlowerGlobal copy = new PFlowerGlobal();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Single-sided flower record holding one embedded role.
/// </summary>
[Serializable]
public class PFlowerLog{
    public uint presentTime;         // 赠送时间
    public byte type;         // 花的种类
    public uint num;         // 花的数量
    public PFlowerRole player = new PFlowerRole();    // 赠送者或接受者
    
    public PFlowerLog() {
    }

    public void read(MemoryStream msdata) {
        presentTime = proto_util.readUInt(msdata);    // 赠送时间
        type = proto_util.readUByte(msdata);    // 花的种类
        num = proto_util.readUInt(msdata);    // 花的数量
        // The role record follows num directly, and the wire carries no flag for which side of the
        // gift it is.
        player.read(msdata);    // 赠送者或接受者
    }
    public void write(MemoryStream msdata) {
        proto_util.writeUInt(msdata, presentTime);    // 赠送时间
        proto_util.writeUByte(msdata, type);    // 花的种类
        proto_util.writeUInt(msdata, num);    // 花的数量
        player.write(msdata);    // 赠送者或接受者
    }

    /// <summary>
    /// Same count-prefixed append scheme as the other list helpers.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFlowerLog> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFlowerLog _p = new PFlowerLog();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFlowerLog> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFlowerLog _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// The clone and the source share the same player object.
    /// </summary>
    public PFlowerLog ShallowCopy() {
        return (PFlowerLog)MemberwiseClone();
    }
    
    /// <summary>
    /// Through the stream round trip, the copy gets a player instance of its own.
    /// </summary>
    public PFlowerLog DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFlowerLog copy = new PFlowerLog();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Like PFlowerLog but without num, and with the embedded role always the sender.
/// </summary>
[Serializable]
public class PFlowerRecv{
    public uint presentTime;         // 礼物赠送时间
    public byte type;         // 花的种类
    public PFlowerRole sender = new PFlowerRole();    // 赠送者
    
    public PFlowerRecv() {
    }

    /// <summary>
    /// Two scalars come first, then the inline sender record.
    /// </summary>
    public void read(MemoryStream msdata) {
        presentTime = proto_util.readUInt(msdata);    // 礼物赠送时间
        type = proto_util.readUByte(msdata);    // 花的种类
        sender.read(msdata);    // 赠送者
    }
    public void write(MemoryStream msdata) {
        proto_util.writeUInt(msdata, presentTime);    // 礼物赠送时间
        proto_util.writeUByte(msdata, type);    // 花的种类
        sender.write(msdata);    // 赠送者
    }

    /// <summary>
    /// Appends count-prefixed entries to p.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFlowerRecv> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFlowerRecv _p = new PFlowerRecv();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFlowerRecv> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFlowerRecv _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// The clone shares the sender object with the source.
    /// </summary>
    public PFlowerRecv ShallowCopy() {
        return (PFlowerRecv)MemberwiseClone();
    }
    
    /// <summary>
    /// The copy gets its own sender instance through the write/read round trip.
    /// </summary>
    public PFlowerRecv DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFlowerRecv copy = new PFlowerRecv();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Role summary embedded inside the flower records. Unlike PFirstKiller and PFootholdRoleInfo, lvl
/// is an unsigned short and name goes last on the wire.
/// </summary>
[Serializable]
public class PFlowerRole{
    public ulong roleId;         // 角色ID
    public byte job;         // 职业：1-战士 2-魔法师 3-刺客
    public byte sex;         // 性别：1-男 2-女
    public ushort lvl;         // 等级
    public string name              = string.Empty;    // 角色名
    
    public PFlowerRole() {
    }

    /// <summary>
    /// name is last, after the scalar fields, so inside PFlowerGlobal the receiver starts right
    /// after the sender's name.
    /// </summary>
    public void read(MemoryStream msdata) {
        roleId = proto_util.readULong(msdata);    // 角色ID
        job = proto_util.readUByte(msdata);    // 职业：1-战士 2-魔法师 3-刺客
        sex = proto_util.readUByte(msdata);    // 性别：1-男 2-女
        lvl = proto_util.readUShort(msdata);    // 等级
        name = proto_util.readString(msdata);    // 角色名
    }
    /// <summary>
    /// Must keep the same order as read, because any enclosing record's later fields depend on
    /// where this one ends.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeULong(msdata, roleId);    // 角色ID
        proto_util.writeUByte(msdata, job);    // 职业：1-战士 2-魔法师 3-刺客
        proto_util.writeUByte(msdata, sex);    // 性别：1-男 2-女
        proto_util.writeUShort(msdata, lvl);    // 等级
        proto_util.writeString(msdata, name);    // 角色名
    }

    /// <summary>
    /// Reads a count and then one inline role per entry, appending to p.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFlowerRole> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFlowerRole _p = new PFlowerRole();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFlowerRole> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFlowerRole _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// Only the immutable name string is shared, so the clone acts as independent.
    /// </summary>
    public PFlowerRole ShallowCopy() {
        return (PFlowerRole)MemberwiseClone();
    }
    
    public PFlowerRole DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFlowerRole copy = new PFlowerRole();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Role summary like PFirstKiller but without sex.
/// </summary>
[Serializable]
public class PFootholdRoleInfo{
    public ulong id;         // 角色ID
    public byte job;         // 职业：1-战士 2-魔法师 3-刺客
    public byte lvl;         // 等级
    public uint fight;         // 战力
    public string name              = string.Empty;    // 角色名
    
    public PFootholdRoleInfo() {
    }

    /// <summary>
    /// name comes second on the wire, after id and before the byte fields.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readULong(msdata);    // 角色ID
        name = proto_util.readString(msdata);    // 角色名
        job = proto_util.readUByte(msdata);    // 职业：1-战士 2-魔法师 3-刺客
        lvl = proto_util.readUByte(msdata);    // 等级
        fight = proto_util.readUInt(msdata);    // 战力
    }
    /// <summary>
    /// Mirrors read, with name written right after id.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeULong(msdata, id);    // 角色ID
        proto_util.writeString(msdata, name);    // 角色名
        proto_util.writeUByte(msdata, job);    // 职业：1-战士 2-魔法师 3-刺客
        proto_util.writeUByte(msdata, lvl);    // 等级
        proto_util.writeUInt(msdata, fight);    // 战力
    }

    /// <summary>
    /// Appends count-prefixed records to p without clearing it.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PFootholdRoleInfo> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PFootholdRoleInfo _p = new PFootholdRoleInfo();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PFootholdRoleInfo> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PFootholdRoleInfo _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// The clone acts as independent because only the immutable name is shared.
    /// </summary>
    public PFootholdRoleInfo ShallowCopy() {
        return (PFootholdRoleInfo)MemberwiseClone();
    }
    
    public PFootholdRoleInfo DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PFootholdRoleInfo copy = new PFootholdRoleInfo();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Gift entry whose five fields are always sent, whatever type holds.
/// </summary>
[Serializable]
public class PGift{
    public byte type;         // 类型
    public uint id;         // 道具类型存放物品ID，宝物存配置ID
    public ushort num;         // 数量
    public uint trumpId;         // 宝物唯一ID
    public byte star;         // 宝物星级
    
    public PGift() {
    }

    /// <summary>
    /// trumpId and star are read every time, so both sides must include them in every gift.
    /// </summary>
    public void read(MemoryStream msdata) {
        type = proto_util.readUByte(msdata);    // 类型
        id = proto_util.readUInt(msdata);    // 道具类型存放物品ID，宝物存配置ID
        num = proto_util.readUShort(msdata);    // 数量
        trumpId = proto_util.readUInt(msdata);    // 宝物唯一ID
        star = proto_util.readUByte(msdata);    // 宝物星级
    }
    /// <summary>
    /// Same order as read: type, id, num, trumpId, star.
    /// </summary>
    public void write(MemoryStream msdata) {
        proto_util.writeUByte(msdata, type);    // 类型
        proto_util.writeUInt(msdata, id);    // 道具类型存放物品ID，宝物存配置ID
        proto_util.writeUShort(msdata, num);    // 数量
        proto_util.writeUInt(msdata, trumpId);    // 宝物唯一ID
        proto_util.writeUByte(msdata, star);    // 宝物星级
    }

    /// <summary>
    /// Appends count-prefixed gifts to p.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PGift> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PGift _p = new PGift();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PGift> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PGift _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// All fields are value types, so this clone is fully independent.
    /// </summary>
    public PGift ShallowCopy() {
        return (PGift)MemberwiseClone();
    }
    
    public PGift DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PGift copy = new PGift();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
/// <summary>
/// Two-field record with a role id and a type byte.
/// </summary>
[Serializable]
public class PGmZhy{
    public ulong id;         // 角色ID
    public byte type;         // 掉落类型 1金币2钻石3钻石碎片物品4装备
    
    public PGmZhy() {
    }

    /// <summary>
    /// id comes before type on the wire.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readULong(msdata);    // 角色ID
        type = proto_util.readUByte(msdata);    // 掉落类型 1金币2钻石3钻石碎片物品4装备
    }
    public void write(MemoryStream msdata) {
        proto_util.writeULong(msdata, id);    // 角色ID
        proto_util.writeUByte(msdata, type);    // 掉落类型 1金币2钻石3钻石碎片物品4装备
    }

    /// <summary>
    /// Appends count-prefixed entries to p.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PGmZhy> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PGmZhy _p = new PGmZhy();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PGmZhy> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PGmZhy _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// A clone of value fields only, independent of the source.
    /// </summary>
    public PGmZhy ShallowCopy() {
        return (PGmZhy)MemberwiseClone();
    }
    
    public PGmZhy DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PGmZhy copy = new PGmZhy();
        copy.read(ms);
        return copy;
    }
}
}
namespace PCustomDataType{
// 黄金战场协议
public class PGoldGoods{
    /// <summary>
    /// Holds id and remain. The class carries no Serializable attribute and no copy helpers, so
    /// copying it means assigning both fields.
    /// </summary>
    public uint id; // 道具ID 
    public uint remain; // 剩余个数
    
    public PGoldGoods() {
    }

    /// <summary>
    /// Both fields are unsigned ints, read in declaration order.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readUInt(msdata);    // 道具ID 
        remain = proto_util.readUInt(msdata);    // 剩余个数
    }
    public void write(MemoryStream msdata) {
        proto_util.writeUInt(msdata, id);    // 道具ID 
        proto_util.writeUInt(msdata, remain);    // 剩余个数
    }

    /// <summary>
    /// Appends count-prefixed goods to p, and reads nothing more for a zero count.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PGoldGoods> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PGoldGoods _p = new PGoldGoods();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    /// <summary>
    /// The count is written as a short, so lists longer than 32767 entries do not read back
    /// unchanged.
    /// </summary>
    public static void writeLoop(MemoryStream msdata, List<PGoldGoods> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PGoldGoods _p in p) {
            _p.write(msdata);
        }
    }
    
}
}
namespace PCustomDataType{
/// <summary>
/// Growth task progress record.
/// </summary>
[Serializable]
public class PGrowTask{
    public uint id;         // 标识
    public byte state;         // 0未领取，1可领取，2已领取
    /// <summary>
    /// n and sum are sent as received: for example n=7, sum=20 arrives as is. state travels
    /// separately and is not derived from them here.
    /// </summary>
    public uint n;         // 已杀怪数量
    public uint sum;         // 总共要杀怪数量
    
    public PGrowTask() {
    }

    /// <summary>
    /// Fields are read in declaration order: id, state, n, sum.
    /// </summary>
    public void read(MemoryStream msdata) {
        id = proto_util.readUInt(msdata);    // 标识
        state = proto_util.readUByte(msdata);    // 0未领取，1可领取，2已领取
        n = proto_util.readUInt(msdata);    // 已杀怪数量
        sum = proto_util.readUInt(msdata);    // 总共要杀怪数量
    }
    public void write(MemoryStream msdata) {
        proto_util.writeUInt(msdata, id);    // 标识
        proto_util.writeUByte(msdata, state);    // 0未领取，1可领取，2已领取
        proto_util.writeUInt(msdata, n);    // 已杀怪数量
        proto_util.writeUInt(msdata, sum);    // 总共要杀怪数量
    }

    /// <summary>
    /// Appends count-prefixed tasks to p without clearing it.
    /// </summary>
    public static void readLoop(MemoryStream msdata, List<PGrowTask> p) {
        int _length = proto_util.readShort(msdata);
        for(int _i = 0; _i < _length; ++_i) {
            PGrowTask _p = new PGrowTask();
            _p.read(msdata);
            p.Add(_p);
        }
    }
    public static void writeLoop(MemoryStream msdata, List<PGrowTask> p) {
        proto_util.writeShort(msdata, (short)p.Count);
        foreach (PGrowTask _p in p) {
            _p.write(msdata);
        }
    }
    
    /// <summary>
    /// All fields are value types, so the clone is already independent.
    /// </summary>
    public PGrowTask ShallowCopy() {
        return (PGrowTask)MemberwiseClone();
    }
    
    /// <summary>
    /// Gives the same result as ShallowCopy for this type, by way of a stream round trip.
    /// </summary>
    public PGrowTask DeepCopy() {
        MemoryStream ms = new MemoryStream();
        write(ms);
        ms.Position = 0;
        PGrowTask copy = new PGrowTask();
        copy.read(ms);
        return copy;
    }
}
}
