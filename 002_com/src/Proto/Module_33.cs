/*
 * Static writers for five requests. Three of them write nothing to msdata, write_33_2 writes a
 * type byte, and write_33_4 writes a uint todayId.
 */
namespace Proto{
	public class Module_33{
		public Module_33(){
		}
		
		public static void write_33_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_33_2(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_33_3(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_33_4(System.IO.MemoryStream msdata,uint todayId){
			proto_util.writeUInt(msdata,todayId);
		}
		
		public static void write_33_5(System.IO.MemoryStream msdata){
			
		}
	}
}
