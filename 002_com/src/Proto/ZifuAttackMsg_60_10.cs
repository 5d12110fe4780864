/*
 * Decodes a two-byte code, a length-prefixed UTF-8 name, one byte each for job and lvl, and then a
 * PTrumpSetInfo list. Because name has a variable length, the offsets of job and lvl depend on it:
 * a three-byte name puts job at byte seven.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuAttackMsg_60_10
    {
        public ushort code;
        public string name = string.Empty;
        public byte job;
        public byte lvl;
        public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();

        public static int getCode()
        {
            return 15370;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            PTrumpSetInfo.readLoop(msdata, trumpList);
        }
    }
}
