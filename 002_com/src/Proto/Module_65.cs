/*
 * Static encoders for ranking, collection book, reward and related requests. Methods with a page
 * argument write it as one byte; the others write nothing, so their body is empty.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_65 {
        public Module_65() {
        }
        /// <summary>
		/// 查看魔力排行
        /// </summary>
        public static void write_65_2(MemoryStream msdata) {
        }
        /// <summary>
		/// 发送收集书奖励
        /// </summary>
        public static void write_65_3(MemoryStream msdata, byte page) {
      		// write_65_3, write_65_4 and write_65_13 produce identical one-byte bodies, so the
      		// bytes alone do not show which method wrote them.
      		proto_util.writeUByte(msdata, page);
        }
        public static void write_65_4(MemoryStream msdata, byte page) {
      		proto_util.writeUByte(msdata, page);
        }
        /// <summary>
		/// 发送预览或者切换收集书上限
        /// </summary>
        public static void write_65_5(MemoryStream msdata) {
        }
        /// <summary>
        /// No fields are written, so the stream length is the same after the call.
        /// </summary>
        public static void write_65_6(MemoryStream msdata) {
        }
        /// <summary>
		/// 任务积分兑换
        /// </summary>
        public static void write_65_12(MemoryStream msdata) {
        }
        /// <summary>
		/// 奖励领取
        /// </summary>
        public static void write_65_13(MemoryStream msdata, byte page) {
      		// page again takes a single byte.
      		proto_util.writeUByte(msdata, page);
        }
        /// <summary>
		/// 家园竞选
        /// </summary>
        public static void write_65_16(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求悬赏榜状态
        /// </summary>
        public static void write_65_17(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求竞拜数据
        /// </summary>
        public static void write_65_20(MemoryStream msdata) {
        }
        /// <summary>
		/// 竞拜状态是否超出时间
        /// </summary>
        public static void write_65_21(MemoryStream msdata) {
        }
    }
}
