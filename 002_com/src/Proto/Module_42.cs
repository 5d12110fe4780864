/*
 * Two writers. write_42_2 writes an op byte before the uint titleId, and write_42_1 writes
 * nothing.
 */
namespace Proto{
	public class Module_42{
		public Module_42(){
		}
		
		public static void write_42_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_42_2(System.IO.MemoryStream msdata,byte op,uint titleId){
			proto_util.writeUByte(msdata,op);
			proto_util.writeUInt(msdata,titleId);
		}
	}
}
