/*
 * Three writers. write_53_0 and write_53_1 write nothing, and write_53_3 writes one ushort id.
 */
namespace Proto{
	public class Module_53{
		public Module_53(){
		}
		
		public static void write_53_0(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_53_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_53_3(System.IO.MemoryStream msdata,ushort id){
			proto_util.writeUShort(msdata,id);
		}
	}
}
