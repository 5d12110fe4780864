/*
 * Carries one offline message as a uint send time followed by its text, read and written in that
 * order through proto_util. Lists of messages travel as a short count followed by the entries, and
 * DeepCopy round-trips the record through a MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class POfflineWords
    {
	    public uint sendTime;
	    public string words = string.Empty;

        public POfflineWords(){

        }

        public void read(MemoryStream msdata)
        {
	    		sendTime = proto_util.readUInt(msdata);
	    		words = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUInt(msdata, sendTime);
	    		proto_util.writeString(msdata, words);
        }
        
        public static void readLoop(MemoryStream msdata, List<POfflineWords> p)
        {
        	// Messages are appended after any already in p, in the order they appear in the
        	// stream.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	POfflineWords value = new POfflineWords();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<POfflineWords> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (POfflineWords value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// Strings are immutable, so sharing words between this record and its shallow copy cannot
        /// let one change the other's text; reassigning words in either object affects only that
        /// object.
        /// </summary>
        public POfflineWords ShallowCopy(){
            return (POfflineWords)this.MemberwiseClone();
        }

        public POfflineWords DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            POfflineWords data = new POfflineWords();
            data.read(stream);
            return data;
        }
    }
}
