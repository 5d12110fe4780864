/*
 * Decodes the block list reply, filling list with PUint64String entries through their loop reader;
 * getCode is 2595, that is 2560 plus 35.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class ChatBlockListMsg_10_35 {
		public List<PCustomDataType.PUint64String> list = new List<PCustomDataType.PUint64String>();

        public ChatBlockListMsg_10_35() {
        }
        public static int getCode() {
            return 2595; // ((10<<8)+35);
        }

        public void read(MemoryStream msdata) {
      		PCustomDataType.PUint64String.readLoop(msdata, list);
        }
    }
}
