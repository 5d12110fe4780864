/*
 * Frames outgoing messages and unpacks incoming ones. Encode puts a ten-byte header before a
 * serialized payload: length, checksum, a sequence number kept in AppNet.uniq, and the two given
 * bytes. Received bodies start with a two-byte command code, followed by the payload.
 */
using System;
using System.IO;
using Proto;
using com.game;

namespace com.net
{
	public class NetData:com.net.interfaces.INetData
	{
		byte[] bodyBuffer;
		public NetData (byte[] data)
		{
			bodyBuffer=data;
		}

		public  String GetCMD()
		{
			int CMDpart1 = bodyBuffer[0];
			byte ccCmdp = bodyBuffer[1];
			int CMDpart2 = ccCmdp;
			// The first byte is the high byte, so bytes 1 and 2 give (1<<8)+2 = 258, returned as
			// "258".
			return "" + ((CMDpart1 << 8) + CMDpart2);
		}

		public MemoryStream GetMemoryStream()
		{
			MemoryStream bytestream=new MemoryStream();
            bytestream.Write(bodyBuffer, 2, bodyBuffer.Length - 2);
			// Rewound so readers start at the payload's first byte.
			bytestream.Position = 0;

			return bytestream;
		}

		/// <summary>
		/// 封包
		/// </summary>
		/// <param name="msdata">Msdata.</param>
		public static  byte[] Encode(MemoryStream msdata,byte framNum,byte wayNum){
			byte[] bytelength = new byte[2];
			byte[] framnumByte=new byte[1];
			byte[] uniqBts = new byte[2];
			byte[] chksumByte = new byte[4];

			framnumByte[0]=framNum;

			byte[] wayNumByte = new byte[1];
			wayNumByte[0]=wayNum;
			
			byte[] bytes = msdata.ToArray ();
			// Counts every byte after the length field: a 5-byte payload gives 13, in a 15-byte
			// message.
			bytelength = ByteUtil.Number2Bytes((uint)(8 + bytes.Length), 2);
			
			int temp=AppNet.uniq+1;
			// Past 65535 the counter restarts at 99, not zero.
			if(temp>65535)
			{
				temp=99;
			}
			AppNet.uniq = temp;
			
			uniqBts =  ByteUtil.Number2Bytes((uint)(temp), 2);
			byte[] senddata=new byte[bytelength.Length+chksumByte.Length + uniqBts.Length + framnumByte.Length + wayNumByte.Length+bytes.Length];
			bytelength.CopyTo(senddata,0);
			chksumByte.CopyTo(senddata,bytelength.Length);
			uniqBts.CopyTo(senddata,bytelength.Length+chksumByte.Length);
			framnumByte.CopyTo(senddata,bytelength.Length+chksumByte.Length+uniqBts.Length);
			wayNumByte.CopyTo(senddata,bytelength.Length+chksumByte.Length+uniqBts.Length+framnumByte.Length);
			bytes.CopyTo(senddata,bytelength.Length+chksumByte.Length+uniqBts.Length+framnumByte.Length+wayNumByte.Length);

			if(NetSocket.crypto!=0)
			{
				byte[] chksum=null;
				// The sum starts at offset 6, where the sequence number begins; when crypto is
				// zero, the checksum stays zero.
				uint chksumt=Proto.proto_util.CalcChecksum(senddata,6,NetSocket.crypto);
				chksum = ByteUtil.Number2Bytes(chksumt, 4);
				chksum.CopyTo(senddata,bytelength.Length);
			}
			return senddata;
		}
	}
}
