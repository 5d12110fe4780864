/*
 * Decodes offline words: a PStranger record is read first, then the POfflineWords list; getCode is
 * 2583, that is 2560 plus 23.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class ChatOfflineWordsMsg_10_23 {
		/// <summary>
		/// player is created up front because read calls player.read on it directly.
		/// </summary>
		public PCustomDataType.PStranger player = new PCustomDataType.PStranger();
		public List<PCustomDataType.POfflineWords> list = new List<PCustomDataType.POfflineWords>();

        public ChatOfflineWordsMsg_10_23() {
        }
        public static int getCode() {
            return 2583; // ((10<<8)+23);
        }

        public void read(MemoryStream msdata) {
      		player.read(msdata);
      		PCustomDataType.POfflineWords.readLoop(msdata, list);
        }
    }
}
