/*
 * Describes one wedding room as a ushort room id, a ushort time and a state byte, serialized in
 * that order by read and write. readLoop and writeLoop move lists with a short count prefix. Both
 * copy methods give equal results here because every field is a value type.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PMarryRoom
    {
	    public ushort roomId;
	    /// <summary>
	    /// Because time is a ushort, it ranges only from 0 to 65535.
	    /// </summary>
	    public ushort time;
	    public byte state;

        public PMarryRoom(){

        }

        public void read(MemoryStream msdata)
        {
	    		roomId = proto_util.readUShort(msdata);
	    		time = proto_util.readUShort(msdata);
	    		state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUShort(msdata, roomId);
	    		proto_util.writeUShort(msdata, time);
	    		proto_util.writeUByte(msdata, state);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMarryRoom> p)
        {
        	// p is appended to, not replaced, so callers pass an empty list to get only the
        	// decoded rooms.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMarryRoom value = new PMarryRoom();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMarryRoom> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryRoom value in p)
            {
            	value.write(msdata);
            }
        }

        public PMarryRoom ShallowCopy(){
            return (PMarryRoom)this.MemberwiseClone();
        }

        public PMarryRoom DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PMarryRoom data = new PMarryRoom();
            data.read(stream);
            return data;
        }
    }
}
