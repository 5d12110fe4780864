/*
 * Two writers: write_37_1 writes no body, and write_37_2 writes one ushort id.
 */
namespace Proto{
	public class Module_37{
		public Module_37(){
		}
		
		public static void write_37_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_37_2(System.IO.MemoryStream msdata,ushort id){
			proto_util.writeUShort(msdata,id);
		}
	}
}
