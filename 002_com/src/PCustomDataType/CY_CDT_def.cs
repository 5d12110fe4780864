/*
 * Defines record types that move between their fields and a MemoryStream through the proto_util
 * helpers. Each type follows one pattern. Read takes its fields in a fixed order, and write emits
 * them in that same order. readLoop and writeLoop frame a list of records with a leading short
 * count. DeepCopy round-trips a record through a scratch stream. Composite types nest other
 * records inline with no framing of their own, so a reader must consume each record fully before
 * the next one begins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
namespace PCustomDataType{
    /// <summary>
    /// A record holding a single list of unsigned integers; the constructor supplies an empty list
    /// so read has a list to fill and write on a fresh instance never meets a null list.
    /// </summary>
    [Serializable]
    public class PInt{
        /// <summary>
        /// Filled by read and emitted by write through the proto_util loop helpers, so its form on
        /// the stream is whatever framing those helpers use for a uint list.
        /// </summary>
        public List<uint> element;

        public PInt(){
            element = new List<uint>();
        }

        /// <summary>
        /// Reads into the list the constructor created rather than assigning a new one, so that
        /// same list object ends up holding the data.
        /// </summary>
        public void read(MemoryStream msdata){
            proto_util.readLoopUInt(msdata,element);
        }

        public void write(MemoryStream msdata){
            proto_util.writeLoopUInt(msdata,element);
        }

        /// <summary>
        /// Reads a short count and then that many records, appending each one to p; entries already
        /// in p are kept, so pass an empty list to get only what the stream holds. A count of 0
        /// reads nothing more and leaves p unchanged.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PInt> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PInt instance = new PInt();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        /// <summary>
        /// Writes the count first so readLoop knows how many records follow; the count is p.Count
        /// cast to short, and each record is then written by the same write that read mirrors.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PInt> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PInt instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies field references, so the clone and the original share one element
        /// list, and adding to either list shows in both.
        /// </summary>
        public PInt ShallowCopy()
        {
            return (PInt)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips through a scratch stream. Write serializes this record, Position is reset to
        /// 0 so read starts at the beginning rather than at the end, and read fills a fresh
        /// instance whose constructor already made a new list. The copy therefore owns its own
        /// list. This works only while read and write handle the fields in the same order.
        /// </summary>
        public  PInt DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PInt copy = new PInt ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Three values kept in the order id, n, state; every field is a value type, so a ShallowCopy
    /// is already independent of the original.
    /// </summary>
    [Serializable]
    public class PInvestment{
        public ushort id;
        public ushort n;
        public byte state;

        public PInvestment(){
        }

        /// <summary>
        /// This order must match write exactly, because the stream carries no field names or
        /// separators; swapping id and n in only one of the two methods would silently exchange
        /// their values.
        /// </summary>
        public void read(MemoryStream msdata){
            id = proto_util.readUShort(msdata);
            n = proto_util.readUShort(msdata);
            state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUShort(msdata,id);
            proto_util.writeUShort(msdata,n);
            proto_util.writeUByte(msdata,state);
        }

        /// <summary>
        /// Same framing as PInt.readLoop: a short count followed by that many records, appended to
        /// p without clearing it.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PInvestment> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PInvestment instance = new PInvestment();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PInvestment> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PInvestment instance in p){
                instance.write(msdata);
            }
        }

        public PInvestment ShallowCopy()
        {
            return (PInvestment)this.MemberwiseClone();
        }

        /// <summary>
        /// For this record, which holds only values, the result equals ShallowCopy, but it is
        /// produced by a serialize-and-read round trip through a new MemoryStream.
        /// </summary>
        public  PInvestment DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PInvestment copy = new PInvestment ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Four values kept in the order targetId, n, sum, state; there are no reference fields, so
    /// copies never share state.
    /// </summary>
    [Serializable]
    public class PInviteCodeTarget{
        public uint targetId;
        public uint n;
        public uint sum;
        public byte state;

        public PInviteCodeTarget(){
        }

        /// <summary>
        /// The three uint fields come before the state byte, mirroring write, and the next record
        /// in a list starts right after state.
        /// </summary>
        public void read(MemoryStream msdata){
            targetId = proto_util.readUInt(msdata);
            n = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,targetId);
            proto_util.writeUInt(msdata,n);
            proto_util.writeUInt(msdata,sum);
            proto_util.writeUByte(msdata,state);
        }

        public static void readLoop(MemoryStream msdata,List<PInviteCodeTarget> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PInviteCodeTarget instance = new PInviteCodeTarget();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PInviteCodeTarget> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PInviteCodeTarget instance in p){
                instance.write(msdata);
            }
        }

        public PInviteCodeTarget ShallowCopy()
        {
            return (PInviteCodeTarget)this.MemberwiseClone();
        }

        public  PInviteCodeTarget DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PInviteCodeTarget copy = new PInviteCodeTarget ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Pairs a byte key with a list of uint values; because key is a byte, only keys from 0 to 255
    /// fit.
    /// </summary>
    [Serializable]
    public class PItem{
        public byte key;
        public List<uint> value;

        public PItem(){
            value = new List<uint>();
        }

        public void read(MemoryStream msdata){
            key = proto_util.readUByte(msdata);
            // The key is consumed first, so the list helper starts at the position just past it.
            proto_util.readLoopUInt(msdata,value);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUByte(msdata,key);
            proto_util.writeLoopUInt(msdata,value);
        }

        public static void readLoop(MemoryStream msdata,List<PItem> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PItem instance = new PItem();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PItem> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PItem instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// key is copied into the clone but the value list is shared, so reassigning copy.key
        /// leaves the original alone while adding to copy.value changes both.
        /// </summary>
        public PItem ShallowCopy()
        {
            return (PItem)this.MemberwiseClone();
        }

        public  PItem DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PItem copy = new PItem ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Same shape as PItem but with a uint key; the constructor's empty list lets write run on a
    /// fresh instance and emit an empty list.
    /// </summary>
    [Serializable]
    public class PKeyList{
        public uint key;
        public List<uint> list;

        public PKeyList(){
            list = new List<uint>();
        }

        public void read(MemoryStream msdata){
            key = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata,list);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,key);
            proto_util.writeLoopUInt(msdata,list);
        }

        public static void readLoop(MemoryStream msdata,List<PKeyList> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKeyList instance = new PKeyList();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKeyList> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKeyList instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the list with the original, as in PItem.ShallowCopy.
        /// </summary>
        public PKeyList ShallowCopy()
        {
            return (PKeyList)this.MemberwiseClone();
        }

        /// <summary>
        /// The copy gets its own list because read fills the one the new instance's constructor
        /// created.
        /// </summary>
        public  PKeyList DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKeyList copy = new PKeyList ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Pairs a uint key with a string; val starts as string.Empty, so a fresh instance written
    /// before it is filled sends an empty string rather than a null.
    /// </summary>
    [Serializable]
    public class PKeyString{
        public uint key;
        public string val;

        public PKeyString(){
            val = string.Empty;
        }

        public void read(MemoryStream msdata){
            key = proto_util.readUInt(msdata);
            // The string's framing is decided by proto_util.readString and writeString, and the
            // next record lines up only if the two agree.
            val = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,key);
            proto_util.writeString(msdata,val);
        }

        public static void readLoop(MemoryStream msdata,List<PKeyString> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKeyString instance = new PKeyString();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKeyString> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKeyString instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The clone refers to the same string object, and strings cannot be changed in place, so
        /// reassigning val on either object leaves the other alone.
        /// </summary>
        public PKeyString ShallowCopy()
        {
            return (PKeyString)this.MemberwiseClone();
        }

        public  PKeyString DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKeyString copy = new PKeyString ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A plain key and value, both uint; it is also the element type of PLimitGoods.items, so
    /// changing its layout changes the layout of every PLimitGoods record.
    /// </summary>
    [Serializable]
    public class PKeyValue{
        public uint key;
        public uint val;

        public PKeyValue(){
        }

        public void read(MemoryStream msdata){
            key = proto_util.readUInt(msdata);
            val = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,key);
            proto_util.writeUInt(msdata,val);
        }

        /// <summary>
        /// Also called from PLimitGoods.read to fill items; because it appends, reading into a
        /// PLimitGoods that already holds items adds to them.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PKeyValue> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKeyValue instance = new PKeyValue();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKeyValue> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKeyValue instance in p){
                instance.write(msdata);
            }
        }

        public PKeyValue ShallowCopy()
        {
            return (PKeyValue)this.MemberwiseClone();
        }

        public  PKeyValue DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKeyValue copy = new PKeyValue ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A nested PKwFinalRole followed by flower and hurtAdd. The role is created in the constructor
    /// because read calls role.read directly and would throw a NullReferenceException on a null
    /// role.
    /// </summary>
    [Serializable]
    public class PKwFinalActor{
        public PKwFinalRole role;
        public uint flower;
        public ushort hurtAdd;

        public PKwFinalActor(){
            role = new PKwFinalRole();
        }

        /// <summary>
        /// The role's fields come first on the stream with no length prefix, so role.read must
        /// consume exactly what role.write produced before flower is read.
        /// </summary>
        public void read(MemoryStream msdata){
            role.read(msdata);
            flower = proto_util.readUInt(msdata);
            hurtAdd = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata){
            role.write(msdata);
            proto_util.writeUInt(msdata,flower);
            proto_util.writeUShort(msdata,hurtAdd);
        }

        public static void readLoop(MemoryStream msdata,List<PKwFinalActor> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwFinalActor instance = new PKwFinalActor();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwFinalActor> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwFinalActor instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the same PKwFinalRole object, so editing copy.role.name also changes
        /// the original's role.
        /// </summary>
        public PKwFinalActor ShallowCopy()
        {
            return (PKwFinalActor)this.MemberwiseClone();
        }

        /// <summary>
        /// Here the round trip matters: the new instance's constructor creates a separate role and
        /// read fills it, so the copy's role is independent of the original's.
        /// </summary>
        public  PKwFinalActor DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwFinalActor copy = new PKwFinalActor ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A ranking row stored in the order rank, roleId, name, score, kill, serverId.
    /// </summary>
    [Serializable]
    public class PKwFinalRank{
        public ushort rank;
        public ulong roleId;
        public string name;
        public uint score;
        public uint kill;
        public ushort serverId;

        public PKwFinalRank(){
            name = string.Empty;
        }

        /// <summary>
        /// name sits between roleId and score, so score, kill and serverId are read correctly only
        /// if readString consumes exactly the string that writeString produced.
        /// </summary>
        public void read(MemoryStream msdata){
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
            serverId = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUShort(msdata,rank);
            proto_util.writeULong(msdata,roleId);
            proto_util.writeString(msdata,name);
            proto_util.writeUInt(msdata,score);
            proto_util.writeUInt(msdata,kill);
            proto_util.writeUShort(msdata,serverId);
        }

        public static void readLoop(MemoryStream msdata,List<PKwFinalRank> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwFinalRank instance = new PKwFinalRank();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwFinalRank> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwFinalRank instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// name is the only reference field and strings are immutable, so the clone behaves as an
        /// independent copy.
        /// </summary>
        public PKwFinalRank ShallowCopy()
        {
            return (PKwFinalRank)this.MemberwiseClone();
        }

        public  PKwFinalRank DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwFinalRank copy = new PKwFinalRank ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// Role details embedded inline by PKwFinalActor and PKwWinner; adding or reordering a field
    /// here changes the stream layout of both of those types too.
    /// </summary>
    [Serializable]
    public class PKwFinalRole{
        public ulong id;
        public string name;
        public byte sex;
        public byte job;
        public byte lvl;
        public uint fight;
        public uint weaponId;
        public uint fashionId;
        public uint wing;
        public byte wingAwakeLevel;
        public byte weaponStar;
        public byte fashionStar;

        public PKwFinalRole(){
            name = string.Empty;
        }

        /// <summary>
        /// Twelve fields in fixed order: id, name, three bytes, four uints, then three more bytes;
        /// write lists them identically.
        /// </summary>
        public void read(MemoryStream msdata){
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            fight = proto_util.readUInt(msdata);
            weaponId = proto_util.readUInt(msdata);
            fashionId = proto_util.readUInt(msdata);
            wing = proto_util.readUInt(msdata);
            wingAwakeLevel = proto_util.readUByte(msdata);
            weaponStar = proto_util.readUByte(msdata);
            fashionStar = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeULong(msdata,id);
            proto_util.writeString(msdata,name);
            proto_util.writeUByte(msdata,sex);
            proto_util.writeUByte(msdata,job);
            proto_util.writeUByte(msdata,lvl);
            proto_util.writeUInt(msdata,fight);
            proto_util.writeUInt(msdata,weaponId);
            proto_util.writeUInt(msdata,fashionId);
            proto_util.writeUInt(msdata,wing);
            proto_util.writeUByte(msdata,wingAwakeLevel);
            proto_util.writeUByte(msdata,weaponStar);
            proto_util.writeUByte(msdata,fashionStar);
        }

        public static void readLoop(MemoryStream msdata,List<PKwFinalRole> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwFinalRole instance = new PKwFinalRole();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwFinalRole> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwFinalRole instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The record nests nothing and name is its only reference field, so the clone is
        /// effectively independent.
        /// </summary>
        public PKwFinalRole ShallowCopy()
        {
            return (PKwFinalRole)this.MemberwiseClone();
        }

        public  PKwFinalRole DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwFinalRole copy = new PKwFinalRole ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A ranking row that matches PKwFinalRank up to name, then carries vip and phase bytes and a
    /// score, with no kill or serverId.
    /// </summary>
    [Serializable]
    public class PKwQualifyRank{
        public ushort rank;
        public ulong roldId;
        public string name;
        public byte vip;
        public byte phase;
        public uint score;

        public PKwQualifyRank(){
            name = string.Empty;
        }

        /// <summary>
        /// Read order rank, roldId, name, vip, phase, score matches write below.
        /// </summary>
        public void read(MemoryStream msdata){
            rank = proto_util.readUShort(msdata);
            roldId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            vip = proto_util.readUByte(msdata);
            phase = proto_util.readUByte(msdata);
            score = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUShort(msdata,rank);
            proto_util.writeULong(msdata,roldId);
            proto_util.writeString(msdata,name);
            proto_util.writeUByte(msdata,vip);
            proto_util.writeUByte(msdata,phase);
            proto_util.writeUInt(msdata,score);
        }

        public static void readLoop(MemoryStream msdata,List<PKwQualifyRank> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwQualifyRank instance = new PKwQualifyRank();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwQualifyRank> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwQualifyRank instance in p){
                instance.write(msdata);
            }
        }

        public PKwQualifyRank ShallowCopy()
        {
            return (PKwQualifyRank)this.MemberwiseClone();
        }

        public  PKwQualifyRank DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwQualifyRank copy = new PKwQualifyRank ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A type byte paired with a uint val; read stores type as it arrives and gives it no meaning
    /// of its own.
    /// </summary>
    [Serializable]
    public class PKwUpdate{
        public byte type;
        public uint val;

        public PKwUpdate(){
        }

        /// <summary>
        /// type comes before val on the stream.
        /// </summary>
        public void read(MemoryStream msdata){
            type = proto_util.readUByte(msdata);
            val = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUByte(msdata,type);
            proto_util.writeUInt(msdata,val);
        }

        public static void readLoop(MemoryStream msdata,List<PKwUpdate> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwUpdate instance = new PKwUpdate();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwUpdate> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwUpdate instance in p){
                instance.write(msdata);
            }
        }

        public PKwUpdate ShallowCopy()
        {
            return (PKwUpdate)this.MemberwiseClone();
        }

        public  PKwUpdate DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwUpdate copy = new PKwUpdate ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A byte rank followed by an inline PKwFinalRole; rank is a byte here, while the ranking rows
    /// use a ushort.
    /// </summary>
    [Serializable]
    public class PKwWinner{
        public byte rank;
        public PKwFinalRole role;

        public PKwWinner(){
            role = new PKwFinalRole();
        }

        /// <summary>
        /// The rank comes before the role, the reverse of PKwFinalActor, where the role leads, so
        /// the two types cannot be read as each other even though both embed a role.
        /// </summary>
        public void read(MemoryStream msdata){
            rank = proto_util.readUByte(msdata);
            role.read(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUByte(msdata,rank);
            role.write(msdata);
        }

        public static void readLoop(MemoryStream msdata,List<PKwWinner> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PKwWinner instance = new PKwWinner();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PKwWinner> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PKwWinner instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the role object with the original.
        /// </summary>
        public PKwWinner ShallowCopy()
        {
            return (PKwWinner)this.MemberwiseClone();
        }

        /// <summary>
        /// The copy gets its own role, because read fills the role that the new instance's
        /// constructor created.
        /// </summary>
        public  PKwWinner DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PKwWinner copy = new PKwWinner ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A type byte, a uint value and a state byte, kept in that order.
    /// </summary>
    [Serializable]
    public class PLevelType{
        public byte type;
        public uint value;
        public byte state;

        public PLevelType(){
        }

        public void read(MemoryStream msdata){
            type = proto_util.readUByte(msdata);
            value = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUByte(msdata,type);
            proto_util.writeUInt(msdata,value);
            proto_util.writeUByte(msdata,state);
        }

        /// <summary>
        /// Each step reads one type byte, one uint and one state byte, in that order, for nLen
        /// records back to back.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PLevelType> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PLevelType instance = new PLevelType();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLevelType> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PLevelType instance in p){
                instance.write(msdata);
            }
        }

        public PLevelType ShallowCopy()
        {
            return (PLevelType)this.MemberwiseClone();
        }

        public  PLevelType DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PLevelType copy = new PLevelType ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// A shop goods record with prices, start and end times, counts, two strings and a counted list
    /// of key/value items. The constructor gives name, describe and items non-null starting values,
    /// so write works on a fresh instance.
    /// </summary>
    [Serializable]
    public class PLimitGoods{
        public uint id;
        public byte order;
        public byte saleType;
        public byte subType;
        public byte moneyType;
        public uint tag;
        public uint value;
        public uint price;
        public uint startTime;
        public uint endTime;
        public uint count;
        public uint sum;
        public byte vipLimit;
        public uint effect;
        public string name;
        public string describe;
        /// <summary>
        /// Held as PKeyValue records framed by PKeyValue.readLoop and writeLoop, so the stream
        /// carries a short count and then that many key/value pairs.
        /// </summary>
        public List<PKeyValue> items;
        public uint giveMax;

        public PLimitGoods(){
            name = string.Empty;
            describe = string.Empty;
            items = new List<PKeyValue>();
        }

        /// <summary>
        /// Eighteen fields in fixed order. items comes after the two strings and before giveMax, so
        /// giveMax is read only after every item record has been consumed. Because
        /// PKeyValue.readLoop appends, calling read twice on the same instance leaves the first
        /// read's items in the list, followed by the second read's.
        /// </summary>
        public void read(MemoryStream msdata){
            id = proto_util.readUInt(msdata);
            order = proto_util.readUByte(msdata);
            saleType = proto_util.readUByte(msdata);
            subType = proto_util.readUByte(msdata);
            moneyType = proto_util.readUByte(msdata);
            tag = proto_util.readUInt(msdata);
            value = proto_util.readUInt(msdata);
            price = proto_util.readUInt(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
            vipLimit = proto_util.readUByte(msdata);
            effect = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            describe = proto_util.readString(msdata);
            PKeyValue.readLoop(msdata,items);
            giveMax = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,id);
            proto_util.writeUByte(msdata,order);
            proto_util.writeUByte(msdata,saleType);
            proto_util.writeUByte(msdata,subType);
            proto_util.writeUByte(msdata,moneyType);
            proto_util.writeUInt(msdata,tag);
            proto_util.writeUInt(msdata,value);
            proto_util.writeUInt(msdata,price);
            proto_util.writeUInt(msdata,startTime);
            proto_util.writeUInt(msdata,endTime);
            proto_util.writeUInt(msdata,count);
            proto_util.writeUInt(msdata,sum);
            proto_util.writeUByte(msdata,vipLimit);
            proto_util.writeUInt(msdata,effect);
            proto_util.writeString(msdata,name);
            proto_util.writeString(msdata,describe);
            // The item list is written with its own count, and giveMax follows it last, mirroring
            // read.
            PKeyValue.writeLoop(msdata,items);
            proto_util.writeUInt(msdata,giveMax);
        }

        public static void readLoop(MemoryStream msdata,List<PLimitGoods> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PLimitGoods instance = new PLimitGoods();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLimitGoods> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PLimitGoods instance in p){
                instance.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the items list and its PKeyValue objects with the original, so editing
        /// an item through the copy changes the original as well.
        /// </summary>
        public PLimitGoods ShallowCopy()
        {
            return (PLimitGoods)this.MemberwiseClone();
        }

        /// <summary>
        /// The copy gets a new items list holding new PKeyValue records, because read builds each
        /// item afresh.
        /// </summary>
        public  PLimitGoods DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PLimitGoods copy = new PLimitGoods ();
            copy.read (temp);
            return copy;
        }
    }
    /// <summary>
    /// An id followed by two ushort values, value and count, kept in that order.
    /// </summary>
    [Serializable]
    public class PLiveness{
        public uint id;
        public ushort value;
        public ushort count;

        public PLiveness(){
        }

        public void read(MemoryStream msdata){
            id = proto_util.readUInt(msdata);
            value = proto_util.readUShort(msdata);
            count = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata){
            proto_util.writeUInt(msdata,id);
            proto_util.writeUShort(msdata,value);
            proto_util.writeUShort(msdata,count);
        }

        /// <summary>
        /// Each step reads one uint and two ushorts, in that order, for nLen records back to back,
        /// appending to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PLiveness> p){
            int nLen = proto_util.readShort(msdata);
            for(int i = 0; i < nLen; i++){
                PLiveness instance = new PLiveness();
                instance.read(msdata);
                p.Add(instance);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLiveness> p){
            proto_util.writeShort(msdata,(short)p.Count);
            foreach( PLiveness instance in p){
                instance.write(msdata);
            }
        }

        public PLiveness ShallowCopy()
        {
            return (PLiveness)this.MemberwiseClone();
        }

        /// <summary>
        /// The round trip keeps value and count as ushort, so the copy holds exactly the original's
        /// values.
        /// </summary>
        public  PLiveness DeepCopy()
        {
            MemoryStream temp = new MemoryStream ();
            write (temp);
            temp.Position = 0;
            PLiveness copy = new PLiveness ();
            copy.read (temp);
            return copy;
        }
    }
}
