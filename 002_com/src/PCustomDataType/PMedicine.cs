/*
 * Tracks one potion record as a type byte, a level byte and a uint exp, serialized in that order
 * by read and write through proto_util. The list helpers put a short count before the entries, and
 * DeepCopy round-trips the record through a new MemoryStream. With only value fields, ShallowCopy
 * already yields an independent object.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMedicine
    {
	    public byte type;
	    public byte lvl;
	    public uint exp;

        public PMedicine(){

        }

        public void read(MemoryStream msdata)
        {
	    		type = proto_util.readUByte(msdata);
	    		lvl = proto_util.readUByte(msdata);
	    		exp = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, type);
	    		proto_util.writeUByte(msdata, lvl);
	    		proto_util.writeUInt(msdata, exp);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMedicine> p)
        {
        	// The count is read first, then each record is consumed in full before the next
        	// begins, so a truncated record misaligns every entry after it.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMedicine value = new PMedicine();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMedicine> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMedicine value in p)
            {
            	value.write(msdata);
            }
        }

        public PMedicine ShallowCopy(){
            return (PMedicine)this.MemberwiseClone();
        }

        public PMedicine DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMedicine data = new PMedicine();
            data.read(stream);
            return data;
        }
    }
}
