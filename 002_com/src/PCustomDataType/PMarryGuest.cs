/*
 * Carries one wedding guest record between the client and a MemoryStream through proto_util. read
 * and write walk the same five fields in the same order, because the bytes hold no field names and
 * any mismatch would shift every later value. readLoop and writeLoop frame a list as a short count
 * followed by the entries. DeepCopy reuses write and then read to build a separate copy.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMarryGuest
    {
	    public ulong roleId;
	    public byte job;
	    public ushort level;
	    public string name = string.Empty;
	    public bool isEnter;

        public PMarryGuest(){

        }

        public void read(MemoryStream msdata)
        {
	    		roleId = proto_util.readULong(msdata);
	    		job = proto_util.readUByte(msdata);
	    		level = proto_util.readUShort(msdata);
	    		name = proto_util.readString(msdata);
	    		isEnter = proto_util.readBool(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeULong(msdata, roleId);
	    		proto_util.writeUByte(msdata, job);
	    		proto_util.writeUShort(msdata, level);
	    		proto_util.writeString(msdata, name);
	    		proto_util.writeBool(msdata, isEnter);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
        	// Entries are appended to p, which is never cleared first; a count of zero or below
        	// leaves p unchanged.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMarryGuest value = new PMarryGuest();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryGuest value in p)
            {
            	value.write(msdata);
            }
        }

        public PMarryGuest ShallowCopy(){
            return (PMarryGuest)this.MemberwiseClone();
        }

        public PMarryGuest DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // Rewinds the stream so read starts at the first byte just written; without it, read
            // would begin at the end of the stream.
            stream.Position = 0;
            PMarryGuest data = new PMarryGuest();
            data.read(stream);
            return data;
        }
    }
}
