using System.IO;
using UnityEngine;



namespace Proto {
/*
export interface PowerStarBuyMsg{
  code: number; // 错误码
  remBuyTimes: number; // 剩余购买次数
}
*/
// 功能宝物潜能购买(服务器到客户端)
// Code:14596
public class PowerStarBuyMsg_57_4{
	public ushort code;
	public byte remBuyTimes;

	public static int getCode(){return 14596;}

	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		remBuyTimes = proto_util.readUByte(msdata);
	}
}

}
