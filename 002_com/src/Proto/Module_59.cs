/*
 * Static encoders for line and instance requests, each writing its arguments to the caller's
 * stream in the order given. Most of them carry no body, so calling them leaves the stream as it
 * was.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class Module_59 {
        public Module_59() {
        }
        /// <summary>
		/// 通知20线路信息
        /// </summary>
        public static void write_59_1(MemoryStream msdata) {
        }
        /// <summary>
		/// 切换线路
        /// </summary>
        public static void write_59_2(MemoryStream msdata, byte page) {
      		// A single byte chooses the line, so at most 256 distinct values can be sent.
      		proto_util.writeUByte(msdata, page);
        }
        /// <summary>
		/// 角色等级提升,自动上线
        /// </summary>
        public static void write_59_3(MemoryStream msdata) {
        }
        /// <summary>
		/// 查询符石副本信息
        /// </summary>
        public static void write_59_4(MemoryStream msdata) {
        }
        /// <summary>
		/// 副本顶部信息
        /// </summary>
        public static void write_59_10(MemoryStream msdata) {
        }
        /// <summary>
		/// 战力通知信息
        /// </summary>
        public static void write_59_11(MemoryStream msdata) {
        }
        public static void write_59_12(MemoryStream msdata, List<ushort> id) {
      		// proto_util encodes the whole id list in list order.
      		proto_util.writeLoopUShort(msdata, id);
        }
    }
}
