/*
 * Decodes the role selection reply; getCode gives 258, that is 256 plus 2.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class LoginSelectRoleMsg_1_2 {
		public ushort code;
		public string version = string.Empty;
		public uint time;
		public List<PCustomDataType.PRole> role = new List<PCustomDataType.PRole>();
		public uint cryptoInfo;

        public LoginSelectRoleMsg_1_2() {
        }
        public static int getCode() {
            return 258; // ((1<<8)+2);
        }

        public void read(MemoryStream msdata) {
      		// Wire order is code, version, time, cryptoInfo, then the role list; cryptoInfo is
      		// read before role even though it is declared after it.
      		code = proto_util.readUShort(msdata);
      		version = proto_util.readString(msdata);
      		time = proto_util.readUInt(msdata);
      		cryptoInfo = proto_util.readUInt(msdata);
      		PCustomDataType.PRole.readLoop(msdata, role);
        }
    }
}
