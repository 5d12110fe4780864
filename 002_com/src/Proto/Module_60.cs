/*
 * Static encoders for duel, formation, adventure and dungeon requests. Each method writes its
 * arguments to the caller's stream in parameter order with no framing of its own, so the receiver
 * relies on that order to split the fields. Methods without parameters add nothing.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class Module_60 {
        public Module_60() {
        }
        /// <summary>
		/// 切磋
        /// </summary>
        public static void write_60_1(MemoryStream msdata) {
        }
        /// <summary>
		/// 设置上阵情况
        /// </summary>
        public static void write_60_3(MemoryStream msdata, List<PCustomDataType.PTrumpSet> trumpList) {
      		// PTrumpSet.writeLoop handles the list encoding, including how many entries are
      		// written.
      		PCustomDataType.PTrumpSet.writeLoop(msdata, trumpList);
        }
        /// <summary>
		/// 冒险进度
        /// </summary>
        public static void write_60_4(MemoryStream msdata) {
        }
        /// <summary>
		/// 重置冒险进度
        /// </summary>
        public static void write_60_5(MemoryStream msdata) {
        }
        /// <summary>
		/// 点击冒险
        /// </summary>
        public static void write_60_6(MemoryStream msdata) {
        }
        /// <summary>
		/// 领取离线奖励
        /// </summary>
        public static void write_60_7(MemoryStream msdata, byte num) {
      		// num is sent as one unsigned byte, the whole body of this request.
      		proto_util.writeUByte(msdata, num);
        }
        /// <summary>
		/// 请求卡牌副本阵容
        /// </summary>
        public static void write_60_8(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求卡牌副本进度
        /// </summary>
        public static void write_60_9(MemoryStream msdata) {
        }
        public static void write_60_10(MemoryStream msdata, ulong roleId, List<PCustomDataType.PTrumpSet> trumpList) {
      		// The role id is written before the formation list; swapping the two calls would shift
      		// every field the server reads.
      		proto_util.writeULong(msdata, roleId);
      		PCustomDataType.PTrumpSet.writeLoop(msdata, trumpList);
        }
        /// <summary>
		/// 结算面板数据
        /// </summary>
        public static void write_60_11(MemoryStream msdata, byte result) {
      		proto_util.writeUByte(msdata, result);
        }
        /// <summary>
		/// 扫荡副本
        /// </summary>
        public static void write_60_12(MemoryStream msdata, byte type, byte page) {
      		// Type comes before page, and both are single bytes, so the body is exactly two bytes.
      		proto_util.writeUByte(msdata, type);
      		proto_util.writeUByte(msdata, page);
        }
        /// <summary>
		/// 请求家族团队副本结算
        /// </summary>
        public static void write_60_13(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求黑名单
        /// </summary>
        public static void write_60_14(MemoryStream msdata) {
        }
    }
}
