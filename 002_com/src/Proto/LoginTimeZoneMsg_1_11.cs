/*
 * Decodes a reply whose only field, zone, is one unsigned byte; getCode gives 267, or 256 plus 11.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginTimeZoneMsg_1_11 {
		public byte zone;

        public LoginTimeZoneMsg_1_11() {
        }
        public static int getCode() {
            return 267; // ((1<<8)+11);
        }

        public void read(MemoryStream msdata) {
      		zone = proto_util.readUByte(msdata);
        }
    }
}
