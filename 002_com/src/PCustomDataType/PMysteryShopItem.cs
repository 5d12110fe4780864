/*
 * Describes one mystery shop slot as a position byte, a uint goods id, a state byte, a price type
 * byte and a price byte, serialized in that order. readLoop and writeLoop move a whole shop list
 * behind a short count.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMysteryShopItem
    {
	    public byte pos;
	    public uint goodsId;
	    public byte state;
	    public byte priceType;
	    /// <summary>
	    /// price is a byte, so it can only hold values from 0 to 255.
	    /// </summary>
	    public byte price;

        public PMysteryShopItem(){

        }

        public void read(MemoryStream msdata)
        {
	    		pos = proto_util.readUByte(msdata);
	    		goodsId = proto_util.readUInt(msdata);
	    		state = proto_util.readUByte(msdata);
	    		priceType = proto_util.readUByte(msdata);
	    		price = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
	    		proto_util.writeUByte(msdata, pos);
	    		proto_util.writeUInt(msdata, goodsId);
	    		proto_util.writeUByte(msdata, state);
	    		proto_util.writeUByte(msdata, priceType);
	    		proto_util.writeUByte(msdata, price);
        }
        
        public static void readLoop(MemoryStream msdata, List<PMysteryShopItem> p)
        {
        	// Entries are appended in stream order, so p keeps the order in which the slots were
        	// written.
        	int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
            	PMysteryShopItem value = new PMysteryShopItem();
            	value.read(msdata);
            	p.Add(value);
            }
        }
        
        public static void writeLoop(MemoryStream msdata, List<PMysteryShopItem> p)
        {
        	proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMysteryShopItem value in p)
            {
            	value.write(msdata);
            }
        }
    }
}
