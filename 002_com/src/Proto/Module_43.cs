/*
 * Four writers: one is empty and one writes a type byte. write_43_4 and write_43_5 both write a
 * single uint mapid, so they produce identical bytes for the same map.
 */
namespace Proto{
	public class Module_43{
		public Module_43(){
		}
		
		public static void write_43_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_43_3(System.IO.MemoryStream msdata,byte type){
			proto_util.writeUByte(msdata,type);
		}
		
		public static void write_43_4(System.IO.MemoryStream msdata,uint mapid){
			proto_util.writeUInt(msdata,mapid);
		}
		
		public static void write_43_5(System.IO.MemoryStream msdata,uint mapid){
			proto_util.writeUInt(msdata,mapid);
		}
	}
}
