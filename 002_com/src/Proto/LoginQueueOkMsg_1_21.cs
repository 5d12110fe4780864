/*
 * Carries no fields: read consumes nothing, and getCode gives 277, or 256 plus 21.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginQueueOkMsg_1_21 {


        public LoginQueueOkMsg_1_21() {
        }
        public static int getCode() {
            return 277; // ((1<<8)+21);
        }

        public void read(MemoryStream msdata) {
        }
    }
}
