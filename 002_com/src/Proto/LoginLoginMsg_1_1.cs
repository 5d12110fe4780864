/*
 * Decodes the login reply; getCode is 257, that is (1<<8)+1.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class LoginLoginMsg_1_1 {
		public ushort code;
		public string accname = string.Empty;
		/// <summary>
		/// The lists start empty so that read can fill them in place.
		/// </summary>
		public List<string> channelInfo = new List<string>();
		public bool needRegCode;
		public uint qqZoneid;
		public bool paymentOpened;
		public bool heartCheck;
		public uint serverId;
		public List<PCustomDataType.PLoginInfo> loginInfo = new List<PCustomDataType.PLoginInfo>();

        public LoginLoginMsg_1_1() {
        }
        public static int getCode() {
            return 257; // ((1<<8)+1);
        }

        /// <summary>
        /// Fields are read in wire order, not declaration order: code, the three flags, serverId,
        /// accname, channelInfo, qqZoneid, then loginInfo. Reordering these calls to match the
        /// field list would misalign every later value.
        /// </summary>
        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		needRegCode = proto_util.readBool(msdata);
      		paymentOpened = proto_util.readBool(msdata);
      		heartCheck = proto_util.readBool(msdata);
      		serverId = proto_util.readUInt(msdata);
      		accname = proto_util.readString(msdata);
      		proto_util.readLoopString(msdata, channelInfo);
      		qqZoneid = proto_util.readUInt(msdata);
      		PCustomDataType.PLoginInfo.readLoop(msdata, loginInfo);
        }
    }
}
