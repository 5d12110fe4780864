/*
 * Wraps a single list of PKeyValue gem entries, so its stream form is exactly what
 * PKeyValue.writeLoop produces for that list. readLoop and writeLoop add an outer short count for
 * a list of these wrappers, giving two levels of counts on the wire.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class POneKeyGemUpgrade
    {
	    public List<PKeyValue> gems = new List<PKeyValue>();

        public POneKeyGemUpgrade(){

        }

        public void read(MemoryStream msdata)
        {
	    		PKeyValue.readLoop(msdata, gems);
        }

        public void write(MemoryStream msdata)
        {
	    		PKeyValue.writeLoop(msdata, gems);
        }
        
        public static void readLoop(MemoryStream msdata, List<POneKeyGemUpgrade> p)
        {
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	POneKeyGemUpgrade value = new POneKeyGemUpgrade();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<POneKeyGemUpgrade> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (POneKeyGemUpgrade value in p)
            {
            	value.write(msdata);
            }
        }

        /// <summary>
        /// The shallow copy shares the gems list itself, so adding or removing gems through either
        /// object changes both.
        /// </summary>
        public POneKeyGemUpgrade ShallowCopy(){
            return (POneKeyGemUpgrade)this.MemberwiseClone();
        }

        /// <summary>
        /// DeepCopy gives the copy a list of its own, created by the new instance and filled from
        /// the stream.
        /// </summary>
        public POneKeyGemUpgrade DeepCopy(){
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            POneKeyGemUpgrade data = new POneKeyGemUpgrade();
            data.read(stream);
            return data;
        }
    }
}
