/*
 * Static encoders for bond requests: two of them each send one four-byte uint, a goods value or a
 * tree id, and the others write nothing.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_67 {
        public Module_67() {
        }
        /// <summary>
		/// 羁绊列表
        /// </summary>
        public static void write_67_1(MemoryStream msdata) {
        }
        public static void write_67_2(MemoryStream msdata, uint goods) {
      		proto_util.writeUInt(msdata, goods);
        }
        public static void write_67_3(MemoryStream msdata, uint treeId) {
      		proto_util.writeUInt(msdata, treeId);
        }
        public static void write_67_4(MemoryStream msdata) {
        }
    }
}
