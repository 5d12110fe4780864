/*
 * Represents one path point as ushort x and y coordinates, written x first and then y. A list of
 * points is framed by a short count, and both copy methods yield independent objects because the
 * fields are plain values.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PPath
    {
	    /// <summary>
	    /// Coordinates are unsigned 16-bit, which limits each axis to 0 through 65535.
	    /// </summary>
	    public ushort x;
	    public ushort y;

        public PPath(){

        }

        public void read(MemoryStream msdata)
        {
	    		x = proto_util.readUShort(msdata);
	    		y = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUShort(msdata, x);
	    		proto_util.writeUShort(msdata, y);
        }
        
        public static void readLoop(MemoryStream msdata, List<PPath> p)
        {
        	// Points are appended in stream order, which keeps the path in the order it was
        	// written.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PPath value = new PPath();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PPath> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PPath value in p)
            {
            	value.write(msdata);
            }
        }

        public PPath ShallowCopy(){
            return (PPath)this.MemberwiseClone();
        }

        public PPath DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PPath data = new PPath();
            data.read(stream);
            return data;
        }
    }
}
