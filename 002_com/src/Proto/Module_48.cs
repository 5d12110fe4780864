/*
 * Two writers: write_48_1 writes no body, and write_48_3 writes one uint id.
 */
namespace Proto{
	public class Module_48{
		public Module_48(){
		}
		
		public static void write_48_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_48_3(System.IO.MemoryStream msdata,uint id){
			proto_util.writeUInt(msdata,id);
		}
	}
}
