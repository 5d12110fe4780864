/*
 * Decodes message 9743 as a list of PTrump entries, which PTrump.readLoop reads into rentList.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

using PCustomDataType;
namespace Proto
{
    public class TrumpRentListMsg_38_15
    {
		public List<PTrump> rentList = new List<PTrump>();

		public TrumpRentListMsg_38_15()
        {
        }

        public static int getCode()
        {
            return 9743;
        }
				
  		public void read(MemoryStream msdata)
		{
			PTrump.readLoop(msdata, rentList);
		}
    }
}
