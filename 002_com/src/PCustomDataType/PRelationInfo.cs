/*
 * Decodes a role record whose first six fields match PRankRole and PRelationNear, followed by
 * intimate and isOnline. readLoop decodes a counted list of these records.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRelationInfo
    {
        public ulong roleId;
        public string name = string.Empty;
        public byte job;
        public byte lvl;
        public byte vip;
        public uint fightpoint;
        public uint intimate;
        public byte isOnline;

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            fightpoint = proto_util.readUInt(msdata);
            // intimate and isOnline come after fightpoint in the stream. isOnline is read as a raw
            // byte with readUByte, unlike ChatBasicInfoReqMsg_10_10, whose isOnline uses readBool.
            intimate = proto_util.readUInt(msdata);
            isOnline = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PRelationInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRelationInfo item = new PRelationInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
