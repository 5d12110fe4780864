/*
 * Decodes a heartbeat reply that holds only serverTime as a uint; getCode gives 256, which is 1<<8
 * with id 0.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginHeartMsg_1_0 {
		public uint serverTime;

        public LoginHeartMsg_1_0() {
        }
        public static int getCode() {
            return 256; // ((1<<8)+0);
        }

        public void read(MemoryStream msdata) {
      		serverTime = proto_util.readUInt(msdata);
        }
    }
}
