/*
 * Reads the mail box's records from a binary message. readLoop reads a count and builds each mail
 * with read, which takes the fixed fields and three strings first, then two nested counted lists.
 * Both lists start empty, so read appends exactly what was sent.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// A mail of the box list: id, sort (1 mail, 3 guild), read and attachment states (MailConst),
    /// time sent, sender, title, content, goods attached and other attachments.
    /// </summary>
    public class PMailBasicInfo
    {
        public uint id;
        public byte sort;
        public byte readStatus;
        public byte attachStatus;
        public uint sendTime;
        public string sender = string.Empty;
        public string title = string.Empty;
        public string content = string.Empty;
        /// <summary>
        /// Both lists are created here so read can append to them directly.
        /// </summary>
        public List<PMailAttach> attachList = new List<PMailAttach>();
        public List<PMailOther> otherList = new List<PMailOther>();

        /// <summary>
        /// The attachment list is read before the other list; swapping the two calls would read
        /// each list's bytes as the other type and misalign everything after them.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            sort = proto_util.readUByte(msdata);
            readStatus = proto_util.readUByte(msdata);
            attachStatus = proto_util.readUByte(msdata);
            sendTime = proto_util.readUInt(msdata);
            sender = proto_util.readString(msdata);
            title = proto_util.readString(msdata);
            content = proto_util.readString(msdata);
            PMailAttach.readLoop(msdata, attachList);
            PMailOther.readLoop(msdata, otherList);
        }

        /// <summary>
        /// Mails are appended to p in the order they arrive, and a count of zero or less adds
        /// nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMailBasicInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMailBasicInfo item = new PMailBasicInfo();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}
