/*
 * Static encoders for team invites, rooms and related queries. Methods write their parameters to
 * the caller's stream one after another in declaration order. Bytes, ushorts and ulongs use
 * fixed-width writers and flags go through writeBool, so the server must read them back in the
 * same order. Requests without parameters write nothing.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_61 {
        public Module_61() {
        }
        /// <summary>
		/// 邀请组队
        /// </summary>
        public static void write_61_1(MemoryStream msdata, ulong roleId) {
      		// The invited role is named by its eight-byte ulong id.
      		proto_util.writeULong(msdata, roleId);
        }
        /// <summary>
		/// 邀请者强制组队
        /// </summary>
        public static void write_61_2(MemoryStream msdata, bool isForce) {
      		// writeBool writes the flag, and proto_util decides its byte form.
      		proto_util.writeBool(msdata, isForce);
        }
        /// <summary>
		/// 对邀请做出回应
        /// </summary>
        public static void write_61_3(MemoryStream msdata, byte type, ulong roleId, bool isAgree) {
      		// The body is laid out as the type byte, then the eight-byte role id, then the agree
      		// flag; changing the call order would break decoding on the other side.
      		proto_util.writeUByte(msdata, type);
      		proto_util.writeULong(msdata, roleId);
      		proto_util.writeBool(msdata, isAgree);
        }
        /// <summary>
		/// 要求队员加入
        /// </summary>
        public static void write_61_6(MemoryStream msdata) {
        }
        /// <summary>
		/// 加入房间
        /// </summary>
        public static void write_61_7(MemoryStream msdata, ushort roomId) {
      		// Rooms are addressed by a two-byte id, so only ids 0 to 65535 can be sent.
      		proto_util.writeUShort(msdata, roomId);
        }
        /// <summary>
		/// 开始决斗，只有队长有效
        /// </summary>
        public static void write_61_9(MemoryStream msdata) {
        }
        /// <summary>
		/// 举手发言操作
        /// </summary>
        public static void write_61_10(MemoryStream msdata, byte type) {
      		// A single byte selects the action.
      		proto_util.writeUByte(msdata, type);
        }
        /// <summary>
		/// 请求玩家申请入队的人员列表
        /// </summary>
        public static void write_61_11(MemoryStream msdata) {
        }
        /// <summary>
		/// 操作队伍申请人员
        /// </summary>
        public static void write_61_13(MemoryStream msdata) {
        }
        /// <summary>
		/// 操作申请入队角色
        /// </summary>
        public static void write_61_14(MemoryStream msdata) {
        }
        /// <summary>
		/// 离队员取消羁绊
        /// </summary>
        public static void write_61_15(MemoryStream msdata, ulong roleId) {
      		// Only the eight-byte role id is sent.
      		proto_util.writeULong(msdata, roleId);
        }
        /// <summary>
		/// 查询月卡是否返还
        /// </summary>
        public static void write_61_17(MemoryStream msdata) {
        }
        /// <summary>
		/// 领月卡返还协议
        /// </summary>
        public static void write_61_18(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求英雄岛入口
        /// </summary>
        public static void write_61_31(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求英雄岛进度信息
        /// </summary>
        public static void write_61_32(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求系统副本6评统计
        /// </summary>
        public static void write_61_36(MemoryStream msdata) {
        }
    }
}
