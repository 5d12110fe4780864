/*
 * Decodes a queue status reply of two ushorts, n then time, read in that order; getCode is 276,
 * that is 256 plus 20.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginQueueLenMsg_1_20 {
		public ushort n;
		public ushort time;

        public LoginQueueLenMsg_1_20() {
        }
        public static int getCode() {
            return 276; // ((1<<8)+20);
        }

        public void read(MemoryStream msdata) {
      		n = proto_util.readUShort(msdata);
      		time = proto_util.readUShort(msdata);
        }
    }
}
