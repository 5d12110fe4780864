/*
 * Inventory request writers that write item ids, goods ids, amounts, positions and repository
 * bytes into msdata in parameter order. write_5_4, write_5_5, write_5_8 and write_5_12 all use a
 * uint followed by a ushort amount. write_5_9 and write_5_11 both send one type byte, so identical
 * bytes can come from different methods. Two methods write nothing.
 */
namespace Proto{
	public class Module_5{
		public Module_5(){
		}
		
		public static void write_5_1(System.IO.MemoryStream msdata,byte repos){
			proto_util.writeUByte(msdata,repos);
		}
		
		public static void write_5_3(System.IO.MemoryStream msdata,uint id,string name){
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,name);
		}
		
		/// <summary>
		/// count is a ushort: an amount of 65536 cast down becomes 0, so larger amounts cannot be
		/// expressed.
		/// </summary>
		public static void write_5_4(System.IO.MemoryStream msdata,uint id,ushort count){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUShort(msdata,count);
		}
		
		public static void write_5_5(System.IO.MemoryStream msdata,uint id,ushort num){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUShort(msdata,num);
		}
		
		public static void write_5_6(System.IO.MemoryStream msdata,uint id,byte repos){
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,repos);
		}
		
		public static void write_5_7(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
		
		public static void write_5_8(System.IO.MemoryStream msdata,uint goodsId,ushort num){
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUShort(msdata,num);
		}
		
		public static void write_5_9(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		/// <summary>
		/// Two bytes, type then pos, come before the uint goodsId.
		/// </summary>
		public static void write_5_10(System.IO.MemoryStream msdata,byte type,byte pos,uint goodsId){
			proto_util.writeUByte(msdata,type);
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUInt(msdata,goodsId);
		}
		
		public static void write_5_11(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_5_12(System.IO.MemoryStream msdata,uint goodsId,ushort num){
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUShort(msdata,num);
		}
		
		public static void write_5_13(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// pos is written before chipId. This is the opposite order from write_5_6, where the uint
		/// id comes before the repos byte.
		/// </summary>
		public static void write_5_14(System.IO.MemoryStream msdata,byte pos,uint chipId){
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUInt(msdata,chipId);
		}
		
		public static void write_5_15(System.IO.MemoryStream msdata){
			
		}
	}
}
