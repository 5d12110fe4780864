/*
 * Repository writers that mostly start with a repos byte before ids or lists. Lists go last,
 * either as uints through writeLoopUInt or as PKeyValue entries through PKeyValue.writeLoop, which
 * does its own encoding. write_56_7 is the only one that skips repos; it sends powerId followed by
 * a ushort num.
 */
using System.Collections.Generic;

namespace Proto{
	public class Module_56{
		public Module_56(){
		}
		
		public static void write_56_1(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_56_3(System.IO.MemoryStream msdata,byte repos,List<uint> list){
			proto_util.writeUByte(msdata,repos);
			proto_util.writeLoopUInt(msdata,list);
		}
		
		public static void write_56_4(System.IO.MemoryStream msdata,byte repos,uint id){
			proto_util.writeUByte(msdata,repos);
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_56_5(System.IO.MemoryStream msdata,byte repos){
			proto_util.writeUByte(msdata,repos);
		}
		
		/// <summary>
		/// The order is repos, then id, then the key-value list, which puts both fixed fields ahead
		/// of the list.
		/// </summary>
		public static void write_56_6(System.IO.MemoryStream msdata,byte repos,uint id,List<PCustomDataType.PKeyValue> list){
			proto_util.writeUByte(msdata,repos);
			proto_util.writeUInt(msdata,id);
			PCustomDataType.PKeyValue.writeLoop(msdata,list);
		}
		
		public static void write_56_7(System.IO.MemoryStream msdata,uint powerId,ushort num){
			proto_util.writeUInt(msdata,powerId);
			proto_util.writeUShort(msdata,num);
		}
	}
}
