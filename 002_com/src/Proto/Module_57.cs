/*
 * Static encoders for scene hero requests: each method writes its arguments to the caller's stream
 * in parameter order, and the methods without parameters leave the stream untouched.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_57 {
        public Module_57() {
        }
        /// <summary>
		/// 场景获取英雄信息
        /// </summary>
        public static void write_57_1(MemoryStream msdata) {
        }
        /// <summary>
		/// 场景获取指定英雄信息
        /// </summary>
        public static void write_57_2(MemoryStream msdata, ushort id) {
      		// Only the two-byte id goes into the body.
      		proto_util.writeUShort(msdata, id);
        }
        /// <summary>
		/// 获取自身英雄列表信息
        /// </summary>
        public static void write_57_3(MemoryStream msdata) {
        }
        /// <summary>
		/// 获取英雄商城信息
        /// </summary>
        public static void write_57_4(MemoryStream msdata) {
        }
    }
}
