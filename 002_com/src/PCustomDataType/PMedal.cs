/*
 * Reads and writes one medal as an id byte followed by a level byte, and moves lists of medals as
 * a short count ahead of the entries. Both fields are bytes, so id and level each range from 0 to
 * 255.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMedal
    {
	    public byte id;
	    public byte lvl;

        public PMedal(){

        }

        public void read(MemoryStream msdata)
        {
	    		id = proto_util.readUByte(msdata);
	    		lvl = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, id);
	    		proto_util.writeUByte(msdata, lvl);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMedal> p)
        {
        	// A count of zero or less adds nothing; otherwise entries are appended after whatever
        	// p already holds.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMedal value = new PMedal();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMedal> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMedal value in p)
            {
            	value.write(msdata);
            }
        }
    }
}
