/*
 * Holds an index byte, a state byte and a uint times value, serialized in that order by read and
 * write, and serves as the element type of PPayActivityUpdate's state list. Lists travel as a
 * short count followed by the entries. Because every field is a value, ShallowCopy and DeepCopy
 * both give fully independent objects.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PPayIndexState
    {
	    public byte index;
	    public byte state;
	    public uint times;

        public PPayIndexState(){

        }

        public void read(MemoryStream msdata)
        {
	    		index = proto_util.readUByte(msdata);
	    		state = proto_util.readUByte(msdata);
	    		times = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, index);
	    		proto_util.writeUByte(msdata, state);
	    		proto_util.writeUInt(msdata, times);
        }
        
        public static void readLoop(MemoryStream msdata, List<PPayIndexState> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PPayIndexState value = new PPayIndexState();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PPayIndexState> p)
        {
        	// A count above 32767 keeps only its low 16 bits once cast to short, and readLoop
        	// reads no entries when that count comes back negative.
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PPayIndexState value in p)
            {
            	value.write(msdata);
            }
        }

        public PPayIndexState ShallowCopy(){
            return (PPayIndexState)this.MemberwiseClone();
        }

        public PPayIndexState DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PPayIndexState data = new PPayIndexState();
            data.read(stream);
            return data;
        }
    }
}
