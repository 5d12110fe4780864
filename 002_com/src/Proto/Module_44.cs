/*
 * Four writers, two of them with empty bodies. write_44_3 and write_44_5 each write one byte (id
 * or type), so both accept only 0–255.
 */
namespace Proto{
	public class Module_44{
		public Module_44(){
		}
		
		public static void write_44_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_44_3(System.IO.MemoryStream msdata,byte id){
			proto_util.writeUByte(msdata,id);
		}
		
		public static void write_44_4(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_44_5(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
	}
}
