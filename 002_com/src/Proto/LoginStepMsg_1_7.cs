/*
 * No fields: read consumes nothing, and getCode gives 263, or 256 plus 7.
 */
using System.IO;
using Proto;

namespace Proto {
    public class LoginStepMsg_1_7 {


        public LoginStepMsg_1_7() {
        }
        public static int getCode() {
            return 263; // ((1<<8)+7);
        }

        public void read(MemoryStream msdata) {
        }
    }
}
