/*
 * Static encoders for tower info, ranking and courage requests; only the courage request has a
 * body.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_80 {
        public Module_80() {
        }
        /// <summary>
		/// 请求剑姬塔信息
        /// </summary>
        public static void write_80_1(MemoryStream msdata) {
        }
        /// <summary>
		/// 增加勇气
        /// </summary>
        public static void write_80_2(MemoryStream msdata, byte id, byte type) {
      		// id is written before type, each as one byte, for a two-byte body.
      		proto_util.writeUByte(msdata, id);
      		proto_util.writeUByte(msdata, type);
        }
        /// <summary>
		/// 请求剑姬塔排行榜
        /// </summary>
        public static void write_80_3(MemoryStream msdata) {
        }
    }
}
