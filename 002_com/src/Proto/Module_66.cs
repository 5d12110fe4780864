/*
 * Static encoders for shop requests. Every body begins with a four-byte uint id. Some methods
 * follow it with a grade, an auto flag or a goods list, written in parameter order so the server
 * can read the fields back in sequence.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class Module_66 {
        public Module_66() {
        }
        /// <summary>
		/// 点击NPC商店
        /// </summary>
        public static void write_66_1(MemoryStream msdata, uint id) {
      		proto_util.writeUInt(msdata, id);
        }
        /// <summary>
		/// 骑士塔购买坐骑
        /// </summary>
        public static void write_66_2(MemoryStream msdata, uint mountId) {
      		proto_util.writeUInt(msdata, mountId);
        }
        public static void write_66_3(MemoryStream msdata, uint id, byte grade) {
      		proto_util.writeUInt(msdata, id);
      		// grade follows the id as one byte, making a five-byte body.
      		proto_util.writeUByte(msdata, grade);
        }
        /// <summary>
		/// 兑换商店物品
        /// </summary>
        public static void write_66_4(MemoryStream msdata, uint id, List<PCustomDataType.PKeyValue> goods) {
      		proto_util.writeUInt(msdata, id);
      		// The goods pairs come after the shop id; PKeyValue.writeLoop handles their count and
      		// entry layout.
      		PCustomDataType.PKeyValue.writeLoop(msdata, goods);
        }
        /// <summary>
		/// NPC商店购买物品
        /// </summary>
        public static void write_66_5(MemoryStream msdata, uint id, bool isAuto) {
      		proto_util.writeUInt(msdata, id);
      		// Here isAuto is sent as a bool flag, while write_66_7 sends autoBuy as a plain byte.
      		proto_util.writeBool(msdata, isAuto);
        }
        /// <summary>
		/// 骑士塔商店信息
        /// </summary>
        public static void write_66_6(MemoryStream msdata, uint id) {
      		proto_util.writeUInt(msdata, id);
        }
        /// <summary>
		/// 购买骑士塔装备
        /// </summary>
        public static void write_66_7(MemoryStream msdata, uint id, byte autoBuy) {
      		proto_util.writeUInt(msdata, id);
      		proto_util.writeUByte(msdata, autoBuy);
        }
    }
}
