/*
 * Represents one wedding log entry that names two roles, A and B, each as an id plus a name, along
 * with a type byte and a uint time. read and write handle the six fields in one identical order,
 * and the list helpers put a short count before the entries. DeepCopy writes into a fresh
 * MemoryStream and reads the bytes back, so the copy shares nothing with the source.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMarryLog
    {
	    public byte type;
	    public uint time;
	    public ulong ridA;
	    public string nameA = string.Empty;
	    public ulong ridB;
	    public string nameB = string.Empty;

        public PMarryLog(){

        }

        public void read(MemoryStream msdata)
        {
	    		type = proto_util.readUByte(msdata);
	    		time = proto_util.readUInt(msdata);
	    		ridA = proto_util.readULong(msdata);
	    		nameA = proto_util.readString(msdata);
	    		ridB = proto_util.readULong(msdata);
	    		nameB = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, type);
	    		proto_util.writeUInt(msdata, time);
	    		proto_util.writeULong(msdata, ridA);
	    		proto_util.writeString(msdata, nameA);
	    		proto_util.writeULong(msdata, ridB);
	    		proto_util.writeString(msdata, nameB);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMarryLog> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMarryLog value = new PMarryLog();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryLog> p)
        {
        	// In the default unchecked context, (short) keeps only the low 16 bits of the count,
        	// so 40000 entries would be written as -25536 and readLoop would then read none of
        	// them.
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryLog value in p)
            {
            	value.write(msdata);
            }
        }

        public PMarryLog ShallowCopy(){
            return (PMarryLog)this.MemberwiseClone();
        }

        public PMarryLog DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMarryLog data = new PMarryLog();
            data.read(stream);
            return data;
        }
    }
}
