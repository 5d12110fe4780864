/*
 * Static encoders for beast challenge requests, writing each argument to the caller's stream in
 * parameter order.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class Module_64 {
        public Module_64() {
        }
        /// <summary>
		/// 请求挑战神兽活动挑战记录
        /// </summary>
        public static void write_64_1(MemoryStream msdata, byte layer) {
      		proto_util.writeUByte(msdata, layer);
        }
        /// <summary>
		/// 结果
        /// </summary>
        public static void write_64_2(MemoryStream msdata, byte layer, byte result) {
      		// Layer is written before result, two bytes in all.
      		proto_util.writeUByte(msdata, layer);
      		proto_util.writeUByte(msdata, result);
        }
        /// <summary>
		/// 请求工会神兽活动信息
        /// </summary>
        public static void write_64_3(MemoryStream msdata) {
        }
        public static void write_64_4(MemoryStream msdata, uint hp, List<PCustomDataType.PChallengeGodPetHp> hplist) {
      		// The total hp goes first as a four-byte uint, then PChallengeGodPetHp.writeLoop
      		// writes the per-entry list.
      		proto_util.writeUInt(msdata, hp);
      		PCustomDataType.PChallengeGodPetHp.writeLoop(msdata, hplist);
        }
    }
}
