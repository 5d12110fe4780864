/*
 * Decodes a fixed 21-byte body: one byte for roleNum, then five four-byte unsigned values for
 * kill, assist, dead, score and hurtAdd, in that order.
 */
using System.IO;

namespace Proto
{
    public class PvpLdRealRecordMsg_59_5
    {
        public byte roleNum;
        public uint kill;
        public uint assist;
        public uint dead;
        public uint score;
        public uint hurtAdd;

        public static int getCode()
        {
            return 15109;
        }

        /// <summary>
        /// A body that is too short makes proto_util throw EndOfStreamException partway through,
        /// and the fields already read keep their new values.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleNum = proto_util.readUByte(msdata);
            kill = proto_util.readUInt(msdata);
            assist = proto_util.readUInt(msdata);
            dead = proto_util.readUInt(msdata);
            score = proto_util.readUInt(msdata);
            hurtAdd = proto_util.readUInt(msdata);
        }
    }
}
