/*
 * Holds one tier of a payment activity: index, value, state, a PKeyValue reward list, then times
 * and limitTimes. The reward list sits in the middle of the layout, so times and limitTimes are
 * read correctly only after PKeyValue.readLoop has consumed exactly the reward bytes. Lists of
 * tiers use a short count, and DeepCopy rebuilds the record, reward list included, through a
 * MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PPayData
    {
	    public byte index;
	    public uint value;
	    public byte state;
	    public List<PKeyValue> reward = new List<PKeyValue>();
	    public uint times;
	    public uint limitTimes;

        public PPayData(){

        }

        public void read(MemoryStream msdata)
        {
	    		index = proto_util.readUByte(msdata);
	    		value = proto_util.readUInt(msdata);
	    		state = proto_util.readUByte(msdata);
	    		PKeyValue.readLoop(msdata, reward);
	    		times = proto_util.readUInt(msdata);
	    		limitTimes = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, index);
	    		proto_util.writeUInt(msdata, value);
	    		proto_util.writeUByte(msdata, state);
	    		PKeyValue.writeLoop(msdata, reward);
	    		proto_util.writeUInt(msdata, times);
	    		proto_util.writeUInt(msdata, limitTimes);
        }
        
        public static void readLoop(MemoryStream msdata, List<PPayData> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	// Creating a new PPayData for each entry gives every tier its own reward list.
            	PPayData value = new PPayData();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PPayData> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PPayData value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// The clone shares reward with this tier, so editing rewards through one affects the
        /// other.
        /// </summary>
        public PPayData ShallowCopy(){
            return (PPayData)this.MemberwiseClone();
        }

        public PPayData DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PPayData data = new PPayData();
            data.read(stream);
            return data;
        }
    }
}
