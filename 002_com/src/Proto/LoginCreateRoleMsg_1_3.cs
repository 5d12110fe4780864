/*
 * Decodes a role creation reply: a ushort code followed by an eight-byte id, read in that order;
 * getCode gives 259.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginCreateRoleMsg_1_3 {
		public ushort code;
		public ulong id;

        public LoginCreateRoleMsg_1_3() {
        }
        public static int getCode() {
            return 259; // ((1<<8)+3);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		id = proto_util.readULong(msdata);
        }
    }
}
