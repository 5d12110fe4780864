/*
 * Holds one wedding blessing entry: the blessing role's id, job, level and name, plus a type, a
 * time and an online flag. read and write fix the wire order, which differs from the order the
 * fields are declared in, so the stream layout must be taken from those two methods. The list
 * helpers and DeepCopy follow the same count-prefixed, write-then-read pattern as the other
 * records in this namespace.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMarryPray
    {
	    public byte type;
	    public uint time;
	    public ulong roleId;
	    public byte job;
	    public ushort level;
	    public string name = string.Empty;
	    public bool isOnline;

        public PMarryPray(){

        }

        public void read(MemoryStream msdata)
        {
	    		// Identity fields come first, and type and time follow name; write mirrors this
	    		// exact order, and swapping any pair in only one of the two methods would misread
	    		// every later field.
	    		roleId = proto_util.readULong(msdata);
	    		job = proto_util.readUByte(msdata);
	    		level = proto_util.readUShort(msdata);
	    		name = proto_util.readString(msdata);
	    		type = proto_util.readUByte(msdata);
	    		time = proto_util.readUInt(msdata);
	    		isOnline = proto_util.readBool(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeULong(msdata, roleId);
	    		proto_util.writeUByte(msdata, job);
	    		proto_util.writeUShort(msdata, level);
	    		proto_util.writeString(msdata, name);
	    		proto_util.writeUByte(msdata, type);
	    		proto_util.writeUInt(msdata, time);
	    		proto_util.writeBool(msdata, isOnline);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMarryPray> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMarryPray value = new PMarryPray();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryPray> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryPray value in p)
            {
            	value.write(msdata);
            }
        }

        public PMarryPray ShallowCopy(){
            return (PMarryPray)this.MemberwiseClone();
        }

        public PMarryPray DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMarryPray data = new PMarryPray();
            data.read(stream);
            return data;
        }
    }
}
