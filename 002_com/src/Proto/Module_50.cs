/*
 * Writers that start each body with an id byte and then add goods data, a trump id or nothing
 * more. write_50_1 writes nothing.
 */
namespace Proto{
	public class Module_50{
		public Module_50(){
		}
		
		public static void write_50_1(System.IO.MemoryStream msdata){
			
		}
		
		/// <summary>
		/// goodsId and num are both uint here, so num is not held to the ushort limit used for
		/// counts in other writers.
		/// </summary>
		public static void write_50_2(System.IO.MemoryStream msdata,byte id,uint goodsId,uint num){
			proto_util.writeUByte(msdata,id);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUInt(msdata,num);
		}
		
		public static void write_50_3(System.IO.MemoryStream msdata,byte id,uint trumpId){
			proto_util.writeUByte(msdata,id);
			proto_util.writeUInt(msdata,trumpId);
		}
		
		public static void write_50_4(System.IO.MemoryStream msdata,byte id){
			proto_util.writeUByte(msdata,id);
		}
	}
}
