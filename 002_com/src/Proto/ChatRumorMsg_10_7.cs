/*
 * Decodes a rumor reply; getCode is 2567, or 2560 plus 7.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class ChatRumorMsg_10_7 {
		public byte channel;
		public uint typeId;
		public List<PCustomDataType.PRumor> content = new List<PCustomDataType.PRumor>();
		public byte showType;

        public ChatRumorMsg_10_7() {
        }
        public static int getCode() {
            return 2567; // ((10<<8)+7);
        }

        public void read(MemoryStream msdata) {
      		// showType is read right after typeId and before the PRumor list, although it is
      		// declared last; this order keeps the list aligned.
      		channel = proto_util.readUByte(msdata);
      		typeId = proto_util.readUInt(msdata);
      		showType = proto_util.readUByte(msdata);
      		PCustomDataType.PRumor.readLoop(msdata, content);
        }
    }
}
