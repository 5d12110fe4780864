/*
 * Pairs a team member's ulong id and name with a uint damage total, and serializes them in that
 * order. read and write must stay in step field for field, while readLoop and writeLoop handle the
 * short count that leads a list. DeepCopy builds its copy by writing this record to a new stream,
 * rewinding it and reading it back.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMemberDamage
    {
	    public ulong id;
	    public string name = string.Empty;
	    public uint damage;

        public PMemberDamage(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readULong(msdata);
	    		name = proto_util.readString(msdata);
	    		damage = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeULong(msdata, id);
	    		proto_util.writeString(msdata, name);
	    		proto_util.writeUInt(msdata, damage);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMemberDamage> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMemberDamage value = new PMemberDamage();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMemberDamage> p)
        {
        	// The count is written as a short, which holds at most 32767; larger counts keep only
        	// their low 16 bits.
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMemberDamage value in p)
            {
            	value.write(msdata);
            }
        }

        public PMemberDamage ShallowCopy(){
            return (PMemberDamage)this.MemberwiseClone();
        }

        public PMemberDamage DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMemberDamage data = new PMemberDamage();
            data.read(stream);
            return data;
        }
    }
}
