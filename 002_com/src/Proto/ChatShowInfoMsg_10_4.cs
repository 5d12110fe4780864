/*
 * Decodes a show info reply: a ushort code, a type byte, then the PGoods list filled by its loop
 * reader; getCode is 2564, that is 2560 plus 4.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class ChatShowInfoMsg_10_4 {
		public ushort code;
		public byte type;
		public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();

        public ChatShowInfoMsg_10_4() {
        }
        public static int getCode() {
            return 2564; // ((10<<8)+4);
        }

        public void read(MemoryStream msdata) {
      		code = proto_util.readUShort(msdata);
      		type = proto_util.readUByte(msdata);
      		PCustomDataType.PGoods.readLoop(msdata, goodsInfo);
        }
    }
}
