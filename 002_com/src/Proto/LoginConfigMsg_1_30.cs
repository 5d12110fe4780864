/*
 * Decodes a config reply into two lists, first the PKeyString entries and then the closeFunctions
 * ids, each filled by its loop reader.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace Proto {
    public class LoginConfigMsg_1_30 {
		/// <summary>
		/// Both lists are created at construction, so they are never null before read runs.
		/// </summary>
		public List<PCustomDataType.PKeyString> item = new List<PCustomDataType.PKeyString>();
		public List<ushort> closeFunctions = new List<ushort>();

        public LoginConfigMsg_1_30() {
        }
        public static int getCode() {
            return 286; // ((1<<8)+30);
        }

        public void read(MemoryStream msdata) {
      		PCustomDataType.PKeyString.readLoop(msdata, item);
      		proto_util.readLoopUShort(msdata, closeFunctions);
        }
    }
}
