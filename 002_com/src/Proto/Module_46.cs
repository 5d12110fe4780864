/*
 * One writer, write_46_2, which writes a single answer byte into msdata.
 */
namespace Proto{
	public class Module_46{
		public Module_46(){
		}
		
		public static void write_46_2(System.IO.MemoryStream msdata,byte answer){
			proto_util.writeUByte(msdata,answer);
		}
	}
}
