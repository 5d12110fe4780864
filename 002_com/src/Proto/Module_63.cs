/*
 * Static encoders for guard requests in a scene: the info query sends nothing, while occupy and
 * seize each send one guard id byte.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_63 {
        public Module_63() {
        }
        /// <summary>
		/// 场景中请求无人镇信息
        /// </summary>
        public static void write_63_1(MemoryStream msdata) {
        }
        /// <summary>
		/// 点击守护占领
        /// </summary>
        public static void write_63_2(MemoryStream msdata, byte guardId) {
      		// guardId fits in one byte, so at most 256 guards can be addressed.
      		proto_util.writeUByte(msdata, guardId);
        }
        /// <summary>
		/// 点击守护抢占
        /// </summary>
        public static void write_63_3(MemoryStream msdata, byte guardId) {
      		proto_util.writeUByte(msdata, guardId);
        }
    }
}
