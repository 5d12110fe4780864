/*
 * Describes one payment activity: id, type, a uint value, start and end times, tag and description
 * strings, then a list of PPayData tiers. read and write handle these in the same order, with the
 * tier list written last by PPayData.writeLoop as a short count plus entries. DeepCopy round-trips
 * the whole tree through a MemoryStream, so the tiers and their reward lists are new objects in
 * the copy.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PPayActivityInfo
    {
	    public uint id;
	    public byte type;
	    public uint value;
	    public uint startTime;
	    public uint endTime;
	    public string tag = string.Empty;
	    public string desc = string.Empty;
	    public List<PPayData> data = new List<PPayData>();

        public PPayActivityInfo(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readUInt(msdata);
	    		type = proto_util.readUByte(msdata);
	    		value = proto_util.readUInt(msdata);
	    		startTime = proto_util.readUInt(msdata);
	    		endTime = proto_util.readUInt(msdata);
	    		tag = proto_util.readString(msdata);
	    		desc = proto_util.readString(msdata);
	    		// PPayData.readLoop appends to data without clearing it, so calling read again on
	    		// the same object adds the tiers a second time.
	    		PPayData.readLoop(msdata, data);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUInt(msdata, id);
	    		proto_util.writeUByte(msdata, type);
	    		proto_util.writeUInt(msdata, value);
	    		proto_util.writeUInt(msdata, startTime);
	    		proto_util.writeUInt(msdata, endTime);
	    		proto_util.writeString(msdata, tag);
	    		proto_util.writeString(msdata, desc);
	    		PPayData.writeLoop(msdata, data);
        }
        
        public static void readLoop(MemoryStream msdata, List<PPayActivityInfo> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PPayActivityInfo value = new PPayActivityInfo();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PPayActivityInfo> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PPayActivityInfo value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares the data list, and the PPayData entries in it, with this object.
        /// </summary>
        public PPayActivityInfo ShallowCopy(){
            return (PPayActivityInfo)this.MemberwiseClone();
        }

        public PPayActivityInfo DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PPayActivityInfo data = new PPayActivityInfo();
            data.read(stream);
            return data;
        }
    }
}
