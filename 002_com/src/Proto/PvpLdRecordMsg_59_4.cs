/*
 * Decodes seven four-byte unsigned values, 28 bytes in all, followed by a list of PPvpLdLog
 * entries read by PPvpLdLog.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class PvpLdRecordMsg_59_4
    {
        public uint time;
        public uint score;
        public uint kill;
        public uint assist;
        public uint dead;
        public uint seqKill;
        public uint buffNum;
        public List<PPvpLdLog> log = new List<PPvpLdLog>();

        public static int getCode()
        {
            return 15108;
        }

        /// <summary>
        /// The seven reads must stay in this order, since each takes the next four bytes. If one
        /// throws EndOfStreamException, the fields before it keep their new values and the log list
        /// is left untouched.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
            assist = proto_util.readUInt(msdata);
            dead = proto_util.readUInt(msdata);
            seqKill = proto_util.readUInt(msdata);
            buffNum = proto_util.readUInt(msdata);
            PPvpLdLog.readLoop(msdata, log);
        }
    }
}
