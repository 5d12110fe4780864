/*
 * Two request writers. write_34_2 writes the ushort type before the uint subtype, so whatever
 * reads the bytes must take them in that order.
 */
namespace Proto{
	public class Module_34{
		public Module_34(){
		}
		
		public static void write_34_1(System.IO.MemoryStream msdata){
			
		}
		
		public static void write_34_2(System.IO.MemoryStream msdata,ushort type,uint subtype){
			proto_util.writeUShort(msdata,type);
			proto_util.writeUInt(msdata,subtype);
		}
	}
}
