/*
 * Stores a team member's id, name, damage and grade byte, serialized in exactly that order by read
 * and write. It shares its first three fields with PMemberDamage, but the extra grade byte at the
 * end makes its layout longer, so neither record can be read from the other's bytes. Lists are
 * framed by a short count, and DeepCopy writes, rewinds and reads back into a new object.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMemberGrade
    {
	    public ulong id;
	    public string name = string.Empty;
	    public uint damage;
	    public byte grade;

        public PMemberGrade(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readULong(msdata);
	    		name = proto_util.readString(msdata);
	    		damage = proto_util.readUInt(msdata);
	    		grade = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeULong(msdata, id);
	    		proto_util.writeString(msdata, name);
	    		proto_util.writeUInt(msdata, damage);
	    		proto_util.writeUByte(msdata, grade);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMemberGrade> p)
        {
        	// Each iteration creates a fresh PMemberGrade, so no two entries in p share state.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMemberGrade value = new PMemberGrade();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMemberGrade> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMemberGrade value in p)
            {
            	value.write(msdata);
            }
        }

        public PMemberGrade ShallowCopy(){
            return (PMemberGrade)this.MemberwiseClone();
        }

        public PMemberGrade DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMemberGrade data = new PMemberGrade();
            data.read(stream);
            return data;
        }
    }
}
