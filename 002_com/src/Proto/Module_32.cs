/*
 * Two static request writers: write_32_1 writes nothing, and write_32_2 writes one unsigned vip
 * byte.
 */
namespace Proto{
	public class Module_32{
		public Module_32(){
		}
		
		public static void write_32_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_32_2(System.IO.MemoryStream msdata,byte vip){
			proto_util.writeUByte(msdata,vip);
		}
	}
}
