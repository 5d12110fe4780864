/*
 * Static encoders for activity requests: write_58_1 puts one type byte in the body, and write_58_4
 * writes nothing.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_58 {
        public Module_58() {
        }
        /// <summary>
		/// 获取活动信息
        /// </summary>
        public static void write_58_1(MemoryStream msdata, byte type) {
      		proto_util.writeUByte(msdata, type);
        }
        /// <summary>
		/// 请求打BOSS的协议
        /// </summary>
        public static void write_58_4(MemoryStream msdata) {
        }
    }
}
