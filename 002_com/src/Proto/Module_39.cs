/*
 * Three writers. Only write_39_2 has a body, a single medicineType byte, and the other two leave
 * msdata untouched.
 */
namespace Proto{
	public class Module_39{
		public Module_39(){
		}
		
		public static void write_39_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_39_2(System.IO.MemoryStream msdata,byte medicineType){
			proto_util.writeUByte(msdata,medicineType);
		}
		
		public static void write_39_3(System.IO.MemoryStream msdata){
			
		}
	}
}
