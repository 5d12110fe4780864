/*
 * Decodes message 0x2f08 (47 and 8): a uint seqId first, then PSummonBossTrack.readLoop fills
 * trackList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossTrackMsg_47_8
    {
        /// <summary>
        /// Read before the list; moving it would shift every track entry.
        /// </summary>
        public uint seqId;
        public List<PCustomDataType.PSummonBossTrack> trackList = new List<PSummonBossTrack>();

        public SummonBossTrackMsg_47_8()
        {
        }

        public static int getCode()
        {
            return 0x2f08;
        }

        public void read(MemoryStream msdata)
        {
            this.seqId = proto_util.readUInt(msdata);
            PCustomDataType.PSummonBossTrack.readLoop(msdata, this.trackList);
        }
    }
}
