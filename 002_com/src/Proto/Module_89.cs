/*
 * Static encoders for team assist, target and invite code requests.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_89 {
        public Module_89() {
        }
        /// <summary>
		/// 队伍助战请求
        /// </summary>
        public static void write_89_2(MemoryStream msdata) {
        }
        public static void write_89_3(MemoryStream msdata, uint targetId) {
      		proto_util.writeUInt(msdata, targetId);
        }
        /// <summary>
		/// 邀请码
        /// </summary>
        public static void write_89_4(MemoryStream msdata, string inviteCode) {
      		// The code is passed unchanged to writeString, which decides its byte encoding and how
      		// its length is marked.
      		proto_util.writeString(msdata, inviteCode);
        }
    }
}
