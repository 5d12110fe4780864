/*
 * Static encoders for mount, intimacy ranking and entered-game notices. Only write_74_2 writes a
 * body, a single position byte; the rest leave the stream untouched.
 */
using System.IO;
using Proto;

namespace Proto {
    public class Module_74 {
        public Module_74() {
        }
        /// <summary>
		/// 玩家客户端已登陆游戏——开跑
        /// </summary>
        public static void write_74_1(MemoryStream msdata) {
        }
        public static void write_74_2(MemoryStream msdata, byte pos) {
      		// pos is one unsigned byte, so positions range from 0 to 255.
      		proto_util.writeUByte(msdata, pos);
        }
        /// <summary>
		/// 打开骑乘界面获取信息
        /// </summary>
        public static void write_74_3(MemoryStream msdata) {
        }
        /// <summary>
		/// 请求亲密度排行榜
        /// </summary>
        public static void write_74_4(MemoryStream msdata) {
        }
        public static void write_74_5(MemoryStream msdata) {
        }
        /// <summary>
		/// 查看亲密度等级获奖信息
        /// </summary>
        public static void write_74_8(MemoryStream msdata) {
        }
    }
}
