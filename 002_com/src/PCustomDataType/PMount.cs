/*
 * Holds one mount's scalar stats, a nested PBaseAttr and two PKeyValue lists, talent and
 * talentTmp, and serializes them in the order they are declared. The nested parts are handled by
 * their own write and writeLoop methods after the scalars, so this record's byte layout depends on
 * theirs. Because attr and both lists are created with the object, read fills those existing
 * instances rather than allocating new ones.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMount
    {
	    public uint id;
	    public uint mountId;
	    public byte state;
	    public byte grade;
	    public byte lvl;
	    public uint exp;
	    public byte star;
	    public uint fightPoint;
	    public PBaseAttr attr = new PBaseAttr();
	    public List<PKeyValue> talent = new List<PKeyValue>();
	    public List<PKeyValue> talentTmp = new List<PKeyValue>();

        public PMount(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readUInt(msdata);
	    		mountId = proto_util.readUInt(msdata);
	    		state = proto_util.readUByte(msdata);
	    		grade = proto_util.readUByte(msdata);
	    		lvl = proto_util.readUByte(msdata);
	    		exp = proto_util.readUInt(msdata);
	    		star = proto_util.readUByte(msdata);
	    		fightPoint = proto_util.readUInt(msdata);
	    		// attr is read in place into the instance made by the field initializer, so it
	    		// must not be set to null before read, or this call throws.
	    		attr.read(msdata);
	    		PKeyValue.readLoop(msdata, talent);
	    		PKeyValue.readLoop(msdata, talentTmp);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUInt(msdata, id);
	    		proto_util.writeUInt(msdata, mountId);
	    		proto_util.writeUByte(msdata, state);
	    		proto_util.writeUByte(msdata, grade);
	    		proto_util.writeUByte(msdata, lvl);
	    		proto_util.writeUInt(msdata, exp);
	    		proto_util.writeUByte(msdata, star);
	    		proto_util.writeUInt(msdata, fightPoint);
	    		attr.write(msdata);
	    		PKeyValue.writeLoop(msdata, talent);
	    		PKeyValue.writeLoop(msdata, talentTmp);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMount> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMount value = new PMount();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMount> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMount value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares attr, talent and talentTmp with
        /// this mount, and changes made through one show in both.
        /// </summary>
        public PMount ShallowCopy(){
            return (PMount)this.MemberwiseClone();
        }

        /// <summary>
        /// A new PMount owns its own attr and lists, so reading into it gives a copy whose nested
        /// parts are separate objects.
        /// </summary>
        public PMount DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMount data = new PMount();
            data.read(stream);
            return data;
        }
    }
}
