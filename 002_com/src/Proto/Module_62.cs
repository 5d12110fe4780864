/*
 * Static encoders that each send one four-byte uint id, for a special object, an NPC or a family
 * query; all three bodies have the same layout.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_62 {
        public Module_62() {
        }
        /// <summary>
		/// 请求国战特殊对象属性
        /// </summary>
        public static void write_62_1(MemoryStream msdata, uint id) {
      		proto_util.writeUInt(msdata, id);
        }
        /// <summary>
		/// 请求某NPC信息
        /// </summary>
        public static void write_62_2(MemoryStream msdata, uint id) {
      		proto_util.writeUInt(msdata, id);
        }
        /// <summary>
		/// 请求家族属性
        /// </summary>
        public static void write_62_3(MemoryStream msdata, uint id) {
      		proto_util.writeUInt(msdata, id);
        }
    }
}
