/*
 * Decodes a reply that holds one uint time; getCode gives 261, that is (1<<8)+5.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginStopMsg_1_5 {
		public uint time;

        public LoginStopMsg_1_5() {
        }
        public static int getCode() {
            return 261; // ((1<<8)+5);
        }

        public void read(MemoryStream msdata) {
      		time = proto_util.readUInt(msdata);
        }
    }
}
