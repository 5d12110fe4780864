/*
 * Writers for requests keyed by a ushort id. write_47_2 writes the id, then the betRate byte, then
 * bossList through writeLoopUInt. The other two send the id with or without a type byte.
 */
using System.Collections.Generic;

namespace Proto{
	public class Module_47{
		public Module_47(){
		}
		
		public static void write_47_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_47_2(System.IO.MemoryStream msdata,ushort id,byte betRate,List<uint> bossList){
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,betRate);
			proto_util.writeLoopUInt(msdata,bossList);
		}
		
		public static void write_47_5(System.IO.MemoryStream msdata,ushort id,byte type){
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_47_6(System.IO.MemoryStream msdata,ushort id){
			proto_util.writeUShort(msdata,id);
		}
	}
}
