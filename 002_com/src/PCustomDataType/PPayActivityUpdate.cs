/*
 * Carries an update for one payment activity: its id, a uint value and a list of PPayIndexState
 * entries, in that order on the wire. read and write stay in step, and the state list is framed by
 * PPayIndexState's short count.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PPayActivityUpdate
    {
	    public uint id;
	    public uint value;
	    public List<PPayIndexState> state = new List<PPayIndexState>();

        public PPayActivityUpdate(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readUInt(msdata);
	    		value = proto_util.readUInt(msdata);
	    		// Decoded states are appended to the existing list, so a second read on the same
	    		// object keeps the earlier states as well.
	    		PPayIndexState.readLoop(msdata, state);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUInt(msdata, id);
	    		proto_util.writeUInt(msdata, value);
	    		PPayIndexState.writeLoop(msdata, state);
        }
        
        public static void readLoop(MemoryStream msdata, List<PPayActivityUpdate> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PPayActivityUpdate value = new PPayActivityUpdate();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PPayActivityUpdate> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PPayActivityUpdate value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// Shares the state list and its entries with the clone; use DeepCopy when the copy must be
        /// changed on its own.
        /// </summary>
        public PPayActivityUpdate ShallowCopy(){
            return (PPayActivityUpdate)this.MemberwiseClone();
        }

        public PPayActivityUpdate DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PPayActivityUpdate data = new PPayActivityUpdate();
            data.read(stream);
            return data;
        }
    }
}
